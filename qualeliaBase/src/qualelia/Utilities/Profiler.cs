using Microsoft.Win32;
using qualelia.Utilities.Interfaces;

namespace qualelia.Utilities
{
	/// <summary>
	/// Settings in the registry: each section is a subkey of the base key, each entry a string
	/// value. The base key lies under HKEY_LOCAL_MACHINE when localMachine is set, else under
	/// HKEY_CURRENT_USER.
	/// </summary>
	public class Profiler : IProfiler
	{
		private readonly string baseKey;
		private readonly RegistryKey root;

		public Profiler(string baseKey, bool localMachine)
		{
			this.baseKey = baseKey;
			root = localMachine ? Registry.LocalMachine : Registry.CurrentUser;
		}

		private string SectionPath(string section)
		{
			return string.IsNullOrEmpty(section) ? baseKey : baseKey + "\\" + section;
		}

		public string ReadProfileString(string section, string entry, string defaultValue)
		{
			using (RegistryKey key = root.OpenSubKey(SectionPath(section)))
			{
				return key?.GetValue(entry) as string ?? defaultValue;
			}
		}

		public void WriteProfileString(string section, string entry, string value)
		{
			using (RegistryKey key = root.CreateSubKey(SectionPath(section)))
			{
				key.SetValue(entry, value ?? string.Empty);
			}
		}

		public void DeleteValue(string section, string entry)
		{
			using (RegistryKey key = root.OpenSubKey(SectionPath(section), true))
			{
				key?.DeleteValue(entry, false);
			}
		}
	}
}
