/*
 * Helpers for the build tests. They create a fresh temporary directory, write a C source file, and
 * set up a target with a module name, a Gcc_ module directory, the TSM makefile next to the test
 * binaries, and one application source in its own directory.
 */
using System;
using System.IO;

using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.VeosCore;

namespace torneTec.Veos.Common.Components.BuildManager.Tests
{
	internal static class TestFiles
	{
		public static string NewDirectory()
		{
			// GetRandomFileName gives a name that is unlikely to clash, so each call returns a new
			// empty directory.
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}

		public static ICodeFileDescriptor Source(string directory, string name, string code)
		{
			string path = Path.Combine(directory, name);
			File.WriteAllText(path, code);
			return new CodeFileDescriptor(path, CodeFileFormat.Source);
		}

		public static void Configure(ITargetBuilder target, string moduleName, string code)
		{
			target.ModuleName = moduleName;
			target.ModuleDir = "Gcc_" + moduleName;
			target.TsmConfiguration = new TsmConfiguration(Path.Combine(AppContext.BaseDirectory, "tsm", "Makefile"));
			target.ApplicationFiles.Add(Source(NewDirectory(), moduleName + ".c", code));
		}
	}
}
