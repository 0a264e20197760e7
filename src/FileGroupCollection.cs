using System.Collections.Generic;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// The source, library, object and assembler groups of a set of files.
	/// </summary>
	public class FileGroupCollection : IFileGroupCollection
	{
		// indexed by CodeFileFormat
		private readonly IFileGroup[] groups;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileGroupCollection"/> class.
		/// </summary>
		public FileGroupCollection(string prefix, IEnumerable<ICodeFileDescriptor> files)
		{
			this.groups = new IFileGroup[]
			{
				new FileGroup(prefix + "_SOURCE_FILES", CodeFileFormat.Source),
				new FileGroup(prefix + "_LIBRARY_FILES", CodeFileFormat.Library),
				new FileGroup(prefix + "_OBJECT_FILES", CodeFileFormat.Object),
				new FileGroup(prefix + "_ASSEMBLER_FILES", CodeFileFormat.Assembler),
			};
			foreach (ICodeFileDescriptor file in files)
			{
				this.groups[(int)file.FileFormat].Files.Add(file);
			}
		}

		/// <inheritdoc />
		public IFileGroup SourceFiles => this.groups[(int)CodeFileFormat.Source];

		/// <inheritdoc />
		public IFileGroup LibraryFiles => this.groups[(int)CodeFileFormat.Library];

		/// <inheritdoc />
		public IFileGroup ObjectFiles => this.groups[(int)CodeFileFormat.Object];

		/// <inheritdoc />
		public IFileGroup AssemblerFiles => this.groups[(int)CodeFileFormat.Assembler];
	}
}
