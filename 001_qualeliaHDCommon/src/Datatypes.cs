using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdLicenseInfo
    {
        [DataMember]
        public string DongleVersion;
        [DataMember]
        public string HwId;
        [DataMember]
        public string HwType;
        [DataMember]
        public string SerialNo;
        [DataMember]
        public string IdLicense;
        [DataMember]
        public string IdCustomer;
        [DataMember]
        public int EupDays;
        [DataMember]
        public int EupGraceDays;
        [DataMember]
        public bool EupGraceReg;
        [DataMember]
        public int EupBuildDays;
        [DataMember]
        public int DaysRemaining;
        [DataMember]
        public int DemoDaysRemaining;
        [DataMember]
        public Dictionary<string, int> Options;
        [DataMember]
        public Dictionary<string, int> DemoOptions;

        public HdLicenseInfo()
        {
        }

        public bool IsValid()
        {
            // This is false when Options is null or empty, because a null count never compares
            // greater than zero.
            return Options?.Count > 0;
        }

        /// <summary>
        /// A value of ushort.MaxValue (65535) or more counts as outside the EUP region.
        /// </summary>
        public bool InEupRegion => EupDays < ushort.MaxValue;

        /// <summary>
        /// Day counts run from 1 Jan 2016 local time, so EupDays = 366 gives 1 Jan 2017. Negative
        /// values map to DateTime.MinValue.
        /// </summary>
        public DateTime EupDate => (EupDays >= 0) ? (new DateTime(2016, 1, 1, 0, 0, 0, DateTimeKind.Local) + TimeSpan.FromDays(EupDays)) : DateTime.MinValue;

        /// <summary>
        /// This has no negative guard, unlike EupDate, so a negative count gives a date before
        /// 2016.
        /// </summary>
        public DateTime EupBuildDate => new DateTime(2016, 1, 1, 0, 0, 0, DateTimeKind.Local) + TimeSpan.FromDays(EupBuildDays);

        /// <summary>
        /// Grace applies only inside the region, with a positive build day count that is later than
        /// the EUP day count, a non-negative grace value, and grace registration set.
        /// </summary>
        public bool EupGraceActive => InEupRegion && EupBuildDays > 0 && EupDays < EupBuildDays && EupGraceDays >= 0 && EupGraceReg;
    }

    [DataContract]
    public struct HdReaderInfoVar
    {
        [DataMember]
        public Bitrate ThroughputDisk;
        [DataMember]
        public Bitrate ThroughputBuffer;

        public Bitrate Throughput => ThroughputDisk + ThroughputBuffer;
    }

    //reader info class used for displaying in the server
    [DataContract]
    public class HdReaderInfo
    {

        /// <summary>
        /// The private fields are the serialized members, so renaming them changes the WCF contract
        /// even when the public properties stay the same.
        /// </summary>
        [DataMember]
        private string source;
        [DataMember]
        private string version;
        [DataMember]
        private DateTime stampConnect;
        [DataMember]
        private string ipAddress;
        [DataMember]
        private string username;
        [DataMember]
        private bool licenseFree;
        [DataMember]
        private string licenses;

        [DataMember]
        private HdReaderInfoVar var;

        public HdReaderInfo(string source, string version, string ipAddress, string username, DateTime stampConnect)
        {
            this.source = source;
            this.ipAddress = ipAddress;
            this.stampConnect = stampConnect;
            this.username = username;
            this.version = version;
            this.licenses = "";
            licenseFree = false;
            var = new HdReaderInfoVar();
        }

        public string Source => source;

        public string Version => version;

        /// <summary>
        /// The stored stamp is converted to local time on each read.
        /// </summary>
        public DateTime StampConnect => stampConnect.ToLocalTime();

        public string IpAddress => ipAddress;

        /// <summary>
        /// A null username is shown as an empty string.
        /// </summary>
        public string Username => username ?? "";

        public Bitrate Throughput => var.ThroughputDisk + var.ThroughputBuffer;

        public Bitrate ThroughputDisk
        {
            get => var.ThroughputDisk;
            set => var.ThroughputDisk = value;
        }

        public Bitrate ThroughputBuffer
        {
            get => var.ThroughputBuffer;
            set => var.ThroughputBuffer = value;
        }

        public string Licenses
        {
            get => licenses;
            set => licenses = value;
        }

        public bool LicenseFree
        {
            get => licenseFree;
            set => licenseFree = value;
        }
    }

    [DataContract]
    public struct HdWriterInfoVar
    {
        [DataMember]
        public Bitrate ThroughputDisk;
        [DataMember]
        public Bitrate ThroughputBuffer;
        [DataMember]
        public long BufferBytes;
        [DataMember]
        public int BufferPct;

        /// <summary>
        /// The byte count is formatted as a bitrate with the trailing "/" and "s" trimmed, followed
        /// by the percentage, giving text like "&lt;size&gt; (42%)".
        /// </summary>
        public string BufferText => new Bitrate(BufferBytes).ToString().TrimEnd('/', 's') + " (" + BufferPct.ToString() + "%)";
    }
    //writer info class used for displaying in the server
    [DataContract]
    public class HdWriterInfo
    {

        [DataMember]
        private string storeName;
        [DataMember]
        private string source;
        [DataMember]
        private int signalCount;
        [DataMember]
        private DateTime stampConnect;
        [DataMember]
        private string ipAddress;
        [DataMember]
        private string username;
        [DataMember]
        private bool offline;

        [DataMember]
        private HdWriterInfoVar var;

        public HdWriterInfo(string source, string ipAddress, string username, DateTime stampConnect, string storeName, int signalCount, bool offline)
        {
            this.source = source;
            this.offline = offline;
            this.ipAddress = ipAddress;
            this.storeName = storeName;
            this.signalCount = signalCount;
            this.stampConnect = stampConnect;
            this.username = username;
            var = new HdWriterInfoVar();
        }

        public string Source => source;

        public string StoreName => storeName;

        public DateTime StampConnect => stampConnect.ToLocalTime();

        public string IpAddress => ipAddress;

        public string Username => username ?? "";

        public bool Offline => offline;

        public int SignalCount => signalCount;

        public Bitrate ThroughputDisk
        {
            get => var.ThroughputDisk;
            set => var.ThroughputDisk = value;
        }

        public Bitrate ThroughputBuffer
        {
            get => var.ThroughputBuffer;
            set => var.ThroughputBuffer = value;
        }

        public long BufferBytes
        {
            get => var.BufferBytes;
            set => var.BufferBytes = value;
        }

        public int BufferPct
        {
            get => var.BufferPct;
            set => var.BufferPct = value;
        }

        public string BufferText => var.BufferText;
    }

    //store info class used for displaying in the server
    [DataContract]
    public class HdStoreInfo
    {
        [DataMember]
        private HdStoreType type;
        [DataMember]
        private string name;
        [DataMember]
        private UncPath uncPath;
        [DataMember]
        private UncPath uncPathTemp;
        [DataMember]
        private bool disabled;
        [DataMember]
        private float size;
        [DataMember]
        private float sizeTemp;
        [DataMember]
        private int maxSize;
        [DataMember]
        private int maxSizeTemp;
        [DataMember]
        private long time;
        [DataMember]
        private int maxTime;
        [DataMember]
        private TimeSpanUnit maxTimeUnit;
        [DataMember]
        private bool active;
        [DataMember]
        private int signalCount;

        /// <summary>
        /// The sizes come in GB as floats. The temporary limit and path are taken only when temp
        /// storage is enabled; otherwise the limit is 0 and the path is empty.
        /// </summary>
        public HdStoreInfo(HdStoreConfig cfg, float sizeGb, float sizeGbTemp, long timeSpan, bool written, int signals)
        {
            this.size = sizeGb;
            this.time = timeSpan;
            this.active = written;
            this.signalCount = signals;
            this.type = cfg.Type;
            this.name = cfg.Name;
            this.disabled = cfg.Disabled;
            this.sizeTemp = sizeGbTemp;
            StorageConfig stor = cfg.Storage;
            this.maxSize = stor.SizeGB;
            this.maxTime = stor.TimeInUnits;
            this.maxTimeUnit = stor.TimeUnit;
            this.uncPath = new UncPath(stor.UncPath);

            stor = cfg.TempStorage;
            this.maxSizeTemp = (stor.Enabled) ? stor.SizeGB : 0;
            this.uncPathTemp = (stor.Enabled) ? stor.UncPath : new UncPath("");
        }

        /// <summary>
        /// Backup entries have zero size, limits and time; IsBackup relies on exactly this
        /// combination.
        /// </summary>
        public HdStoreInfo(BackupInfo backup, int signals)
        {
            this.active = false;
            this.disabled = false;
            this.signalCount = signals;
            this.type = backup.StoreType;
            this.name = backup.StoreName;
            this.uncPath = backup.Path;
            this.size = 0;
            this.maxSize = 0;
            this.maxSizeTemp = 0;
            this.sizeTemp = 0;
            this.uncPathTemp = new UncPath("");
            this.time = 0;
            this.maxTime = 0;
            this.maxTimeUnit = TimeSpanUnit.Days;
        }

        public HdStoreType Type => type;

        public string Name => name;

        public string Dir => uncPath == null ? null : uncPath.Dir;

        public UncPath UncPath => uncPath;

        public UncPath UncPathTemp => uncPathTemp;

        public bool Enabled => !disabled;

        /// <summary>
        /// This detects a backup entry from its zero values, so a real store with no size limit, no
        /// time limit and no data also reads as a backup.
        /// </summary>
        public bool IsBackup => size == 0 && maxSize == 0 && maxTime == 0;

        public bool Active => active;

        public int SignalCount => signalCount;

        /// <summary>
        /// The size is rounded up to one decimal, so 2.31 GB shows as "2.4".
        /// </summary>
        public string SizeText => string.Format("{0} / {1}", (Math.Ceiling(size * 10) / 10).ToString("0.#"), MaxSizeText);

        public string MaxSizeText => string.Format("{0} {1}", maxSize, Properties.Resources.GB);

        /// <summary>
        /// The ratio is clamped to 0–1. With maxSize 0, size/0 gives NaN or Infinity before
        /// clamping, and Math.Max(0, NaN) returns NaN.
        /// </summary>
        public double SizeRatio => Math.Min(1, Math.Max(0, (double)size / maxSize));

        public string TempSizeText
        {
            get
            {
                if (maxSizeTemp <= 0)
                    return "";
                return string.Format("{0} / {1}", (Math.Ceiling(sizeTemp * 10) / 10).ToString("0.#"), MaxTempSizeText);
            }
        }

        public string MaxTempSizeText => string.Format("{0} {1}", maxSizeTemp, Properties.Resources.GB);

        public bool TempStorage => maxSizeTemp > 0;

        public double TimeRatio
        {
            get
            {
                // Months count as 30.5 days and years as 365.25. For example, maxTime 2 in weeks
                // gives 14 days in ticks.
                double max = maxTime * (double)TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    max *= 7;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    max *= 30.5;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    max *= 365.25;
                // With maxTime 0 the divisor is 0, so the value is NaN when time is 0; a positive
                // time gives Infinity, which clamps to 1.
                return Math.Min(1, Math.Max(0, time / max));
            }
        }

        public string CurrentTimeText
        {
            get
            {
                // This expresses the current age in the store's unit using the same day factors as
                // TimeRatio. Unlike TimeText, a negative time is not clamped here.
                double day = (double)time / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    day /= 7;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    day /= 30.5;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    day /= 365.25;
                return string.Format("{0} / {1}", (Math.Ceiling(day * 10) / 10).ToString("0.#"), MaxTimeText);
            }
        }

        public string TimeText
        {
            get
            {
                // A negative age is clamped to zero before conversion.
                double day = Math.Max(0, (double)time) / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    day /= 7;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    day /= 30.5;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    day /= 365.25;
                return string.Format("{0} / {1}", (Math.Ceiling(day * 10) / 10).ToString("0.#"), MaxTimeText);
            }
        }

        public string MaxTimeText
        {
            get
            {
                string str = "";
                // Units other than the four listed get an empty suffix.
                if (maxTimeUnit == TimeSpanUnit.Days)
                    str = Properties.Resources.DurationDays;
                else if (maxTimeUnit == TimeSpanUnit.Weeks)
                    str = Properties.Resources.DurationWeeks;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    str = Properties.Resources.DurationMonths;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    str = Properties.Resources.DurationYears;
                return string.Format("{0} {1}", maxTime, str);
            }
        }
    }

    [DataContract]
    public class HdLogEntry : IComparable<HdLogEntry>, IEquatable<HdLogEntry>
    {
        [DataMember]
        private int type;
        [DataMember]
        private DateTime stamp;
        [DataMember]
        private string source;
        [DataMember]
        private string message;
        [DataMember]
        private int counter;

        public HdLogEntry(int type, DateTime stamp, string source, string message, int counter)
        {
            this.type = type;
            this.stamp = stamp;
            this.source = source;
            this.message = message;
            this.counter = counter;
        }

        public int Type => type;

        public DateTime Stamp => stamp;

        public string Source => source;

        public string Message => message;

        public int Counter => counter;

        /// <summary>
        /// Entries sort by stamp, then by counter to separate entries with the same stamp; a null
        /// other throws.
        /// </summary>
        public int CompareTo(HdLogEntry other)
        {
            int res = stamp.CompareTo(other.stamp);
            if (res == 0)
                return counter.CompareTo(other.counter);
            return res;
        }

        /// <summary>
        /// GetHashCode is not overridden to match, so hash-based collections use reference identity
        /// for these entries.
        /// </summary>
        public bool Equals(HdLogEntry other)
        {
            return other != null && other.type == type && other.stamp == stamp
                && other.source == source && other.message == message && other.counter == counter;
        }
    }

    [DataContract]
    public class HdSupportOptions
    {
        [DataMember]
        public bool DiagnosticData;
        [DataMember]
        public TimeRangeUtc DiagnosticRange;
        [DataMember]
        public bool WindowsLogs;
    }

    [DataContract]
    public class HdConnectionStatus : Enumeration
    {
        private HdConnectionStatus(int index)
        { this.index = index; }
        /// <summary>
        /// Any int converts to a status without a range check, and a new instance is made each
        /// time.
        /// </summary>
        public static explicit operator HdConnectionStatus(int index) { return new HdConnectionStatus(index); }

        /// <summary>
        /// These are mutable static fields, so assigning to them changes the shared status values.
        /// </summary>
        public static HdConnectionStatus Error = new HdConnectionStatus(0);
        public static HdConnectionStatus Offline = new HdConnectionStatus(1);
        public static HdConnectionStatus NoReadWrite = new HdConnectionStatus(2);
        public static HdConnectionStatus Online = new HdConnectionStatus(3);
    }
}
