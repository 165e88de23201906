using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;

namespace qualelia.nordaVo
{
    /// <summary>
    /// Reads a measurement (.dat) file. The file starts with a text header of UTF-8 lines: the
    /// first line "QDAT &lt;version&gt;", then "key=value" file info fields, then "[module n]"
    /// sections with the info fields of module n and "[channel]" sections with the info fields of
    /// one channel each, and a last line "END". The sample bytes of the channels follow the header
    /// in channel order, each channel's "bytes" long. A header without its END line belongs to a
    /// file still being written.
    /// </summary>
    public class QualeliaFileReader : QualeliaReader
    {
        internal const string Magic = "QDAT";
        internal const string TimeFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        private FileStream stream;
        private Header header;
        private Dictionary<int, QualeliaModuleReader> modules;
        private List<QualeliaChannelReader> channels;

        /// <summary>
        /// Opens the file. The layout has no protection, so the password is not needed to read it.
        /// </summary>
        public void Open(string fileName, string password)
        {
            Close();
            var file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                header = Header.Read(file);
                if (!header.Complete)
                    throw new IOException("The file '" + fileName + "' is still being written");
            }
            catch
            {
                file.Dispose();
                header = null;
                throw;
            }
            stream = file;
            modules = new Dictionary<int, QualeliaModuleReader>();
            foreach (var pair in header.Modules)
                modules.Add(pair.Key, new QualeliaModuleReader(pair.Value));
            channels = new List<QualeliaChannelReader>();
            long offset = header.DataOffset;
            foreach (var fields in header.Channels)
            {
                var channel = new QualeliaFileChannelReader(this, fields, offset);
                channels.Add(channel);
                offset += channel.DataLength;
            }
        }

        public override void Open(string fileName)
        {
            Open(fileName, null);
        }

        public override void Close()
        {
            if (stream != null)
                stream.Dispose();
            stream = null;
            header = null;
            modules = null;
            channels = null;
        }

        /// <summary>
        /// Reads only the header: times, UTC offset and whether the file is still being written.
        /// </summary>
        public static QualeliaShortFileInfo ReadShortFileInfo(string fileName)
        {
            using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Header h = Header.Read(file);
                var info = new QualeliaShortFileInfo();
                info.StartTime = h.StartTime;
                info.EndTime = h.EndTime;
                info.FileIsBusy = !h.Complete;
                string offset;
                TimeSpan span;
                if (h.Fields.TryGetValue("$PDA_UtcOffset", out offset) && TimeSpan.TryParse(offset.Replace("+", string.Empty), CultureInfo.InvariantCulture, out span))
                {
                    info.UtcOffset = (long)span.TotalMinutes;
                    info.UtcOffsetValid = true;
                }
                return info;
            }
        }

        private Header Current
        {
            get
            {
                if (header == null)
                    throw new InvalidOperationException("No file is open");
                return header;
            }
        }

        private int GetFileVersion()
        {
            return Current.Version;
        }

        public DateTime StartTime
        {
            get { return Current.StartTime; }
        }

        public DateTime EndTime
        {
            get { return Current.EndTime; }
        }

        public override IDictionary<string, string> InfoFields
        {
            get { return new ReadOnlyDictionary<string, string>(Current.Fields); }
        }

        public IDictionary<int, QualeliaModuleReader> Modules
        {
            get { return new ReadOnlyDictionary<int, QualeliaModuleReader>(modules ?? new Dictionary<int, QualeliaModuleReader>()); }
        }

        public override IList<QualeliaChannelReader> Channels
        {
            get { return new List<QualeliaChannelReader>(channels ?? new List<QualeliaChannelReader>()); }
        }

        /// <summary>
        /// Blob reads hand out the stored sample bytes as they are, unscaled.
        /// </summary>
        public override bool RawMode
        {
            get { return true; }
        }

        public override QualeliaChannelReader QueryChannelByID(ChannelID id)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            foreach (var channel in Channels)
                if (ChannelID.Compare(channel.GetID(), id) == 0)
                    return channel;
            return null;
        }

        public override QualeliaChannelReader QueryChannelByName(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            foreach (QualeliaFileChannelReader channel in Channels)
                if (channel.Name == name)
                    return channel;
            return null;
        }

        /// <summary>
        /// Reads count bytes of the file at offset into buffer; returns the bytes read.
        /// </summary>
        internal int ReadAt(long offset, byte[] buffer, int count)
        {
            FileStream file = stream;
            if (file == null)
                throw new InvalidOperationException("No file is open");
            lock (file)
            {
                file.Seek(offset, SeekOrigin.Begin);
                int total = 0;
                while (total < count)
                {
                    int n = file.Read(buffer, total, count - total);
                    if (n <= 0)
                        break;
                    total += n;
                }
                return total;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
        }

        /// <summary>
        /// The parsed text header of a file.
        /// </summary>
        private class Header
        {
            public int Version;
            public bool Complete;
            public long DataOffset;
            public DateTime StartTime;
            public DateTime EndTime;
            public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
            public readonly SortedDictionary<int, Dictionary<string, string>> Modules = new SortedDictionary<int, Dictionary<string, string>>();
            public readonly List<Dictionary<string, string>> Channels = new List<Dictionary<string, string>>();

            public static Header Read(Stream file)
            {
                var h = new Header();
                string line = ReadLine(file);
                string[] magic = line == null ? new string[0] : line.Split(' ');
                if (magic.Length != 2 || magic[0] != Magic || !int.TryParse(magic[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out h.Version))
                    throw new InvalidDataException("Not a measurement file");
                Dictionary<string, string> section = h.Fields;
                while ((line = ReadLine(file)) != null)
                {
                    if (line == "END")
                    {
                        h.Complete = true;
                        break;
                    }
                    if (line == "[channel]")
                    {
                        section = new Dictionary<string, string>();
                        h.Channels.Add(section);
                    }
                    else if (line.StartsWith("[module ") && line.EndsWith("]"))
                    {
                        int number = int.Parse(line.Substring(8, line.Length - 9), CultureInfo.InvariantCulture);
                        section = new Dictionary<string, string>();
                        h.Modules[number] = section;
                    }
                    else if (line.Length > 0)
                    {
                        int split = line.IndexOf('=');
                        if (split <= 0)
                            throw new InvalidDataException("Bad header line: " + line);
                        section[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
                h.DataOffset = file.Position;
                string text;
                h.StartTime = h.Fields.TryGetValue("starttime", out text) ? ParseTime(text) : DateTime.MinValue;
                h.EndTime = h.Fields.TryGetValue("endtime", out text) ? ParseTime(text) : h.StartTime;
                return h;
            }

            private static DateTime ParseTime(string text)
            {
                return DateTime.ParseExact(text, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }

            private static string ReadLine(Stream file)
            {
                var bytes = new List<byte>();
                int b;
                while ((b = file.ReadByte()) >= 0 && b != '\n')
                    bytes.Add((byte)b);
                if (b < 0 && bytes.Count == 0)
                    return null;
                return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
            }
        }
    }

    /// <summary>
    /// A module of a measurement file with its info fields (e.g. "name", "imageIndex").
    /// </summary>
    public class QualeliaModuleReader
    {
        private readonly Dictionary<string, string> infoFields;

        internal QualeliaModuleReader(Dictionary<string, string> infoFields)
        {
            this.infoFields = infoFields;
        }

        public IDictionary<string, string> InfoFields
        {
            get { return new ReadOnlyDictionary<string, string>(infoFields); }
        }
    }

    /// <summary>
    /// Header data of a measurement file: times (local, file clock), UTC offset in minutes when the
    /// file names one, and whether the file is still being written.
    /// </summary>
    public class QualeliaShortFileInfo
    {
        public DateTime StartTime;
        public DateTime EndTime;
        public long UtcOffset;
        public bool UtcOffsetValid;
        public bool FileIsBusy;
    }
}
