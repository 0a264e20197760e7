/*
 * Builds one module in OutputDirectory, the working directory joined with ModuleDir, through four
 * steps that must run in order. DetermineModuleDirs checks the settings and creates the directory.
 * MakeMakefile writes the fragment. CompileSources runs make on the TSM makefile. ParseSymbolTable
 * sums code sizes from the .sym file. Build calls the steps itself, while BuildManager calls them
 * one by one and then FinishBuild. The compiled and codeSize fields carry results from the steps
 * to FinishBuild, which raises OnTargetBuildCompleted. StopBuild reaches the running make through
 * the process field.
 */
using System;
using System.Collections.Generic;
using System.IO;

using torneTec.Veos.Common.Components.BuildManager.Exceptions;
using torneTec.Veos.Common.Libraries.BuilderTypes.Build;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Builds one target into a module with the toolchain of its TSM.
	/// </summary>
	public class TargetBuilder : ITargetBuilder
	{
		private readonly string workingDirectory;
		private BuildProcess process;
		/// <summary>
		/// Set by CompileSources and cleared by DetermineModuleDirs. BuildValid needs it to be
		/// true.
		/// </summary>
		private bool compiled;
		/// <summary>
		/// Holds the summed text-symbol sizes in bytes. It is reset when a build starts and at each
		/// parse.
		/// </summary>
		private long codeSize;

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetBuilder"/> class.
		/// </summary>
		public TargetBuilder(string workingDirectory)
		{
			this.workingDirectory = workingDirectory;
		}

		/// <inheritdoc />
		public event TargetBuildCompletedEventHandler OnTargetBuildCompleted;

		/// <inheritdoc />
		public IList<ICodeFileDescriptor> ApplicationFiles { get; } = new List<ICodeFileDescriptor>();

		/// <inheritdoc />
		public IList<ICodeFileDescriptor> FrameFiles { get; } = new List<ICodeFileDescriptor>();

		/// <inheritdoc />
		public IList<string> IncludeDirectories { get; } = new List<string>();

		/// <inheritdoc />
		public string ModuleName { get; set; } = string.Empty;

		/// <inheritdoc />
		public string ModuleDir { get; set; } = string.Empty;

		/// <inheritdoc />
		public string ModuleFileName => this.ModuleName + ".rtp";

		/// <summary>
		/// Gets the output directory of the module.
		/// </summary>
		public string OutputDirectory => Path.Combine(this.workingDirectory, this.ModuleDir);

		/// <inheritdoc />
		public bool BuildValid { get; private set; }

		/// <inheritdoc />
		public ITsmConfiguration TsmConfiguration { get; set; }

		/// <inheritdoc />
		public Guid VpuGuid { get; set; }

		/// <inheritdoc />
		public string CompilerOptions { get; set; } = string.Empty;

		/// <inheritdoc />
		public IAnalysisSettings CodeAnalysis { get; } = new AnalysisSettings();

		/// <inheritdoc />
		public bool EnableVerboseMode { get; set; }

		/// <inheritdoc />
		public ICollection<string> CustomMakeFileLines { get; } = new List<string>();

		/// <inheritdoc />
		public bool ShowAllCompilerWarnings { get; set; }

		/// <inheritdoc />
		public void Build()
		{
			try
			{
				this.DetermineModuleDirs();
				this.MakeMakefile();
				this.CompileSources();
				this.ParseSymbolTable();
			}
			catch (Exception)
			{
				// The event fires with the error state before the exception is rethrown to the
				// caller.
				this.FinishBuild(BuildResultState.ExceptionDuringBuild);
				throw;
			}

			this.FinishBuild(BuildResultState.NoError);
		}

		/// <inheritdoc />
		public void MakeMakefile()
		{
			// Needs the directory created by DetermineModuleDirs. The fragment uses the settings
			// as they are at this moment.
			new MakeFileFragment(this).Save(this.OutputDirectory);
		}

		/// <inheritdoc />
		public void CompileSources()
		{
			// A new process object is made for each compile and kept in the field so StopBuild can
			// set its stop flag.
			this.process = new BuildProcess(this.CodeAnalysis, this.TsmConfiguration)
			{
				TargetApplicationName = this.ModuleName,
				WorkingDirectory = this.OutputDirectory,
			};
			this.compiled = this.process.StartProcess(this.OutputDirectory);
			// A failed exit after a stop request is not raised as an error, but compiled stays
			// false, so BuildValid stays false. Any other failure puts the contents of make's log
			// into the exception message.
			if (!this.compiled && !this.process.StopBuildRequest)
			{
				string log = Path.Combine(this.OutputDirectory, this.ModuleName + ".log");
				throw new BuildManagerException("Compiling " + this.ModuleName + " failed, see " + log + ":" + Environment.NewLine + File.ReadAllText(log));
			}
		}

		/// <inheritdoc />
		public void ParseSymbolTable()
		{
			// Reset first so that a disabled analysis reports zero.
			this.codeSize = 0;
			if (this.CodeAnalysis.Enabled)
			{
				string table = Path.Combine(this.OutputDirectory, this.ModuleName + ".sym");
				if (!File.Exists(table))
				{
					throw new BuildManagerException("The symbol table " + table + " is missing.");
				}

				// lines of nm -S: address, size, type, name
				foreach (string line in File.ReadLines(table))
				{
					// For example, "0010 0000000a T app" gives four columns with type T and size
					// 0xa, which is 10. Lines without a size column, such as "U puts", are
					// skipped. Only T and t symbols count.
					string[] columns = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if (columns.Length == 4 && (columns[2] == "T" || columns[2] == "t"))
					{
						// The size column is hexadecimal. A value that cannot be parsed throws
						// FormatException.
						this.codeSize += Convert.ToInt64(columns[1], 16);
					}
				}
			}
		}

		/// <inheritdoc />
		public void FinishBuild(BuildResultState buildResultState)
		{
			// True only when this build compiled and the result passed in is NoError. Parsing and
			// finishing without a compile gives false.
			this.BuildValid = this.compiled && buildResultState == BuildResultState.NoError;
			// The module path is reported whether or not the file exists.
			string moduleFile = Path.GetFullPath(Path.Combine(this.OutputDirectory, this.ModuleFileName));
			this.OnTargetBuildCompleted?.Invoke(this, buildResultState, new BuildResult(moduleFile, this.codeSize));
		}

		/// <inheritdoc />
		public void DetermineModuleDirs()
		{
			// The previous build's results are cleared before the check, so a failed check cannot
			// leave an old success behind.
			this.compiled = false;
			this.codeSize = 0;
			// An empty ModuleDir would make OutputDirectory the working directory itself.
			if (string.IsNullOrEmpty(this.ModuleName) || string.IsNullOrEmpty(this.ModuleDir) || this.TsmConfiguration == null)
			{
				throw new BuildManagerException("The module name, module directory and TSM configuration must be set.");
			}

			// CreateDirectory does nothing if the directory already exists.
			Directory.CreateDirectory(this.OutputDirectory);
		}

		/// <summary>
		/// Ends the running build process, if any.
		/// </summary>
		public void StopBuild()
		{
			if (this.process != null)
			{
				// This only sets the flag. StartProcess polls it every 100 ms and then kills make
				// and its children.
				this.process.StopBuildRequest = true;
			}
		}
	}
}
