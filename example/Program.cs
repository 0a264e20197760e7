/*
 * Builds one module from the command line and reports the build on the console. The first argument
 * is the working directory and the second is the module name. Each later argument is either an
 * include directory, given with a -I prefix, or a code file whose format is picked from its
 * extension. The build runs on the manager's background thread. Main waits for that thread to end,
 * then turns the manager's final state into the exit code.
 */
using System;
using System.IO;
using System.Threading;

using torneTec.Veos.Common.Components.BuildManager;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace Example
{
	/// <summary>
	/// Plays the host program: builds one module (WORKDIR MODULE [-IDIR]... FILE...).
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Returns 0 only when the build is valid.
		/// </summary>
		public static int Main(string[] args)
		{
			BuildManager manager = new BuildManager(Path.GetFullPath(args[0]));
			ITargetBuilder target = manager.AddNewTargetBuilder();
			target.ModuleName = args[1];
			target.ModuleDir = "Gcc_" + args[1];
			target.TsmConfiguration = new TsmConfiguration(Path.Combine(AppContext.BaseDirectory, "tsm", "Makefile"));
			target.CodeAnalysis.Enabled = true;
			// For example, "-Iinc" adds the full path of inc, "lib.a" becomes a Library file, and
			// "main.c" becomes a Source file.
			foreach (string arg in args[2..])
			{
				if (arg.StartsWith("-I"))
				{
					target.IncludeDirectories.Add(Path.GetFullPath(arg.Substring(2)));
				}
				else
				{
					// The suffix check is case-sensitive, so "x.S" falls through to Source.
					CodeFileFormat format = arg.EndsWith(".a") ? CodeFileFormat.Library : arg.EndsWith(".o") ? CodeFileFormat.Object : arg.EndsWith(".s") ? CodeFileFormat.Assembler : CodeFileFormat.Source;
					target.ApplicationFiles.Add(new CodeFileDescriptor(Path.GetFullPath(arg), format));
				}
			}

			manager.BuildProgressChanged += percent => Console.WriteLine("Progress: " + percent + " %");
			manager.BuildError += (sender, exception) => Console.WriteLine("Build error: " + exception.Message);
			target.OnTargetBuildCompleted += (sender, state, result) => Console.WriteLine(target.ModuleName + ": " + state + ", module " + result.ModuleFile + ", code size " + result.CodeSize + " bytes");
			manager.BuildCompleted += (state, message) => Console.WriteLine("Build result: " + state);
			manager.BuildTargets();
			// BuildTargets returns as soon as it has started the thread. The thread is a
			// background thread, so without this loop Main would return and end the process
			// mid-build.
			while (manager.BuildThreadRunning)
			{
				Thread.Sleep(100);
			}

			return manager.State == BuildState.BuildValid ? 0 : 1;
		}
	}
}
