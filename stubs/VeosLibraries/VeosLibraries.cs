// Stand-in for the maker's common libraries, which cannot be had: only the members the plug-in uses.
using System;

namespace torneTec.Veos.Common.Libraries.VeosTypes
{
	/// <summary>
	/// Base class of the exceptions.
	/// </summary>
	public class OffSimBaseException : Exception
	{
		public OffSimBaseException(string message)
			: base(message)
		{
		}

		public OffSimBaseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

namespace torneTec.Veos.Common.Libraries.BuilderTypes.IO
{
	/// <summary>
	/// Formats of code files.
	/// </summary>
	public enum CodeFileFormat
	{
		Source,
		Library,
		Object,
		Assembler,
	}

	/// <summary>
	/// A code file.
	/// </summary>
	public interface ICodeFileDescriptor
	{
		string FilePath { get; }

		CodeFileFormat FileFormat { get; }
	}

	/// <summary>
	/// A code file.
	/// </summary>
	public class CodeFileDescriptor : ICodeFileDescriptor
	{
		public CodeFileDescriptor(string filePath, CodeFileFormat fileFormat)
		{
			this.FilePath = filePath;
			this.FileFormat = fileFormat;
		}

		public string FilePath { get; }

		public CodeFileFormat FileFormat { get; }
	}
}

namespace torneTec.Veos.Common.Libraries.BuilderTypes.Build
{
	/// <summary>
	/// Settings of the code size analysis.
	/// </summary>
	public interface IAnalysisSettings
	{
		bool Enabled { get; set; }
	}

	/// <summary>
	/// Settings of the code size analysis.
	/// </summary>
	public class AnalysisSettings : IAnalysisSettings
	{
		public bool Enabled { get; set; }
	}

	/// <summary>
	/// The result of a target's build.
	/// </summary>
	public interface IBuildResult
	{
		string ModuleFile { get; }

		long CodeSize { get; }
	}

	/// <summary>
	/// The result of a target's build.
	/// </summary>
	public class BuildResult : IBuildResult
	{
		public BuildResult(string moduleFile, long codeSize)
		{
			this.ModuleFile = moduleFile;
			this.CodeSize = codeSize;
		}

		public string ModuleFile { get; }

		public long CodeSize { get; }
	}
}

namespace torneTec.Veos.Common.Libraries.VeosCore
{
	/// <summary>
	/// The configuration of a target simulation module.
	/// </summary>
	public interface ITsmConfiguration
	{
		string MakeFile { get; }
	}

	/// <summary>
	/// The configuration of a target simulation module.
	/// </summary>
	public class TsmConfiguration : ITsmConfiguration
	{
		public TsmConfiguration(string makeFile)
		{
			this.MakeFile = makeFile;
		}

		public string MakeFile { get; }
	}
}
