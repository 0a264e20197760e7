/*
 * Drives a single target builder without the manager. The tests cover a build that uses an include
 * directory and a frame file, failing builds, and the symbol-table sum on a hand-written .sym
 * file. The completion event stores its state and result in fields for the asserts.
 */
using System.IO;

using torneTec.Veos.Common.Components.BuildManager.Exceptions;
using torneTec.Veos.Common.Libraries.BuilderTypes.Build;
using Xunit;

namespace torneTec.Veos.Common.Components.BuildManager.Tests
{
	public class TargetBuilderTests
	{
		private BuildResultState state;

		private IBuildResult result;

		private TargetBuilder NewTarget(string code)
		{
			TargetBuilder target = new TargetBuilder(TestFiles.NewDirectory());
			TestFiles.Configure(target, "Core0", code);
			target.CodeAnalysis.Enabled = true;
			target.OnTargetBuildCompleted += (sender, buildState, buildResult) => (this.state, this.result) = (buildState, buildResult);
			return target;
		}

		[Fact]
		public void BuildLinksTheModuleAndMeasuresItsCode()
		{
			TargetBuilder target = this.NewTarget("#include \"shared.h\"\nint app(void) { return FRAME_VALUE; }\n");
			string include = TestFiles.NewDirectory();
			File.WriteAllText(Path.Combine(include, "shared.h"), "#define FRAME_VALUE 3\n");
			target.IncludeDirectories.Add(include);
			target.FrameFiles.Add(TestFiles.Source(include, "frame.c", "int frame(void) { return 1; }\n"));

			target.Build();

			Assert.True(target.BuildValid);
			Assert.Equal(BuildResultState.NoError, this.state);
			Assert.True(File.Exists(this.result.ModuleFile));
			Assert.True(this.result.CodeSize > 0);
		}

		[Fact]
		public void FailedStepsThrow()
		{
			TargetBuilder target = this.NewTarget("int app(void) { return missing; }\n");

			BuildManagerException exception = Assert.Throws<BuildManagerException>(target.Build);

			Assert.Equal(BuildResultState.ExceptionDuringBuild, this.state);
			Assert.False(target.BuildValid);
			string log = Path.Combine(target.OutputDirectory, "Core0.log");
			Assert.Contains(log, exception.Message);
			// The log holds the compiler's complaint about the undeclared name.
			Assert.Contains("undeclared", File.ReadAllText(log));

			target.ModuleName = string.Empty;
			// An empty module name fails the settings check in DetermineModuleDirs.
			Assert.Throws<BuildManagerException>(target.Build);
		}

		[Fact]
		public void SymbolTableSumsTheTextSymbols()
		{
			TargetBuilder target = this.NewTarget("int app;\n");
			target.DetermineModuleDirs();
			Assert.Throws<BuildManagerException>(target.ParseSymbolTable);

			// Only the first two lines have four columns with type T or t, so 0xa + 0x10 = 0x1a. D
			// is data, and the U and W lines have too few columns.
			File.WriteAllLines(Path.Combine(target.OutputDirectory, "Core0.sym"), new[] { "0010 0000000a T app", "0020 0010 t local", "0030 0100 D data", "         U puts", "0040 W weak" });
			target.ParseSymbolTable();
			target.FinishBuild(BuildResultState.NoError);

			Assert.Equal(0x1a, this.result.CodeSize);
			// No compile ran, so BuildValid is false even though the result passed in is NoError.
			Assert.False(target.BuildValid);
		}
	}
}
