/*
 * Keeps a list of target builders and runs all their build steps in sequence on one background
 * thread, reporting progress, errors and the result through events. BuildTargets copies the target
 * list and starts RunBuild. RunBuild runs every target's directory, makefile and compile steps
 * before any symbol-table step, then finishes each target with one shared result. State goes from
 * BuildRunning to BuildCodeSizeAnalysis and ends as BuildValid or BuildInvalid. Adding, removing
 * or clearing targets invalidates it. Stop and Abort set a flag that is checked between steps and
 * ask each target to end its make process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Builds the configured targets on a background thread.
	/// </summary>
	public class BuildManager : IBuildManager
	{
		private readonly string workingDirectory;
		private readonly List<TargetBuilder> targets = new List<TargetBuilder>();
		private Thread buildThread;
		/// <summary>
		/// This is volatile because Stop sets it on the caller's thread while RunBuild reads it on
		/// the build thread between steps.
		/// </summary>
		private volatile bool stopRequested;

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildManager"/> class.
		/// </summary>
		public BuildManager(string workingDirectory)
		{
			this.workingDirectory = workingDirectory;
		}

		/// <inheritdoc />
		public event BuildProgressChangedEventHandler BuildProgressChanged;

		/// <inheritdoc />
		public event BuildCompletedEventHandler BuildCompleted;

		/// <inheritdoc />
		public event BuildErrorEventHandler BuildError;

		/// <inheritdoc />
		public IEnumerable<ITargetBuilder> Targets => this.targets;

		/// <inheritdoc />
		public BuildState State { get; private set; } = BuildState.BuildInvalid;

		/// <inheritdoc />
		public BuildResultState BuildResult { get; private set; } = BuildResultState.NoResult;

		/// <inheritdoc />
		public bool BuildThreadRunning => this.buildThread != null && this.buildThread.IsAlive;

		/// <inheritdoc />
		public void BuildTargets()
		{
			// The copy means targets added or removed during a build do not change the list
			// RunBuild walks.
			List<TargetBuilder> builders = new List<TargetBuilder>(this.targets);
			this.stopRequested = false;
			this.State = BuildState.BuildRunning;
			// As a background thread it does not keep the process alive, so callers wait through
			// BuildThreadRunning or Abort.
			this.buildThread = new Thread(() => this.RunBuild(builders)) { IsBackground = true };
			this.buildThread.Start();
		}

		/// <inheritdoc />
		public void RebuildTargets()
		{
			foreach (TargetBuilder target in this.targets)
			{
				// an empty module directory would name the working directory itself
				if (target.ModuleDir != string.Empty && Directory.Exists(target.OutputDirectory))
				{
					Directory.Delete(target.OutputDirectory, true);
				}
			}

			this.BuildTargets();
		}

		/// <inheritdoc />
		public void Stop()
		{
			if (this.BuildThreadRunning)
			{
				this.stopRequested = true;
				this.targets.ForEach(target => target.StopBuild());
			}
		}

		/// <inheritdoc />
		public void Abort(uint millisecondsTimeout)
		{
			this.Stop();
			// Join waits at most the timeout and returns at once if the thread has already ended.
			this.buildThread?.Join(TimeSpan.FromMilliseconds(millisecondsTimeout));
		}

		/// <inheritdoc />
		public ITargetBuilder AddNewTargetBuilder()
		{
			TargetBuilder target = new TargetBuilder(this.workingDirectory);
			this.targets.Add(target);
			this.InvalidateBuild();
			return target;
		}

		/// <inheritdoc />
		public bool RemoveTargetBuilder(ITargetBuilder targetBuilder)
		{
			this.InvalidateBuild();
			// The build is invalidated even if the target is not found. The cast gives null for
			// other ITargetBuilder types, and Remove then returns false.
			return this.targets.Remove(targetBuilder as TargetBuilder);
		}

		/// <inheritdoc />
		public void ClearTargetBuilders()
		{
			this.targets.Clear();
			this.InvalidateBuild();
		}

		/// <inheritdoc />
		public void InvalidateBuild()
		{
			this.State = BuildState.BuildInvalid;
			this.BuildResult = BuildResultState.NoResult;
		}

		/// <inheritdoc />
		public void Reset()
		{
			this.Stop();
			this.ClearTargetBuilders();
		}

		/// <summary>
		/// Makes, compiles and analyses all targets, then finishes them with the result.
		/// </summary>
		private void RunBuild(List<TargetBuilder> builders)
		{
			List<Action> steps = new List<Action>();
			foreach (TargetBuilder target in builders)
			{
				steps.AddRange(new Action[] { target.DetermineModuleDirs, target.MakeMakefile, target.CompileSources });
			}

			// This is the index of the first symbol-table step. With two targets, steps 0 to 5
			// make and compile and steps 6 and 7 parse, so it is 6.
			int analysisStart = steps.Count;
			builders.ForEach(target => steps.Add(target.ParseSymbolTable));
			BuildResultState result = BuildResultState.NoError;
			string message = "The build succeeded.";
			this.BuildProgressChanged?.Invoke(0);
			try
			{
				for (int step = 0; step < steps.Count; step++)
				{
					if (this.stopRequested)
					{
						result = BuildResultState.BuildStopped;
						message = "The build was stopped.";
						break;
					}

					if (step == analysisStart)
					{
						this.State = BuildState.BuildCodeSizeAnalysis;
					}

					steps[step]();
					// Integer percent after each step. With 8 steps the reports are 12, 25, 37,
					// 50, 62, 75, 87 and 100. With no targets only the 0 above is sent, and the
					// build ends valid.
					this.BuildProgressChanged?.Invoke((step + 1) * 100 / steps.Count);
				}
			}
			catch (Exception exception)
			{
				this.BuildError?.Invoke(this, exception);
				result = BuildResultState.ExceptionDuringBuild;
				message = exception.Message;
			}

			// Every target gets the same result, including those whose steps never ran after a
			// stop or an exception.
			builders.ForEach(target => target.FinishBuild(result));
			this.BuildResult = result;
			this.State = result == BuildResultState.NoError ? BuildState.BuildValid : BuildState.BuildInvalid;
			this.BuildCompleted?.Invoke(result, message);
		}
	}
}
