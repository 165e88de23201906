using System;
using System.IO;
using System.IO.Compression;

namespace qualelia.HD.Common.Zip
{
    /// <summary>
    /// A zip archive read from a stream, such as a zip download of the server, to be unpacked into
    /// a folder. The stream stays open when the archive is disposed.
    /// </summary>
    public class ZipFile : IDisposable
    {
        private readonly ZipArchive archive;

        private ZipFile(Stream stream)
        {
            archive = new ZipArchive(stream, ZipArchiveMode.Read, true);
        }

        public static ZipFile Read(Stream stream)
        {
            return new ZipFile(stream);
        }

        /// <summary>
        /// Writes every file of the archive below folder, keeping its path in the archive (either
        /// slash); an existing file is replaced only when overwrite is set, else it is kept.
        /// </summary>
        public void ExtractAll(string folder, bool overwrite)
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string name = entry.FullName.Replace('\\', '/').TrimStart('/');
                // Folder entries end with a separator.
                if (name.Length == 0 || name.EndsWith("/"))
                    continue;
                string path = Path.Combine(folder, name.Replace('/', Path.DirectorySeparatorChar));
                if (File.Exists(path) && !overwrite)
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream source = entry.Open())
                using (Stream target = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    source.CopyTo(target);
                }
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
