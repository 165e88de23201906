using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace qualelia.Utility
{
	/// <summary>
	/// Loads an assembly that the runtime does not find from the first added directory that holds
	/// it (as .dll or .exe).
	/// </summary>
	public sealed class AssemblyResolver
	{
		private readonly List<string> directories = new List<string>();

		public static AssemblyResolver Instance { get; } = new AssemblyResolver();

		private AssemblyResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		}

		public void AddSearchDirectory(string directory)
		{
			lock (directories)
			{
				if (!directories.Contains(directory))
					directories.Add(directory);
			}
		}

		private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name;
			lock (directories)
			{
				foreach (string directory in directories)
				{
					foreach (string extension in new[] { ".dll", ".exe" })
					{
						string path = Path.Combine(directory, name + extension);
						if (File.Exists(path))
							return Assembly.LoadFrom(path);
					}
				}
			}
			return null;
		}
	}
}
