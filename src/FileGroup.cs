using torneTec.Veos.Common.Libraries.BuilderTypes.IO;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// A file group: the name of a make variable and its files.
	/// </summary>
	public class FileGroup : IFileGroup
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FileGroup"/> class.
		/// </summary>
		public FileGroup(string name, CodeFileFormat fileFormat)
		{
			this.Name = name;
			this.Files = new LimitedCodeFileSet(fileFormat);
		}

		/// <inheritdoc />
		public string Name { get; }

		/// <inheritdoc />
		public ILimitedCodeFileSet Files { get; }
	}
}
