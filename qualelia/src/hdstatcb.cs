using System;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Paths picked on this computer and handed to the HD server.
/// </summary>
internal static class hdstatcb
{
	/// <summary>
	/// The server runs as a service and does not see the network drives of the user, so a drive
	/// letter mapped to a share (HKCU\Network\&lt;letter&gt;\RemotePath) is replaced by the share's UNC
	/// path. A folder (file false) loses its trailing separator; an empty or invalid path gives an
	/// empty string.
	/// </summary>
	public static string hdstatm(string path, bool file)
	{
		if (string.IsNullOrWhiteSpace(path))
		{
			return string.Empty;
		}
		try
		{
			path = Path.GetFullPath(path.Trim());
		}
		catch (Exception)
		{
			return string.Empty;
		}
		if (path.Length >= 2 && path[1] == ':')
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Network\" + path.Substring(0, 1)))
			{
				if (key?.GetValue("RemotePath") is string share && share.Length > 0)
				{
					path = share.TrimEnd('\\') + path.Substring(2);
				}
			}
		}
		if (!file && path.Length > 1 && path != Path.GetPathRoot(path))
		{
			path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		}
		return path;
	}
}
