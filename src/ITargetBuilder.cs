using System;
using System.Collections.Generic;

using torneTec.Veos.Common.Libraries.BuilderTypes.Build;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Represents delegate for event <see cref="ITargetBuilder.OnTargetBuildCompleted">ITargetBuilder.OnTargetBuildCompleted</see>.
	/// </summary>
	/// <param name="sender">The sender (ITargetBuilder instance).</param>
	/// <param name="buildState">State of the build.</param>
	/// <param name="buildResult">Build result of ITargetBuilder.</param>
	public delegate void TargetBuildCompletedEventHandler(object sender, BuildResultState buildState, IBuildResult buildResult);

	/// <summary>
	/// Interface for TargetBuilder, target building classes.
	/// </summary>
	public interface ITargetBuilder
	{
		#region events

		/// <summary>
		/// Occurs when the target build completed.
		/// </summary>
		event TargetBuildCompletedEventHandler OnTargetBuildCompleted;

		#endregion

		#region properties - collecting-data-phase

		/// <summary>
		/// Gets the collection of application source files.
		/// </summary>
		/// <value>
		/// The application files.
		/// </value>
		System.Collections.Generic.IList<ICodeFileDescriptor> ApplicationFiles { get; }

		/// <summary>
		/// Gets the collection of frame source files.
		/// </summary>
		/// <value>
		/// The frame files.
		/// </value>
		System.Collections.Generic.IList<ICodeFileDescriptor> FrameFiles { get; }

		/// <summary>
		/// Gets the include directories.
		/// </summary>
		/// <value>
		/// The include directories.
		/// </value>
		System.Collections.Generic.IList<string> IncludeDirectories { get; }

		/// <summary>
		/// Gets or sets the name of the module.
		/// </summary>
		/// <value>
		/// The name of the module.
		/// </value>
		string ModuleName { get; set; }

		/// <summary>
		/// Gets the full name of the module.
		/// VpuName_ModuleName e.g. C66x_Core0
		/// </summary>
		/// <value>
		/// The full name of the module.
		/// </value>
		string ModuleDir { get; set; }

		/// <summary>
		/// Gets the name of the module file.
		/// e.g. MyModule.rtp
		/// </summary>
		/// <value>
		/// The name of the module file.
		/// </value>
		string ModuleFileName { get; }

		/// <summary>
		/// Gets a value indicating whether this build is valid.
		/// </summary>
		/// <value>
		/// <c>true</c> if [build valid]; otherwise, <c>false</c>.
		/// </value>
		bool BuildValid { get; }

		#endregion

		#region properties - build-options

		/// <summary>
		/// Gets or sets the TSM configuration object.
		/// </summary>
		/// <value>
		/// The TSM configuration.
		/// </value>
		ITsmConfiguration TsmConfiguration { get; set; }

		/// <summary>
		/// Gets or sets the GUID of the target VPU.
		/// </summary>
		/// <value>
		/// The VPU GUID of the VPU belonging to the target simulation module.
		/// </value>
		System.Guid VpuGuid { get; set; }

		/// <summary>
		/// Gets or sets the compiler options.
		/// </summary>
		/// <value>
		/// The compiler options.
		/// </value>
		string CompilerOptions { get; set; }

		/// <summary>
		/// Gets the code analysis object.
		/// </summary>
		/// <value>
		/// The code analysis settings.
		/// </value>
		IAnalysisSettings CodeAnalysis { get; }

		/// <summary>
		/// Gets or sets a value indicating whether verbose mode is enabled or disabled.
		/// </summary>
		/// <value>
		/// true if verbose mode is enabled.
		/// </value>
		bool EnableVerboseMode { get; set; }

		/// <summary>
		/// Gets the custom makefile lines.
		/// </summary>
		/// <value>
		/// The custom makefile lines as ICollection.
		/// </value>
		ICollection<string> CustomMakeFileLines { get; }


        /// <summary>
        /// Gets or sets a value indicating whether [build option all warnings enabled] is enabled.
        /// </summary>
		bool ShowAllCompilerWarnings { get; set; }

		#endregion

        #region build

		/// <summary>
		/// Initiates the building of the target.
		/// </summary>
		void Build();

		#endregion

		#region build steps

		/// <summary>
		/// Creates a makefile containing all information about the target application.
		/// </summary>
		void MakeMakefile();

		/// <summary>
		/// Starts the compile and link processes of the build toolchain.
		/// </summary>
		void CompileSources();

		/// <summary>
		/// Parses the symbol table and initiates the code size analysis.
		/// </summary>
		void ParseSymbolTable();

		/// <summary>
		/// Finishes the build process by e.g. closing streaming processes.
		/// </summary>
		/// <param name="buildResultState">State of the build.</param>
		void FinishBuild(BuildResultState buildResultState);

		/// <summary>
		/// Validates and initializes the paths to the compiled binary files used.
		/// </summary>
		void DetermineModuleDirs();

		#endregion
	}
}
