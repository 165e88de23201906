using System;
using System.Collections.Generic;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

/// <summary>
/// State the program's jobs share: the network shares that jobs reading files (the DAT import)
/// hold open. A share is opened, that is found readable, by its first user and stays open until
/// its last user releases it.
/// </summary>
internal class hdstatcc
{
	private readonly Dictionary<string, int> shareUsers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Opens the share of a folder for a job; a local folder needs no share. False, with the
	/// error text, when the share cannot be read.
	/// </summary>
	public bool hdstata(UncPath path, out string error)
	{
		error = string.Empty;
		hdstatca share = Share(path);
		if (share == null)
		{
			return true;
		}
		lock (shareUsers)
		{
			shareUsers.TryGetValue(share.ToString(), out int users);
			if (users == 0 && !(share.hdstatl?.Exists ?? false))
			{
				error = share + ": " + Resources.PathErrorRead;
				return false;
			}
			shareUsers[share.ToString()] = users + 1;
		}
		return true;
	}

	/// <summary>
	/// Releases the share of a folder opened with hdstata.
	/// </summary>
	public void hdstatb(UncPath path)
	{
		hdstatca share = Share(path);
		if (share == null)
		{
			return;
		}
		lock (shareUsers)
		{
			if (shareUsers.TryGetValue(share.ToString(), out int users))
			{
				if (users > 1)
				{
					shareUsers[share.ToString()] = users - 1;
				}
				else
				{
					shareUsers.Remove(share.ToString());
				}
			}
		}
	}

	/// <summary>
	/// The disk share of a UNC path \\host\share\..., else null.
	/// </summary>
	private static hdstatca Share(UncPath uncPath)
	{
		string path = uncPath?.Dir;
		if (string.IsNullOrEmpty(path) || !path.StartsWith(@"\\"))
		{
			return null;
		}
		string[] parts = path.Substring(2).Split('\\');
		if (parts.Length < 2 || parts[0].Length == 0 || parts[1].Length == 0)
		{
			return null;
		}
		return new hdstatca(parts[0], parts[1], null, hdstatbz.hdstata, null);
	}
}
