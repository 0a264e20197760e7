using torneTec.Veos.Common.Libraries.BuilderTypes.IO;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Represents a file group, a name plus the contained files.
	/// </summary>
	public interface IFileGroup
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		string Name { get; }

		/// <summary>
		/// Gets the files.
		/// </summary>
		/// <value>
		/// The files.
		/// </value>
		ILimitedCodeFileSet Files { get; }
	}
}
