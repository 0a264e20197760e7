namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Delegate for the build progress changed event.
	/// </summary>
	/// <param name="percent">Current progress in percent.</param>
	public delegate void BuildProgressChangedEventHandler(int percent);
}
