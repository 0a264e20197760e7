/*
 * Runs the build manager end to end on real modules, compiled with the TSM makefile next to the
 * test binaries. The tests cover a two-target build, a compile failure, aborting a slow build, and
 * a rebuild that clears old output. Each test instance gets its own temporary working directory.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Xunit;

namespace torneTec.Veos.Common.Components.BuildManager.Tests
{
	public class BuildManagerTests
	{
		private readonly BuildManager manager = new BuildManager(TestFiles.NewDirectory());

		private TargetBuilder AddTarget(string moduleName, string code)
		{
			ITargetBuilder target = this.manager.AddNewTargetBuilder();
			TestFiles.Configure(target, moduleName, code);
			return (TargetBuilder)target;
		}

		private void Run(System.Action start)
		{
			start();
			// Waits up to 60 seconds for the background thread to end and fails the test
			// otherwise.
			Assert.True(SpinWait.SpinUntil(() => !this.manager.BuildThreadRunning, 60000));
		}

		[Fact]
		public void BuildTargetsBuildsEveryModule()
		{
			TargetBuilder first = this.AddTarget("Core0", "int a(void) { return 0; }\n");
			TargetBuilder second = this.AddTarget("Core1", "int b(void) { return 1; }\n");
			List<int> progress = new List<int>();
			this.manager.BuildProgressChanged += progress.Add;

			this.Run(this.manager.BuildTargets);

			Assert.Equal(BuildResultState.NoError, this.manager.BuildResult);
			Assert.Equal(BuildState.BuildValid, this.manager.State);
			// The last report is 100 once all steps have run.
			Assert.Equal(100, progress[progress.Count - 1]);
			Assert.True(first.BuildValid && File.Exists(Path.Combine(second.OutputDirectory, "Core1.rtp")));

			this.manager.InvalidateBuild();
			Assert.Equal(BuildState.BuildInvalid, this.manager.State);
			Assert.Equal(BuildResultState.NoResult, this.manager.BuildResult);
			Assert.True(this.manager.RemoveTargetBuilder(first));
			// The second removal finds nothing and returns false.
			Assert.False(this.manager.RemoveTargetBuilder(first));
			this.manager.Reset();
			Assert.Empty(this.manager.Targets);
		}

		[Fact]
		public void FailedTargetRaisesBuildError()
		{
			this.AddTarget("Core0", "int a(void) { return missing; }\n");
			System.Exception error = null;
			this.manager.BuildError += (sender, exception) => error = exception;

			this.Run(this.manager.BuildTargets);

			Assert.IsType<Exceptions.BuildManagerException>(error);
			Assert.Equal(BuildResultState.ExceptionDuringBuild, this.manager.BuildResult);
			Assert.Equal(BuildState.BuildInvalid, this.manager.State);
		}

		[Fact]
		public void AbortStopsASlowBuild()
		{
			// The := assignment makes make run "sleep 30" while it reads the fragment, which keeps
			// the build busy long enough to abort it.
			this.AddTarget("Core0", "int a;\n").CustomMakeFileLines.Add("SLOW := $(shell sleep 30)");
			Stopwatch watch = Stopwatch.StartNew();

			this.manager.BuildTargets();
			Thread.Sleep(1000);
			this.manager.Abort(10000);

			Assert.False(this.manager.BuildThreadRunning);
			// Finishing in under 15 seconds shows the make process was killed rather than waited
			// out.
			Assert.True(watch.Elapsed.TotalSeconds < 15);
			Assert.Equal(BuildResultState.BuildStopped, this.manager.BuildResult);
		}

		[Fact]
		public void RebuildTargetsRemovesTheLastOutput()
		{
			string stray = Path.Combine(this.AddTarget("Core0", "int a;\n").OutputDirectory, "stray.o");
			this.Run(this.manager.BuildTargets);
			// The file is written after the first build, so only the rebuild's directory deletion
			// can remove it.
			File.WriteAllText(stray, string.Empty);

			this.Run(this.manager.RebuildTargets);

			Assert.False(File.Exists(stray));
			Assert.Equal(BuildState.BuildValid, this.manager.State);
		}
	}
}
