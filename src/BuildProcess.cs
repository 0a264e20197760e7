using System.Diagnostics;
using System.IO;

using torneTec.Veos.Common.Libraries.BuilderTypes.Build;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Runs the makefile of a TSM with make.
	/// </summary>
	public class BuildProcess : IBuildProcess
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BuildProcess"/> class.
		/// </summary>
		public BuildProcess(IAnalysisSettings analysisSettings, ITsmConfiguration targetSimulationModule)
		{
			this.AnalysisSettings = analysisSettings;
			this.TargetSimulationModule = targetSimulationModule;
		}

		/// <inheritdoc />
		public string TargetApplicationName { get; set; }

		/// <inheritdoc />
		public IAnalysisSettings AnalysisSettings { get; }

		/// <inheritdoc />
		public ITsmConfiguration TargetSimulationModule { get; }

		/// <inheritdoc />
		public string WorkingDirectory { get; set; }

		/// <inheritdoc />
		public bool StopBuildRequest { get; set; }

		/// <inheritdoc />
		public bool StartProcess(string logFileOutputDirectory)
		{
			string log = Path.Combine(logFileOutputDirectory, this.TargetApplicationName + ".log");
			string makeFile = Path.GetFullPath(this.TargetSimulationModule.MakeFile);
			string analysis = "CODE_SIZE_ANALYSIS=" + (this.AnalysisSettings.Enabled ? "1" : "0");

			// the shell sends the output and errors to the log, then becomes make
			string[] arguments = { "-c", "exec make \"$@\" >\"$0\" 2>&1", log, "-f", makeFile, "TARGET=" + this.TargetApplicationName, analysis };
			using (Process process = Process.Start(new ProcessStartInfo("sh", arguments) { WorkingDirectory = this.WorkingDirectory }))
			{
				while (!process.WaitForExit(100))
				{
					if (this.StopBuildRequest)
					{
						process.Kill(true);
					}
				}

				return process.ExitCode == 0 && !this.StopBuildRequest;
			}
		}
	}
}
