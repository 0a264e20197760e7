using torneTec.Veos.Common.Components.BuildManager;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Contains the event handler delegates for build process - BuildCompletedEventHandler
	/// </summary>
	/// <param name="errorState">Actual build state.</param>
	/// <param name="message">Final build message.</param>
	/// <seealso cref="torneTec.Veos.Common.Components.IBuildManager"/>
	public delegate void BuildCompletedEventHandler(BuildResultState errorState, string message);

	/// <summary>
	/// Contains the event handler delegates for build process - BuildErrorEventHandler.
	/// </summary>
	/// <param name="sender">The build manager instance.</param>
	/// <param name="exception">The exception.</param>
	/// <seealso cref="torneTec.Veos.Common.Components.IBuildManager"/>
	public delegate void BuildErrorEventHandler(object sender, System.Exception exception);
}

namespace torneTec.Veos.Common.Components
{
	/// <summary>
	/// Represents a plugin containing functionality to build ECU applications.
	/// Do not use "interfaceless"!
	/// </summary>
	public interface IBuildManager
	{
		/// <summary>
		/// Occurs when build progress changed.
		/// </summary>
		event BuildProgressChangedEventHandler BuildProgressChanged;

		/// <summary>
		/// Occurs when build completed.
		/// </summary>
		event BuildCompletedEventHandler BuildCompleted;

		/// <summary>
		/// Occurs when a build error occurred.
		/// </summary>
		event BuildErrorEventHandler BuildError;

		/// <summary>
		/// Gets the currently configured target builders.
		/// </summary>
		/// <value>
		/// The target builders.
		/// </value>
		System.Collections.Generic.IEnumerable<ITargetBuilder> Targets { get; }

		/// <summary>
		/// Gets a value indicating the current state.
		/// </summary>
		/// <value>
		/// The current BuildState.
		/// </value>
		BuildState State { get; }

		/// <summary>
		/// Gets a <see cref="BuildResultState"/> indicating whether the last build and code size analysis succeeded.
		/// </summary>
		/// <value>
		/// The result state.
		/// </value>
		BuildResultState BuildResult { get; }

		/// <summary>
		/// Gets a value indicating whether the build thread is still running.
		/// </summary>
		/// <value>
		/// true if the build thread is running.
		/// </value>
		bool BuildThreadRunning { get; }

		/// <summary>
		/// Starts a build run.
		/// </summary>
		void BuildTargets();

		/// <summary>
		/// Rebuilds all targets.
		/// </summary>
		void RebuildTargets();

		/// <summary>
		/// Stops the build if it is running; does nothing otherwise.
		/// </summary>
		void Stop();

		/// <summary>
		/// Aborts the build.
		/// Does nothing when the build is not running.
		/// </summary>
		/// <param name="millisecondsTimeout">Maximum wait time until aborted in ms.</param>
		void Abort(uint millisecondsTimeout);

		/// <summary>
		/// Adds a new build target by creating an <see cref="ITargetBuilder">ITargetBuilder</see> object.
		/// </summary>
		/// <returns>Configurable build target. <see langword="null" /> in case of an error.</returns>
		ITargetBuilder AddNewTargetBuilder();

		/// <summary>
		/// Removes a target builder from a collection list.
		/// </summary>
		/// <param name="targetBuilder">Instance of <see cref="ITargetBuilder"/> to remove from list.</param>
		/// <returns>
		/// True if list has changed, false otherwise.
		/// </returns>
		bool RemoveTargetBuilder(ITargetBuilder targetBuilder);

		/// <summary>
		/// Removes all target builder objects from a collection list.
		/// </summary>
		void ClearTargetBuilders();

		/// <summary>
		/// Resets the build state.
		/// </summary>
		void InvalidateBuild();

		/// <summary>
		/// Invalidates the build manager and reinitializes it.
		/// </summary>
		void Reset();
	}
}
