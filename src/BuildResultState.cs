namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Represents the result of the build manager.
	/// </summary>
	public enum BuildResultState
	{
		/// <summary>
		/// The build - job did not have a result yet.
		/// </summary>
        NoResult,

		/// <summary>
		/// The build - job ended without any error.
		/// </summary>
        NoError,

		/// <summary>
		/// The build - job was stopped by the user.
		/// </summary>
		BuildStopped,

		/// <summary>
		/// some exception was thrown inside the build process
		/// </summary>
		ExceptionDuringBuild,
	}
}
