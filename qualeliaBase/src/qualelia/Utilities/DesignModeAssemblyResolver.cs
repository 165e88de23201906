using System;
using System.IO;
using System.Reflection;

namespace qualelia.Utilities
{
	/// <summary>
	/// At design time a control's assembly is loaded from a folder where the assemblies it needs
	/// are not found: once initialized, this looks for them beside this assembly.
	/// </summary>
	public sealed class DesignModeAssemblyResolver
	{
		private bool initialized;

		public static DesignModeAssemblyResolver Instance { get; } = new DesignModeAssemblyResolver();

		public void Initialize()
		{
			if (initialized)
				return;
			initialized = true;
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		}

		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string dir = Path.GetDirectoryName(typeof(DesignModeAssemblyResolver).Assembly.Location);
			string path = Path.Combine(dir, new AssemblyName(args.Name).Name + ".dll");
			return File.Exists(path) ? Assembly.LoadFrom(path) : null;
		}
	}
}
