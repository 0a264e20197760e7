/*
 * Checks the exact lines a fragment writes, what Reset leaves behind, and the format check of a
 * file set. Targets are set up in memory with short relative file names, and no compiler runs.
 */
using System;
using System.IO;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;
using Xunit;

namespace torneTec.Veos.Common.Components.BuildManager.Tests
{
	public class MakeFileFragmentTests
	{
		private static TargetBuilder NewTarget()
		{
			// Two source files with an assembler file between them show that grouping keeps input
			// order within a format. The repeated include directory shows deduplication.
			return new TargetBuilder("work")
			{
				ModuleName = "Core0",
				CompilerOptions = "-O2",
				EnableVerboseMode = true,
				TsmConfiguration = new TsmConfiguration("tsm"),
				ApplicationFiles = { new CodeFileDescriptor("a.c", CodeFileFormat.Source), new CodeFileDescriptor("b.s", CodeFileFormat.Assembler), new CodeFileDescriptor("c.c", CodeFileFormat.Source) },
				FrameFiles = { new CodeFileDescriptor("f.a", CodeFileFormat.Library) },
				IncludeDirectories = { "inc", "inc" },
				CustomMakeFileLines = { "X = 1" },
			};
		}

		[Fact]
		public void SaveWritesTheLinesOfTheMakeContract()
		{
			MakeFileFragment fragment = new MakeFileFragment(NewTarget());
			string path = fragment.Save(TestFiles.NewDirectory());

			Assert.False(fragment.ShowAllWarnings);
			Assert.Equal("Core0.mk", Path.GetFileName(path));
			// Empty groups keep their names with nothing after the equals sign. The $ in the
			// appended compiler option appears doubled.
			Assert.Equal(
				new[]
				{
					"TARGET_NAME = Core0", "APPLICATION_SOURCE_FILES = a.c c.c", "APPLICATION_LIBRARY_FILES = ", "APPLICATION_OBJECT_FILES = ",
					"APPLICATION_ASSEMBLER_FILES = b.s", "FRAME_SOURCE_FILES = ", "FRAME_LIBRARY_FILES = f.a", "FRAME_OBJECT_FILES = ",
					"FRAME_ASSEMBLER_FILES = ", "INCLUDE_DIRECTORIES = inc", "COMPILER_OPTIONS = -O2 -$$fo2", "VERBOSE = 1", "X = 1",
				},
				File.ReadAllLines(path));

			TargetBuilder target = NewTarget();
			target.ShowAllCompilerWarnings = true;
			// With all warnings shown no option is appended, so ShowAllWarnings is true.
			Assert.True(new MakeFileFragment(target).ShowAllWarnings);
		}

		[Fact]
		public void ResetReturnsEveryFieldToItsDefault()
		{
			MakeFileFragment fragment = new MakeFileFragment(NewTarget());
			fragment.Reset();

			Assert.Equal(string.Empty, fragment.TargetName);
			Assert.Empty(fragment.ApplicationFiles.SourceFiles.Files);
			Assert.Empty(fragment.FrameFiles.LibraryFiles.Files);
			Assert.Empty(fragment.IncludeDirectories);
			Assert.Null(fragment.TargetSimulationModule);
			Assert.False(fragment.EnableVerboseMode);
			Assert.Equal(string.Empty, fragment.CompilerOptions);
			Assert.Empty(fragment.CustomMakeFileLines);
		}

		[Fact]
		public void FileSetRefusesAnotherFormat()
		{
			LimitedCodeFileSet files = new LimitedCodeFileSet(CodeFileFormat.Object);

			// A source file is refused by an object set, and the set stays empty.
			Assert.Throws<ArgumentException>(() => files.Add(new CodeFileDescriptor("a.c", CodeFileFormat.Source)));
			Assert.Empty(files);
		}
	}
}
