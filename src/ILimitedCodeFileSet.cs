using System.Collections.Generic;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// Represents a set of code files.
	/// </summary>
	public interface ILimitedCodeFileSet : ICollection<ICodeFileDescriptor>
	{
		/// <summary>
		/// Gets the files' format.
		/// </summary>
		/// <value>
		/// The file format.
		/// </value>
		CodeFileFormat FileFormat { get; }
	}
}
