using System;
using System.Security;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Files.Properties;
using qualelia.Logging;
using qualelia.HD.Core;
using qualelia.HD.Common;
using qualelia.nordaVo;
using System.Security.Permissions;

/// <summary>
/// Pairs a blob with the signal state that owns it.
/// </summary>
internal abstract class hdcfc
{
    public Blob hdcfa;
    public hdcff hdcfb;
}

internal class hdcfd : hdcfc
{
    public hdcc hdcfc;
    public hdcfd(hdcff owner, hdcc data, Blob blob)
    {
        hdcfc = data;
        hdcfa = blob;
        hdcfb = owner;
    }
}

internal class hdcfe : hdcfc
{
    public hdcd hdcfc;
    public hdcfe(hdcff owner, long value, Blob blob)
    {
        hdcfa = blob;
        hdcfb = owner;
        hdcfc = new hdcd();
        hdcfc.hdca = value;
    }
    public hdcfe(hdcff owner, hdcd data, Blob blob)
    {
        hdcfc = data;
        hdcfa = blob;
        hdcfb = owner;
    }
}

/// <summary>
/// Per-signal state while writing blocks; the reader is supplied at construction, the rest starts
/// unset.
/// </summary>
internal class hdcff : IComparable<hdcff>
{
    public ushort an;
    public global::hdcfb ao;
    public BaseWriterSignal hdcfc;
    public hdcff.o hdcfd;
    public DatFileInfoField hdcfe;
    public hdcff.hdcfb ap;

    public QualeliaFileChannelReader hdcfg;
    public hdcfh hdcfh;

    public hdcff(QualeliaFileChannelReader v7reader)
    {
        hdcfc = null;
        hdcfd = null;
        ap = null;
        // UInt16.MaxValue marks the number as not yet assigned.
        an = UInt16.MaxValue;
        ao = global::hdcfb.hdcfx;
        hdcfh = null;
        hdcfg = v7reader;
    }

    /// <summary>
    /// geeft true als niet past, data niet bevat of laatste brok, dus END DATA AREA klaar is
    /// </summary>
    public bool hdcfa()
    {
        // True when the state is one of these values or 0; per the summary, the signal's END DATA
        // AREA is then done.
        return
            (
                ao == global::hdcfb.hdcfh ||
                ao == global::hdcfb.hdcfi ||
                ao == 0 ||
                ao == global::hdcfb.hdcfr
            );
    }

    /// <summary>
    /// Signals are read in the order of the file offset of their next block; the signal number
    /// keeps signals at the same offset apart.
    /// </summary>
    public int CompareTo(hdcff other)
    {
        int result = hdcfh.hdcfk.CompareTo(other.hdcfh.hdcfk);
        return result != 0 ? result : an.CompareTo(other.an);
    }

    public XBaseType hdcfby
    {
        get
        {
            // Requires hdcfc to be set; it starts null.
            if (hdcfc.TypeData.X.IsTime())
                return XBaseType.Time;
            return XBaseType.Length;
        }
    }

    /// <summary>
    /// geeft statistiek mee per bekend signaal (= alle signalen behalve time)
    /// init 0 indien data void
    /// </summary>
    internal class o
    {
        /// <summary>
        /// Sum, sum of squares, min and max give count-based mean and spread, all 0 for void data.
        /// </summary>
        public double hdcfa; //som
        public double hdcfb; // kwadratensom
        public double hdcfc; // minimum
        public double hdcfd; // maximum

        public o(double sum, double sumOfSquares, double min, double max)
        {
            hdcfa = sum;
            hdcfb = sumOfSquares;
            hdcfc = min;
            hdcfd = max;
        }
    }

    /// <summary>
    /// module header: bevat eb, header en eheader en time
    /// </summary>
    internal class hdcfb
    {
        public long hdcfa;
        public hdcd aq;
        public hdcbb<hdcbr, string> hdcfc;

        public hdcfb(long key)
        {
            hdcfa = key;
            aq = new hdcd(key);
            // The texts share the collection pool of the other entry lists.
            hdcfc = hdcbb<hdcbr, string>.hdca(hdcax.hdcc);
        }
    }
}
