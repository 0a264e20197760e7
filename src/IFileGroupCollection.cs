using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Represents a collection of groups for each file type.
	/// </summary>
	public interface IFileGroupCollection
	{
		/// <summary>
		/// Gets the source files.
		/// </summary>
		/// <value>
		/// The source files.
		/// </value>
		IFileGroup SourceFiles { get; }

		/// <summary>
		/// Gets the library files.
		/// </summary>
		/// <value>
		/// The library files.
		/// </value>
		IFileGroup LibraryFiles { get; }

		/// <summary>
		/// Gets the object files.
		/// </summary>
		/// <value>
		/// The object files.
		/// </value>
		IFileGroup ObjectFiles { get; }

		/// <summary>
		/// Gets the assembler files.
		/// </summary>
		/// <value>
		/// The assembler files.
		/// </value>
		IFileGroup AssemblerFiles { get; }
	}
}
