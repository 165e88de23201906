using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace qualelia.nordaVo
{
    /// <summary>
    /// A channel of a measurement file. Its header section names it ("name", "unit", "comment1",
    /// "comment2"), places it ("module", "number", optional "sub"), times it ("xbase" and
    /// "xoffset" in seconds) and sizes its sample area ("bytes"). "$PDA_Typ" names the encoding
    /// of the samples ("text" makes a text channel), "digchannel" marks a digital channel. The
    /// samples are read block by block through the incremental blob read methods.
    /// </summary>
    public class QualeliaFileChannelReader : QualeliaChannelReader
    {
        private readonly QualeliaFileReader file;
        private readonly Dictionary<string, string> infoFields;
        private readonly ChannelID id;
        private readonly long dataOffset;
        private readonly long dataLength;
        private readonly double xBase;
        private readonly double xOffset;
        private long position = -1;

        internal QualeliaFileChannelReader(QualeliaFileReader file, Dictionary<string, string> fields, long offset)
        {
            this.file = file;
            infoFields = fields;
            dataOffset = offset;
            dataLength = GetLong("bytes", 0);
            xBase = GetDouble("xbase", 0);
            xOffset = GetDouble("xoffset", 0);
            id = new ChannelID((int)GetLong("module", 0), (int)GetLong("number", -1), (int)GetLong("sub", -1), Digital);
        }

        private long GetLong(string key, long fallback)
        {
            string text;
            long value;
            return infoFields.TryGetValue(key, out text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        private double GetDouble(string key, double fallback)
        {
            string text;
            double value;
            return infoFields.TryGetValue(key, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        private string GetText(string key)
        {
            string text;
            return infoFields.TryGetValue(key, out text) ? text : string.Empty;
        }

        internal long DataLength
        {
            get { return dataLength; }
        }

        public override ChannelID GetID()
        {
            return id;
        }

        public IDictionary<string, string> InfoFields
        {
            get { return new ReadOnlyDictionary<string, string>(infoFields); }
        }

        public string Name
        {
            get { return GetText("name"); }
        }

        public string Unit
        {
            get { return GetText("unit"); }
        }

        public string Comment1
        {
            get { return GetText("comment1"); }
        }

        public string Comment2
        {
            get { return GetText("comment2"); }
        }

        public bool Digital
        {
            get { return infoFields.ContainsKey("digchannel"); }
        }

        public bool Text
        {
            get { return GetText("$PDA_Typ") == "text"; }
        }

        public bool Analog
        {
            get { return !Digital && !Text; }
        }

        /// <summary>
        /// Text channels carry a time with every sample; all other channels are equidistant.
        /// </summary>
        public bool NonEquidistant
        {
            get { return Text; }
        }

        /// <summary>
        /// The channels of a file are sampled in time.
        /// </summary>
        public bool HasXBaseType(XBaseType xBaseType)
        {
            return xBaseType == XBaseType.DEFAULT || xBaseType == XBaseType.Time;
        }

        /// <summary>
        /// Sample spacing in seconds (0 for text channels).
        /// </summary>
        public float GetXBase(XBaseType xBaseType)
        {
            if (!HasXBaseType(xBaseType))
                throw new ArgumentException("data does not have xbase type");
            return (float)xBase;
        }

        /// <summary>
        /// Starts a block read of the sample bytes: returns their count (0 when the channel has no
        /// samples on this axis or not of this spacing), the sample spacing and the time of the
        /// first sample after the file start, both in seconds.
        /// </summary>
        private ulong InitIncrementalBlobRead(XBaseType baseType, bool nonEquidistant, out float interval, out float startOffset)
        {
            interval = 0;
            startOffset = 0;
            position = -1;
            if (!HasXBaseType(baseType) || nonEquidistant != NonEquidistant)
                return 0;
            interval = (float)xBase;
            startOffset = (float)xOffset;
            position = 0;
            return (ulong)dataLength;
        }

        /// <summary>
        /// Copies the next block into buffer: up to size sample bytes, or for a text channel its
        /// next text (an entry of the int64 time in microseconds after the file start, the int32
        /// byte count and the UTF-8 bytes). read gets the bytes copied (0 at the end), start the
        /// time of the block's first sample in microseconds after the file start. Returns the file
        /// offset at which the next block starts.
        /// </summary>
        private unsafe ulong IncrementalBlobRead(void* buffer, int size, out int read, out long start)
        {
            if (position < 0)
                throw new InvalidOperationException("Incremental read not initialized");
            read = 0;
            start = (long)Math.Round(xOffset * 1e6);
            if (position < dataLength)
            {
                if (Text)
                {
                    var head = new byte[12];
                    if (file.ReadAt(dataOffset + position, head, 12) < 12)
                        throw new System.IO.InvalidDataException("Truncated text sample in channel " + Name);
                    start = BitConverter.ToInt64(head, 0);
                    int length = BitConverter.ToInt32(head, 8);
                    var text = new byte[length];
                    file.ReadAt(dataOffset + position + 12, text, length);
                    read = Math.Min(length, size);
                    Marshal.Copy(text, 0, (IntPtr)buffer, read);
                    position += 12 + length;
                }
                else
                {
                    var bytes = new byte[(int)Math.Min(size, dataLength - position)];
                    read = file.ReadAt(dataOffset + position, bytes, bytes.Length);
                    Marshal.Copy(bytes, 0, (IntPtr)buffer, read);
                    position += read;
                }
            }
            return (ulong)(dataOffset + position);
        }

        private void StopIncrementalBlobRead()
        {
            position = -1;
        }
    }
}
