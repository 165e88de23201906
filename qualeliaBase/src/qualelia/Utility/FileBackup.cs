using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace qualelia.Utility
{
	/// <summary>
	/// Copies a file into a backup folder before it is overwritten. The newest maxCopies backups
	/// stay plain files; older ones are packed into one zip each, and zips beyond maxZipped are
	/// deleted, oldest first.
	/// </summary>
	public static class FileBackup
	{
		public static void Backup(string filePath, string backupDir, string baseName, int maxCopies, int maxZipped)
		{
			if (!File.Exists(filePath))
				return;
			Directory.CreateDirectory(backupDir);
			string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
			string target = Path.Combine(backupDir, baseName + "_" + stamp + Path.GetExtension(filePath));
			File.Copy(filePath, target, true);

			var copies = Directory.GetFiles(backupDir, baseName + "_*")
				.Where(f => !f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
				.OrderByDescending(f => f, StringComparer.Ordinal).ToList();
			foreach (string old in copies.Skip(Math.Max(0, maxCopies)))
			{
				string zipPath = Path.ChangeExtension(old, ".zip");
				using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
					zip.CreateEntryFromFile(old, Path.GetFileName(old));
				File.Delete(old);
			}

			var zips = Directory.GetFiles(backupDir, baseName + "_*.zip")
				.OrderByDescending(f => f, StringComparer.Ordinal).ToList();
			foreach (string old in zips.Skip(Math.Max(0, maxZipped)))
				File.Delete(old);
		}
	}
}
