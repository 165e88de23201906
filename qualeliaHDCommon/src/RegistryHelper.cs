using System;
using Microsoft.Win32;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Values under one base key, in sections (subkeys; an empty section is the base key itself).
	/// The base key lies under HKEY_LOCAL_MACHINE when localMachine is set, else under
	/// HKEY_CURRENT_USER. With ignoreErrors a failing read gives the default and a failing write is
	/// dropped; without, the registry's exception reaches the caller.
	/// </summary>
	public class RegistryHelper
	{
		private readonly string baseKey;
		private readonly RegistryKey root;
		private readonly bool ignoreErrors;

		public RegistryHelper(string baseKey, bool localMachine, bool ignoreErrors)
		{
			this.baseKey = baseKey.TrimEnd('\\');
			root = localMachine ? Registry.LocalMachine : Registry.CurrentUser;
			this.ignoreErrors = ignoreErrors;
		}

		public string ReadString(string section, string entry, string defaultValue)
		{
			return Read(section, entry, defaultValue);
		}

		public int ReadInt(string section, string entry, int defaultValue)
		{
			return Read(section, entry, defaultValue);
		}

		public void WriteString(string section, string entry, string value)
		{
			Write(section, entry, value ?? string.Empty, RegistryValueKind.String);
		}

		public void WriteInt(string section, string entry, int value)
		{
			Write(section, entry, value, RegistryValueKind.DWord);
		}

		private string KeyPath(string section)
		{
			return string.IsNullOrEmpty(section) ? baseKey : baseKey + "\\" + section;
		}

		/// <summary>
		/// A missing key or value, or one of another kind, gives the default.
		/// </summary>
		private T Read<T>(string section, string entry, T defaultValue)
		{
			try
			{
				using (RegistryKey key = root.OpenSubKey(KeyPath(section)))
				{
					return key?.GetValue(entry) is T value ? value : defaultValue;
				}
			}
			catch (Exception) when (ignoreErrors)
			{
				return defaultValue;
			}
		}

		private void Write(string section, string entry, object value, RegistryValueKind kind)
		{
			try
			{
				using (RegistryKey key = root.CreateSubKey(KeyPath(section)))
				{
					key.SetValue(entry, value, kind);
				}
			}
			catch (Exception) when (ignoreErrors)
			{
			}
		}
	}
}
