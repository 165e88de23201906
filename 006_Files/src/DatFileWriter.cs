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
    public Blob hdcfbm;
    public hdcff hdcfbn;
}

internal class hdcfd : hdcfc
{
    public hdcc hdcfbo;
    public hdcfd(hdcff owner, hdcc data, Blob blob)
    {
        hdcfbo = data;
        hdcfbm = blob;
        hdcfbn = owner;
    }
}

internal class hdcfe : hdcfc
{
    public hdcd hdcfbo;
    public hdcfe(hdcff owner, long value, Blob blob)
    {
        hdcfbm = blob;
        hdcfbn = owner;
        hdcfbo = new hdcd();
        hdcfbo.hdca = value;
    }
    public hdcfe(hdcff owner, hdcd data, Blob blob)
    {
        hdcfbo = data;
        hdcfbm = blob;
        hdcfbn = owner;
    }
}

/// <summary>
/// Per-signal state while writing blocks; the reader is supplied at construction, the rest starts
/// unset.
/// </summary>
internal class hdcff
{
    public ushort hdcfbp;
    public global::hdcfb hdcfbq;
    public BaseWriterSignal hdcfbr;
    public hdcff.hdcfa hdcfbs;
    public DatFileInfoField hdcfbt;
    public hdcff.hdcfb hdcfbu;

    public QualeliaFileChannelReader hdcfbv;
    public hdcfh hdcfbw;

    public hdcff(QualeliaFileChannelReader v7reader)
    {
        hdcfbr = null;
        hdcfbs = null;
        hdcfbu = null;
        // UInt16.MaxValue marks the number as not yet assigned.
        hdcfbp = UInt16.MaxValue;
        hdcfbq = global::hdcfb.hdcfbl;
        hdcfbw = null;
        hdcfbv = v7reader;
    }

    /// <summary>
    /// geeft true als niet past, data niet bevat of laatste brok, dus END DATA AREA klaar is
    /// </summary>
    public bool hdcfbx()
    {
        // True when the state is one of these values or 0; per the summary, the signal's END DATA
        // AREA is then done.
        return
            (
                hdcfbq == global::hdcfb.hdcfbe ||
                hdcfbq == global::hdcfb.hdcfav ||
                hdcfbq == 0 ||
                hdcfbq == global::hdcfb.hdcfau
            );
    }

    public XBaseType hdcfby
    {
        get
        {
            // Requires hdcfbr to be set; it starts null.
            if (hdcfbr.TypeData.X.IsTime())
                return XBaseType.Time;
            return XBaseType.Length;
        }
    }

    /// <summary>
    /// geeft statistiek mee per bekend signaal (= alle signalen behalve time)
    /// init 0 indien data void
    /// </summary>
    internal class hdcfa
    {
        /// <summary>
        /// Sum, sum of squares, min and max give count-based mean and spread, all 0 for void data.
        /// </summary>
        public double hdcfbz; //som
        public double hdcfca; // kwadratensom
        public double hdcfcb; // minimum
        public double hdcfcc; // maximum

        public hdcfa(double sum, double sumOfSquares, double min, double max)
        {
            hdcfbz = sum;
            hdcfca = sumOfSquares;
            hdcfcb = min;
            hdcfcc = max;
        }
    }

    /// <summary>
    /// module header: bevat eb, header en eheader en time
    /// </summary>
    internal class hdcfb
    {
        public long hdcfcd;
        public hdcd hdcfbo;
        public hdcl<hdcaa, string> hdcfce;

        public hdcfb(long key)
        {
            hdcfcd = key;
            hdcfbo = new hdcd(key);
            // The cast turns the literal 4 into an hdck value for the collection factory.
            hdcfce = hdcl<hdcaa, string>.hdca((hdck)4);
        }
    }
}
