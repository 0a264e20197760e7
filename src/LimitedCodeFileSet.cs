using System;
using System.Collections.ObjectModel;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;

namespace torneTec.Veos.Common.Components.BuildManager
{
	/// <summary>
	/// A collection of code files that takes files of its own format only.
	/// </summary>
	public class LimitedCodeFileSet : Collection<ICodeFileDescriptor>, ILimitedCodeFileSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LimitedCodeFileSet"/> class.
		/// </summary>
		public LimitedCodeFileSet(CodeFileFormat fileFormat)
		{
			this.FileFormat = fileFormat;
		}

		/// <inheritdoc />
		public CodeFileFormat FileFormat { get; }

		/// <summary>
		/// Inserts a file, refusing one of another format.
		/// </summary>
		protected override void InsertItem(int index, ICodeFileDescriptor item)
		{
			if (item.FileFormat != this.FileFormat)
			{
				throw new ArgumentException(item.FilePath + " is no " + this.FileFormat + " file.", nameof(item));
			}

			base.InsertItem(index, item);
		}
	}
}
