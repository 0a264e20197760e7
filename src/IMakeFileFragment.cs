using System.Collections.Generic;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Wraps all makefile relevant information.
	/// </summary>
	public interface IMakeFileFragment
	{
		#region getter

		/// <summary>
		/// Gets the name of the target.
		/// </summary>
		/// <value>
		/// The name of the target.
		/// </value>
		string TargetName { get; }

		/// <summary>
		/// Gets a collection of application file infos.
		/// </summary>
		/// <value>
		/// The application files.
		/// </value>
		IFileGroupCollection ApplicationFiles { get; }

		/// <summary>
		/// Gets a collection of frame file infos.
		/// </summary>
		/// <value>
		/// The frame files.
		/// </value>
		IFileGroupCollection FrameFiles { get; }

		/// <summary>
		/// Gets the include directories.
		/// </summary>
		/// <value>
		/// The include directories.
		/// </value>
		ISet<string> IncludeDirectories { get; }


		/// <summary>
		/// Gets the TSM configuration.
		/// </summary>
		/// <value>
		/// The TSM configuration.
		/// </value>
		ITsmConfiguration TargetSimulationModule { get; }

	    /// <summary>
	    /// Gets a value indicating whether verbose mode is enabled for this makefile fragment.
	    /// Unlike the settable flag on ITargetBuilder, this property is read-only here, so the
	    /// fragment only reports the setting and consumers cannot switch it through this interface.
	    /// Reset() is documented to return all fields to their default values, which would include
	    /// this one.
	    /// </summary>
	    bool EnableVerboseMode { get; }

        /// <summary>
        /// Gets the final compiler options.
        /// </summary>
        /// <value>
        /// The compiler options.
        /// </value>
        string CompilerOptions { get; }

        /// <summary>
        /// Gets the list of the custom makefile lines.
        /// </summary>
        ICollection<string> CustomMakeFileLines { get; }

        /// <summary>
        /// Gets a value indicating whether <see cref="CompilerOptions"/> contain -$fo2 (suppress all build warnings).
        /// </summary>
        /// <value>
        ///   <c>true</c> if all warnings should be shown; otherwise, <c>false</c>.
        /// </value>
		bool ShowAllWarnings { get; }

		#endregion

		/// <summary>
		/// Saves the <see cref="IMakeFileFragment">IMakeFileFragment</see> instance to a specified directory.
		/// </summary>
		/// <param name="targetDirectory">The directory where the makefile will be saved to.</param>
		/// <returns>Full path to the saved makefile.</returns>
		string Save(string targetDirectory);

		/// <summary>
		/// Resets all fields to their default values.
		/// </summary>
		void Reset();
	}
}
