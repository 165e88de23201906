using System;
using System.Collections.Generic;

namespace qualelia.nordaVo
{
    /// <summary>
    /// Base of the readers of the file library: a source of channels and info fields, read from a
    /// measurement file (QualeliaFileReader) or from an HD server (QualeliaHDReader).
    /// </summary>
    public abstract class QualeliaReader : IDisposable
    {
        public abstract void Open(string fileName);

        public abstract void Close();

        public abstract QualeliaChannelReader QueryChannelByID(ChannelID id);

        public abstract QualeliaChannelReader QueryChannelByName(string name);

        /// <value>
        /// True when channels return values without scaling or calibration.
        /// </value>
        public abstract bool RawMode { get; }

        public abstract IDictionary<string, string> InfoFields { get; }

        public abstract IList<QualeliaChannelReader> Channels { get; }

        protected abstract void Dispose(bool disposing);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Base of the channel readers: every channel has a unique id.
    /// </summary>
    public abstract class QualeliaChannelReader
    {
        public abstract ChannelID GetID();
    }

    /// <summary>
    /// Orders channels by module, number, sub channel, kind and tag, the order in which readers
    /// keep their channel lists for binary search.
    /// </summary>
    public class ChannelComparerById : IComparer<QualeliaChannelReader>
    {
        public int Compare(QualeliaChannelReader a, QualeliaChannelReader b)
        {
            return ChannelID.Compare(a.GetID(), b.GetID());
        }
    }
}
