/*
 * Takes a copy of a target builder's settings at construction and writes them to a <TargetName>.mk
 * file as make variable assignments. Application and frame files are each split into four groups
 * by format. Include directories are deduplicated through a set. An extra compiler option is
 * appended unless all warnings are to be shown. Reset returns every setting to empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// The makefile fragment of a target, included by the makefile of its TSM.
	/// </summary>
	public class MakeFileFragment : IMakeFileFragment
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MakeFileFragment"/> class from a target builder's settings.
		/// </summary>
		public MakeFileFragment(ITargetBuilder targetBuilder)
		{
			this.TargetName = targetBuilder.ModuleName;
			this.ApplicationFiles = new FileGroupCollection("APPLICATION", targetBuilder.ApplicationFiles);
			this.FrameFiles = new FileGroupCollection("FRAME", targetBuilder.FrameFiles);
			// The set drops duplicates, so "inc", "inc" becomes a single entry.
			this.IncludeDirectories = new HashSet<string>(targetBuilder.IncludeDirectories);
			this.TargetSimulationModule = targetBuilder.TsmConfiguration;
			this.EnableVerboseMode = targetBuilder.EnableVerboseMode;
			// ShowAllWarnings detects the appended option by searching for its text. Options that
			// already contain it therefore report false even when all warnings were requested.
			this.CompilerOptions = targetBuilder.ShowAllCompilerWarnings ? targetBuilder.CompilerOptions : targetBuilder.CompilerOptions + " -$fo2";
			this.CustomMakeFileLines = new List<string>(targetBuilder.CustomMakeFileLines);
		}

		/// <inheritdoc />
		public string TargetName { get; private set; }

		/// <inheritdoc />
		public IFileGroupCollection ApplicationFiles { get; private set; }

		/// <inheritdoc />
		public IFileGroupCollection FrameFiles { get; private set; }

		/// <inheritdoc />
		public ISet<string> IncludeDirectories { get; private set; }

		/// <inheritdoc />
		public ITsmConfiguration TargetSimulationModule { get; private set; }

		/// <inheritdoc />
		public bool EnableVerboseMode { get; private set; }

		/// <inheritdoc />
		public string CompilerOptions { get; private set; }

		/// <inheritdoc />
		public ICollection<string> CustomMakeFileLines { get; private set; }

		/// <inheritdoc />
		public bool ShowAllWarnings => !this.CompilerOptions.Contains("-$fo2");

		/// <inheritdoc />
		public string Save(string targetDirectory)
		{
			// The absolute path is returned so callers can find the written fragment.
			string path = Path.GetFullPath(Path.Combine(targetDirectory, this.TargetName + ".mk"));
			List<string> lines = new List<string> { "TARGET_NAME = " + this.TargetName };
			foreach (IFileGroupCollection collection in new IFileGroupCollection[] { this.ApplicationFiles, this.FrameFiles })
			{
				// Groups are written in a fixed order: source, library, object, assembler. An
				// empty group still writes its name followed by " = " and nothing else.
				foreach (IFileGroup group in new IFileGroup[] { collection.SourceFiles, collection.LibraryFiles, collection.ObjectFiles, collection.AssemblerFiles })
				{
					lines.Add(group.Name + " = " + string.Join(" ", group.Files.Select(file => file.FilePath)));
				}
			}

			lines.Add("INCLUDE_DIRECTORIES = " + string.Join(" ", this.IncludeDirectories));
			// make reads $ as the start of a variable reference, so each $ is doubled to pass it
			// through literally. For example, "-O2 -$fo2" is written as "-O2 -$$fo2".
			lines.Add("COMPILER_OPTIONS = " + this.CompilerOptions.Replace("$", "$$"));
			lines.Add("VERBOSE = " + (this.EnableVerboseMode ? "1" : "0"));
			// Custom lines come last, so make lets them override the assignments above.
			lines.AddRange(this.CustomMakeFileLines);
			// Any fragment already at the path is overwritten.
			File.WriteAllLines(path, lines);
			return path;
		}

		/// <inheritdoc />
		public void Reset()
		{
			this.TargetName = string.Empty;
			this.ApplicationFiles = new FileGroupCollection("APPLICATION", new ICodeFileDescriptor[0]);
			this.FrameFiles = new FileGroupCollection("FRAME", new ICodeFileDescriptor[0]);
			this.IncludeDirectories = new HashSet<string>();
			this.TargetSimulationModule = null;
			this.EnableVerboseMode = false;
			this.CompilerOptions = string.Empty;
			this.CustomMakeFileLines = new List<string>();
		}
	}
}
