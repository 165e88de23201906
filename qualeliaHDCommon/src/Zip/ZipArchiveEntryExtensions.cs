using System.IO;
using System.IO.Compression;

namespace qualelia.HD.Common.Zip
{
    /// <summary>
    /// Class ZipArchiveEntryExtensions.
    /// </summary>
    public static class ZipArchiveEntryExtensions
    {
        /// <summary>
        /// Extracts the specified stream.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="stream">The stream.</param>
        public static void Extract(this ZipArchiveEntry entry, Stream stream)
        {
            // The entry stream is disposed when extraction ends.
            using (var es = entry.Open())
            {
                // A stream returned by ZipArchiveEntry.Open cannot seek in read mode, so
                // seeking is done only when supported.
                if (es.CanSeek)
                {
                    es.Seek(0, SeekOrigin.Begin);
                }
                int len;
                byte[] buffer = new byte[1024];
                // Writes from the start of the destination without truncating it, so a longer
                // destination keeps trailing old bytes.
                stream.Seek(0, SeekOrigin.Begin);
                while ((len = es.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, len);
                }
            }
        }
    }
}
