using torneTec.Veos.Common.Libraries.BuilderTypes.Build;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Wraps all build relevant configuration data.
	/// </summary>
	public interface IBuildProcess
	{
		/// <summary>
		/// Gets or sets the build module name.
		/// </summary>
		/// <value>
		/// The name of the target application.
		/// </value>
		string TargetApplicationName { get; set; }

		/// <summary>
		/// Gets a wrapper object containing the code size analysis configuration.
		/// </summary>
		/// <value>
		/// The code size analysis settings.
		/// </value>
		IAnalysisSettings AnalysisSettings { get; }

		/// <summary>
		/// Gets the TSM configuration object.
		/// </summary>
		/// <value>
		/// The TSM configuration.
		/// </value>
		ITsmConfiguration TargetSimulationModule { get; }

		/// <summary>
		/// Gets or sets the working directory.
		/// </summary>
		/// <value>
		/// The working directory.
		/// </value>
		string WorkingDirectory { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether a build stop request has been received.
		/// </summary>
		/// <value>
		/// true if build stop request received.
		/// </value>
		bool StopBuildRequest { get; set; }

		#region process control

		/// <summary>
		/// Initiates the build process. Only returns after the build has finished.
		/// </summary>
		/// <param name="logFileOutputDirectory">The log file output directory.</param>
		/// <returns>true if the build succeeded.</returns>
		bool StartProcess(string logFileOutputDirectory);

		#endregion
	}
}
