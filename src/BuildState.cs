namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Enumeration of build states.
	/// </summary>
	public enum BuildState
	{
		/// <summary>
		/// error occurred while using the build plugins
		/// </summary>
		BuildInvalid,

		/// <summary>
		/// building in progress
		/// </summary>
		BuildRunning,

		/// <summary>
		/// the last build was successful
		/// </summary>
		BuildValid,

		/// <summary>
		/// building has been completed,
		/// byte code analysis in progress
		/// </summary>
		BuildCodeSizeAnalysis,
	}
}
