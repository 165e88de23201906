using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Information about one reader connection
    /// specified by the HD server.
    /// </summary>
    [DataContract]
    public struct HdReaderInfoVar
    {
        /// <summary>
        /// The total throughput in Bitrate.
        /// </summary>
        [DataMember]
        public Bitrate ThroughputDisk;

        /// <summary>
        /// Throughput read from the DDV buffer, added to disk throughput to give the total.
        /// </summary>
        [DataMember]
        public Bitrate ThroughputBuffer;

        public Bitrate Throughput
        {
            get { return ThroughputDisk + ThroughputBuffer; }
        }
}
    /// <summary>
    /// Information about one reader connection
    /// specified by the HD server.
    /// </summary>
    [DataContract]
    public class HdReaderInfo
    {
        /// <summary>
        /// The unique name of the reader client, can be empty.
        /// </summary>
        [DataMember]
        private string source;
        /// <summary>
        /// The version of the reader client.
        /// </summary>
        [DataMember]
        private string version;
        /// <summary>
        /// The stamp when the reader connection was established.
        /// </summary>
        [DataMember]
        private DateTime stampConnect;
        /// <summary>
        /// The IP address of the reader.
        /// </summary>
        [DataMember]
        private string ipAddress;
        /// <summary>
        /// Ipv4 Address. Can be empty
        /// </summary>
        [DataMember]
        private string ipv4Address;
        /// <summary>
        /// User name
        /// </summary>
        [DataMember]
        private string username;
        /// <summary>
        /// Type in form of client:[Legacy API client,Direct client, Multimodule client,ACE Recorder client, Remote file client, Model-Data client, MPC/Desk Recorder client, PC/File System ACE client]:['IPv4','IPv6','IPv4/IPv6','Headless','C#/localhost']
        /// </summary>
        [DataMember]
        private string type;
        /// <summary>
        /// If list is free
        /// </summary>
        [DataMember]
        private bool licenseFree;
        /// <summary>
        /// Comma-separated license names; set to empty by the constructor.
        /// </summary>
        [DataMember]
        private string licenses;
        [DataMember]
        /// <summary>
        /// Key: LicenseId, Value: acquired
        /// </summary>
        private Dictionary<int, bool> acquiredLicenses;
        /// <summary>
        /// Throughput
        /// </summary>
        [DataMember]
        private HdReaderInfoVar var;
        /// <summary>
        /// Identifies special dummy info for UI purpose
        /// </summary>
        [DataMember]
        private bool isDummy;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HdReaderInfo(string source, 
                            string version, 
                            string ipAddress, 
                            string ipv4Address,
                            string username,
                            DateTime stampConnect,
                            string type,
                            bool isDummy = false)
        {
            this.source = source;
            this.ipAddress = ipAddress;
            this.ipv4Address = ipv4Address;
            this.stampConnect = stampConnect;
            this.username = username;
            this.version = version;
            this.type = type;
            this.isDummy = isDummy;
            // License fields start empty and are filled in later through the setters.
            licenses = "";
            acquiredLicenses = new Dictionary<int, bool>();
            licenseFree = false;

            var = new HdReaderInfoVar();
        }

        /// <summary>
        /// The unique name of the reader client, can be empty.
        /// </summary>
        public string Source
        {
            get { return source; }
        }

        /// <summary>
        /// The version of the reader client 
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Reader type
        /// Legacy API client,Direct client, Multimodule client,ACE Recorder client, Remote file client, Model-Data client, MPC/Desk Recorder client, PC/File System ACE client + Ipv4 - Ipv6 - Dual Stack - Headless - LocalHost
        /// format [ClientType]:IPv4/IPv6/LocalHost
        /// </summary>
        public string Type
        {
            get { return type ?? ""; }
        }

        /// <summary>
        /// The stamp when the reader connection was established.
        /// </summary>
        public DateTime StampConnect
        {
            // Converted with ToLocalTime, so a stamp stored with DateTimeKind.Local is returned
            // unchanged and an Unspecified one is treated as UTC.
            get { return stampConnect.ToLocalTime(); }
        }

        /// <summary>
        /// The IP address of the reader, in Ipv4 or Ipv6 format
        /// </summary>
        public string IpAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// If present, it will contain the ipv4 address of the client
        /// </summary>
        public string Ipv4Address
        {
            get { return ipv4Address; }
        }
        /// <summary>
        /// The username of the reader.
        /// </summary>
        public string Username
        {
            get { return username ?? ""; }
        }

        /// <summary>
        /// Returns total read throughput in Bitrate.
        /// </summary>
        public Bitrate Throughput
        {
            get
            {
                // Same sum as HdReaderInfoVar.Throughput.
                return var.ThroughputDisk + var.ThroughputBuffer;
            }
        }

        /// <summary>
        /// Returns the disk reader throughput
        /// </summary>
        public Bitrate ThroughputDisk
        {
            get
            {
                return var.ThroughputDisk;
            }
            set { var.ThroughputDisk = value; }
        }

        /// <summary>
        /// Return DDV buffer throughput
        /// </summary>
        public Bitrate ThroughputBuffer
        {
            get
            {
                return var.ThroughputBuffer;
            }
            set { var.ThroughputBuffer = value; }
        }


        /// <summary>
        /// Licensed in form of licenseName[,licenseName]
        /// </summary>
        public string Licenses
        {
            get { return licenses; }
            set
            {
                licenses = value;
            }
        }

        public Dictionary<int, bool> AcquiredLicenses
        {
            get { return acquiredLicenses; }
            set
            {
                acquiredLicenses = value;
            }
        }


        /// <summary>
        /// Licensed free or not
        /// </summary>
        public bool LicenseFree
        {
            get { return licenseFree;}
            set { licenseFree = value; }
        }

        /// <summary>
        /// Only settable through the constructor.
        /// </summary>
        public bool IsDummy
        {
            get { return isDummy; }
        }
    }

    /// <summary>
    /// Writer figures that change while the connection is open, kept apart from the fixed
    /// connection details.
    /// </summary>
    [DataContract]
    public struct HdWriterInfoVar
    {
        [DataMember] public Bitrate ThroughputDisk;
        [DataMember] public Bitrate ThroughputBuffer;
        [DataMember] public long BufferBytes;
        [DataMember] public int BufferPct;


        /// <summary>
        /// Formats the byte count through Bitrate and trims the trailing "/" and "s" characters
        /// from the rate text, leaving a size with the percent after it, for example "&lt;size&gt;
        /// (40%)".
        /// </summary>
        public string BufferText => new Bitrate(BufferBytes).ToString().TrimEnd('/', 's') + " (" + BufferPct + "%)";
    }

    /// <summary>
    /// Information about one writer connection
    /// specified by the HD server.
    /// </summary>
    [DataContract]
    public class HdWriterInfo
    {
        /// <summary>
        /// Name of the store the writer is writing into.
        /// </summary>
        [DataMember]
        private string storeName;
        /// <summary>
        /// The unique name of the writer client, can be empty.
        /// </summary>
        [DataMember]
        private string source;
        /// <summary>
        /// The version of the writer client.
        /// </summary>
        [DataMember]
        private string version;
        /// <summary>
        /// The number of signals the writer is writing
        /// </summary>
        [DataMember]
        private int signalCount;
        /// <summary>
        /// The stamp when the writer connection was established.
        /// </summary>
        [DataMember]
        private DateTime stampConnect;
        /// <summary>
        /// The IP address of the writer.
        /// </summary>
        [DataMember]
        private string ipAddress;
        /// <summary>
        /// User name
        /// </summary>
        [DataMember]
        private string username;
        /// <summary>
        /// Offline writer or not
        /// </summary>
        [DataMember]
        private bool offline;
        /// <summary>
        /// Type in form of client:[Legacy API client,Direct client, Multimodule client,ACE Recorder client, Remote file client, Model-Data client, MPC/Desk Recorder client, PC/File System ACE client]:['IPv4','IPv6','IPv4/IPv6','Headless','C#/localhost']
        /// </summary>
        [DataMember]
        private string type;
        /// <summary>
        /// Throughput
        /// </summary>
        [DataMember]
        private HdWriterInfoVar var;

        /// <summary>
        /// Constructor
        /// </summary>
        public HdWriterInfo(string source,
                            string version,
                            string ipAddress,
                            string username,
                            DateTime stampConnect,
                            string storeName,
                            int signalCount,
                            bool offline,
                            string type)
        {
            this.source = source;
            this.version = version;
            this.offline = offline;
            this.ipAddress = ipAddress;
            this.storeName = storeName;
            this.signalCount = signalCount;
            this.stampConnect = stampConnect;
            this.username = username;
            this.type = type;

            var = new HdWriterInfoVar();
        }
        
        /// <summary>
        /// The unique name of the writer client, can be empty.
        /// </summary>
        public string Source
        {
            get { return source; }
        }

        /// <summary>
        /// The version of the writer client 
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Name of the store the writer is writing into.
        /// </summary>
        public string StoreName
        {
            get { return storeName; }
        }

        /// <summary>
        /// The stamp when the reader connection was established.
        /// </summary>
        public DateTime StampConnect
        {
            get { return stampConnect.ToLocalTime(); }
        }

        /// <summary>
        /// The IP address of the writer, in Ipv4 or Ipv6 format
        /// </summary>
        public string IpAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// The username of the writer.
        /// </summary>
        public string Username
        {
            get { return username ?? ""; }
        }

        /// <summary>
        /// Offline writer or not
        /// </summary>
        public bool Offline
        {
            get { return offline; }
        }

        /// <summary>
        /// Writer type
        /// Legacy API client,Direct client, Multimodule client,ACE Recorder client, Remote file client, Model-Data client, MPC/Desk Recorder client, PC/File System ACE client + Ipv4 - Ipv6 - Dual Stack - Headless - LocalHost
        /// format [ClientType]:IPv4/IPv6/Dual/LocalHost
        /// </summary>
        public string Type
        {
            get { return type ?? ""; }
        }

        /// <summary>
        /// The number of signals the writer is writing.
        /// </summary>
        public int SignalCount
        {
            get { return signalCount; }
        }

        /// <summary>
        /// Accesses the total write throughput in Bitrate.
        /// </summary>
        public Bitrate ThroughputDisk
        {
            get { return var.ThroughputDisk; }
            set { var.ThroughputDisk = value; }
        }

        /// <summary>
        /// Accesses the total DDV write throughput in Bitrate.
        /// </summary>
        public Bitrate ThroughputBuffer
        {
            get { return var.ThroughputBuffer; }
            set { var.ThroughputBuffer = value; }
        }

        /// <summary>
        /// Accesses the number of bytes in the write buffer.
        /// </summary>
        public long BufferBytes
        {
            get { return var.BufferBytes; }
            set { var.BufferBytes = value; }
        }

        /// <summary>
        /// Accesses the fill grade of the write buffer in percent.
        /// </summary>
        public int BufferPct
        {
            get { return var.BufferPct; }
            set { var.BufferPct = value; }
        }

        /// <summary>
        /// Produces the text (throughput bitrate and pct) about the ddv buffer for the user interface.
        /// </summary>
        public string BufferText => var.BufferText;
    }

    /// <summary>
    /// Information about one store at the HD server side.
    /// </summary>
    [DataContract]
    public class HdStoreInfo
    {
        /// <summary>
        /// Type of the store
        /// </summary>
        [DataMember]
        private HdStoreType type;
        /// <summary>
        /// Name of the store
        /// </summary>
        [DataMember]
        private string name;
        /// <summary>
        /// UncPath of the path path of the store
        /// </summary>
        [DataMember]
        private UncPath uncPath;
        /// <summary>
        /// UncPath of the temp path of the store
        /// </summary>
        [DataMember]
        private UncPath uncPathTemp;
        /// <summary>
        /// Enabled state
        /// </summary>
        [DataMember]
        private StoreEnabledState enabledState;
        /// <summary>
        /// The current disk usage for the store in gigabytes.
        /// </summary>
        [DataMember]
        private float size;
        /// <summary>
        /// The current size of temp usage in gigabytes.
        /// </summary>
        [DataMember]
        private float sizeTemp;
        /// <summary>
        /// The maximum disk usage for the store in gigabytes.
        /// </summary>
        [DataMember]
        private int maxSize;
        /// <summary>
        /// The maximum size of the temp usage in gigabytes.
        /// </summary>
        [DataMember]
        private int maxSizeTemp;
        /// <summary>
        /// The time of the datum closest to the beginning of the store in ticks.
        /// </summary>
        [DataMember]
        private long time;
        /// <summary>
        /// The maximum duration of the store in storage units.
        /// </summary>
        [DataMember]
        private int maxTime;
        /// <summary>
        /// The storage unit of maximum duration.
        /// </summary>
        [DataMember]
        private TimeSpanUnit maxTimeUnit;
        /// <summary>
        /// Whether the store has at least one signal which contains data.
        /// </summary>
        [DataMember]
        private bool active;
        /// <summary>
        /// The number of signals in the store, measured from configuration
        /// rather than envelope.
        /// </summary>
        [DataMember]
        private int signalCount;
        /// <summary>
        /// Whether the store uses the licenses of an ultra time period
        /// specified by a cold store.
        /// </summary>
        [DataMember]
        private bool useUltraTpLicense;
        /// <summary>
        /// List of HdTimePeriodStoreInfo
        /// </summary>
        [DataMember]
        private List<HdSubStoreInfo> subStores;
        /// <summary>
        /// Migration type
        /// </summary>
        [DataMember]
        private bool storeMigrationActive;

        /// <summary>
        /// Constructor
        /// </summary>
        public HdStoreInfo(HdStoreConfig cfg,
                           float sizeGb,
                           float sizeGbTemp,
                           long timeSpan,
                           bool written,
                           int signals,
                           List<HdSubStoreInfo> subStores,
                           bool storeMigrationActive)
        {
            this.size = sizeGb;
            this.sizeTemp = sizeGbTemp;
            this.time = timeSpan;
            this.active = written;
            this.signalCount = signals;

            this.type = cfg.Type;
            this.name = cfg.Name;
            this.enabledState = cfg.EnabledState;

            StorageConfig storageCfg = cfg.Storage;
            this.maxSize = storageCfg.SizeGB;
            this.maxTime = storageCfg.TimeInUnits;
            this.maxTimeUnit = storageCfg.TimeUnit;
            this.uncPath = new UncPath(storageCfg.UncPath);
            storageCfg = cfg.TempStorage;
            this.maxSizeTemp = storageCfg.Enabled ? storageCfg.SizeGB: 0;
            // When temp storage is disabled the path is an empty UncPath rather than null, and the
            // maximum is 0, which TempStorage reads as off.
            this.uncPathTemp = storageCfg.Enabled ? storageCfg.UncPath: new UncPath("");
            this.useUltraTpLicense = cfg.UseUltraTimePeriod;
            this.subStores = subStores;
            this.storeMigrationActive = storeMigrationActive;
        }

        /// <summary>
        /// Builds an entry for a cold backup: size, maximum size and maximum time are all 0, which
        /// is exactly what IsBackup tests.
        /// </summary>
        public HdStoreInfo(BackupInfo backup)
        {
            this.active = false;
            this.enabledState = StoreEnabledState.Enabled;

            this.signalCount = backup.SignalCount;
            this.type = backup.StoreType;
            this.name = backup.StoreName;
            this.uncPath = backup.Path;

            this.size = 0;
            this.maxSize = 0;

            this.sizeTemp = 0;
            this.maxSizeTemp = 0;
            this.uncPathTemp = new UncPath("");

            this.time = 0;
            this.maxTime = 0;
            this.maxTimeUnit = TimeSpanUnit.Days;

            TimePeriodConfig[] binnedVersions = backup.OriginConfig.TimePeriods;
            // subStores stays null when the backup has no time periods; TimePeriodStoreCount
            // handles that null.
            if (binnedVersions != null && binnedVersions.Any())
            {
                subStores = new List<HdSubStoreInfo>();
                foreach (TimePeriodConfig version in binnedVersions)
                {
                    // These entries are plain HdSubStoreInfo, not HdTimePeriodStoreInfo, so
                    // TimePeriodStoreCount does not count them.
                    subStores.Add(new HdSubStoreInfo(HdSubStoreType.TimePeriod, version.Name, version.Comment, version.EnabledState));
                }
            }
        }

        /// <summary>
        /// The type of the store.
        /// </summary>
        public HdStoreType Type
        {
            get { return type; }
        }

        /// <summary>
        /// The name of the store.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The directory of the store
        /// </summary>
        public string Dir
        {
            get { return uncPath?.Dir; }
        }

        /// <summary>
        /// The directory of the store
        /// </summary>
        public UncPath UncPath
        {
            get { return uncPath; }
        }

        /// <summary>
        /// The directory temporary storage of the store
        /// </summary>
        public string DirTemp
        {
            get { return uncPathTemp?.Dir; }
        }

        /// <summary>
        /// The temp directory of the store
        /// </summary>
        public UncPath UncPathTemp
        {
            get { return uncPathTemp; }
        }

        /// <summary>
        /// Whether the store is enabled in configuration.
        /// </summary>
        public bool Enabled
        {
            get { return enabledState == StoreEnabledState.Enabled; }
        }

        /// <summary>
        /// Gets the detailed enabled state.
        /// </summary>
        public StoreEnabledState EnabledState
        {
            get { return enabledState; }
        }

        /// <summary>
        /// Whether the store is a cold backup.
        /// </summary>
        public bool IsBackup
        {
            get { return (size == 0 && maxSize == 0 && maxTime == 0); }
        }

        /// <summary>
        /// The current size of the store in gigabytes.
        /// </summary>
        public float Size
        {
            get { return size; }
        }

        /// <summary>
        /// The maximum size of the store in gigabytes.
        /// </summary>
        public int MaxSize
        {
            get { return maxSize; }
        }

        /// <summary>
        /// The text of the size, with 1 digit behind the comma, unit is GB.
        /// </summary>
        public string SizeText
        {
            get
            {
                // Rounds up to one decimal so a small nonzero size never shows as 0; 12.31 GB
                // shows as "12.4".
                return string.Format("{0} / {1}", ((Math.Ceiling(size * 10.0d) / 10.0d)).ToString("0.#"),
                    MaxSizeText);
            }
        }
        /// <summary>
        /// The max size text with English thousand separators and " GB" at the end.
        /// </summary>
        public string MaxSizeText
        {
            get { return string.Format("{0} {1}", maxSize, Properties.Resources.GB); }
        }

        /// <summary>
        /// A convenient bounded ratio between size and max size.
        /// </summary>
        public double SizeRatio
        {
            // With maxSize 0 the division gives infinity or NaN; Max and Min clamp infinity to 1,
            // and NaN passes through.
            get { return Math.Min(1.0d, Math.Max(0.0d, ((double)size / maxSize))); }
        }

        /// <summary>
        /// The current size of the store used in temporary folder.
        /// </summary>
        public float SizeTemp
        {
            get
            {
                return (sizeTemp);
            }
        }

        /// <summary>
        /// The maximum size of the temporary folder.
        /// </summary>
        public int MaxSizeTemp
        {
            get { return maxSizeTemp; }
        }

        /// <summary>
        /// The text of the temp size, with 1 digit behind the comma, unit is GB.
        /// </summary>
        public string TempSizeText
        {
            get
            {
                if (maxSizeTemp > 0)
                    return string.Format("{0} / {1}", ((Math.Ceiling(sizeTemp * 10.0d) / 10.0d)).ToString("0.#"),
                        MaxTempSizeText);
                else
                    return "";
            }
        }
        /// <summary>
        /// The max size of the temporary folder text with English thousand separators and " GB" at the end.
        /// </summary>
        public string MaxTempSizeText
        {
            get { return string.Format("{0} {1}", maxSizeTemp, Properties.Resources.GB); }
        }
        /// <summary>
        /// True if the temporary folder usage is enabled
        /// </summary>
        public bool TempStorage
        {
            get { return (maxSizeTemp > 0); }
        }

        /// <summary>
        /// A convenient bounded ratio between sizeTemp and maxSize temp.
        /// </summary>
        public double TempSizeRatio
        {
            // A store without temp storage has maxSizeTemp 0, so the same NaN or clamping applies
            // as in SizeRatio.
            get { return Math.Min(1.0d, Math.Max(0.0d, ((double)(sizeTemp) / (double)maxSizeTemp))); }
        }

        /// <summary>
        /// The time of the datum closest to the beginning of the store in ticks.
        /// </summary>
        public long Time
        {
            get { return time; }
        }

        /// <summary>
        /// The maximum duration of the store in storage units.
        /// </summary>
        public int MaxTime
        {
            get { return maxTime; }
        }

        /// <summary>
        /// The storage unit of the maximum duration.
        /// </summary>
        public TimeSpanUnit MaxTimeUnit
        {
            get { return maxTimeUnit; }
        }

        /// <summary>
        /// A convenient bounded ratio between time and max time.
        /// </summary>
        public double TimeRatio
        {
            get
            {
                // Months count as 30.5 days and years as 365.25, so 2 months is 61 days of ticks.
                double fullTime = maxTime * TimeSpan.FromDays(1).Ticks;

                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    fullTime *= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    fullTime *= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    fullTime *= 365.25;
                // With maxTime 0 the ratio is clamped to 1 for a positive time.
                return Math.Min(1.0d, Math.Max(0.0d, time / fullTime));
            }
        }

        /// <summary>
        /// The current duration of the store in period units, with 1 digit 
        /// behind the comma and slashed by its maximum time.
        /// </summary>
        public string CurrentTimeText
        {
            get
            {
                // Unlike TimeText the time is not clamped at 0 first, so a negative time can show
                // a negative duration.
                double alteredTime = (double)time / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    alteredTime /= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    alteredTime /= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    alteredTime /= 365.25;
                return string.Format("{0} / {1}", ((Math.Ceiling(alteredTime * 10.0d)) / 10.0d).ToString("0.#"),
                                                     MaxTimeText);
            }
        }

        /// <summary>
        /// The current duration of the store in period units, with 1 digit
        /// behind the comma and slashed by its maximum time.
        /// </summary>
        public string TimeText
        {
            get
            {
                // Negative times show as 0; 10 days with a Weeks unit shows "1.5".
                double alteredTime = Math.Max(0.0d, time) / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    alteredTime /= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    alteredTime /= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    alteredTime /= 365.25;
                return string.Format("{0} / {1}", ((Math.Ceiling(alteredTime * 10.0d)) / 10.0d).ToString("0.#"),
                                                     MaxTimeText);
            }
        }

        /// <summary>
        /// The max time text with English thousand separators and the period unit in its local representation at the end.
        /// </summary>
        public string MaxTimeText
        {
            get
            {
                // An unit outside the four handled ones leaves the number with no unit name.
                string periodUnit = "";
                if (maxTimeUnit == TimeSpanUnit.Days)
                    periodUnit = Properties.Resources.DurationDays;
                else if (maxTimeUnit == TimeSpanUnit.Weeks)
                    periodUnit = Properties.Resources.DurationWeeks;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    periodUnit = Properties.Resources.DurationMonths;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    periodUnit = Properties.Resources.DurationYears;

                return string.Format("{0} {1}", maxTime, periodUnit);
            }
        }

        /// <summary>
        /// Whether the store uses the licenses of ultra time period.
        /// </summary>
        public bool UseUltraTpLicense
        {
            get { return useUltraTpLicense; }
        }

        /// <summary>
        /// Whether the store contains recorded data.
        /// </summary>
        public bool Active
        {
            get { return active; }
        }

        /// <summary>
        /// The number of signals in the store, measured from configuration.
        /// </summary>
        public int SignalCount
        {
            get { return signalCount; }
        }

        /// <summary>
        /// List of sub stores
        /// </summary>
        public List<HdSubStoreInfo> SubStores
        {
            get { return subStores; }
        }

        /// <summary>
        /// Number of enabled time period stores
        /// </summary>
        public int TimePeriodStoreCount
        {
            // Counts only enabled entries of the derived time period type; 0 when there is no
            // list.
            get { return subStores?.Count(x => (x is HdTimePeriodStoreInfo) && x.Enabled) ?? 0; }
        }
        /// <summary>
        /// Tells if migration is in progress
        /// </summary>
        public bool StoreMigrationActive
        {
            get { return storeMigrationActive; }
        }
    }


    /// <summary>
    /// Information about one sub store at the HD server side.
    /// </summary>
    [DataContract]
    [KnownType(typeof(HdTimePeriodStoreInfo))]
    public class HdSubStoreInfo
    {
        /// <summary>
        /// Type of the store
        /// </summary>
        [DataMember]
        private HdSubStoreType type;
        /// <summary>
        /// Name of the store
        /// </summary>
        [DataMember]
        private string name;
        /// <summary>
        /// Comment of version
        /// </summary>
        [DataMember]
        private string comment;
        /// <summary>
        /// Enabled state
        /// </summary>
        [DataMember]
        private StoreEnabledState enabledState;
        /// <summary>
        /// The current disk usage for the store in gigabytes.
        /// </summary>
        [DataMember]
        private float size;
        /// <summary>
        /// The maximum disk usage for the store in gigabytes.
        /// </summary>
        [DataMember]
        private int maxSize;
        /// <summary>
        /// The time of the datum closest to the beginning of the store in ticks.
        /// </summary>
        [DataMember]
        private long time;
        /// <summary>
        /// The maximum duration of the store in storage units.
        /// </summary>
        [DataMember]
        private int maxTime;
        /// <summary>
        /// The storage unit of maximum duration.
        /// </summary>
        [DataMember]
        private TimeSpanUnit maxTimeUnit;
        /// <summary>
        /// Whether the versions has at least one signal which contains data.
        /// </summary>
        [DataMember]
        private bool active;


        /// <summary>
        /// Constructor
        /// </summary>
        public HdSubStoreInfo(HdSubStoreType storeType, string storeName, string storeComment, StoreEnabledState enabledState)
        {
            // Size, time and activity start at zero and are set afterwards through the setters, so
            // a new entry counts as a backup until then.
            type = storeType;
            name = storeName;
            comment = storeComment;
            this.enabledState = enabledState;

        }

        /// <summary>
        /// The type of the version store.
        /// </summary>
        public HdSubStoreType Type
        {
            get { return type; }
        }

        /// <summary>
        /// The name of the version store.
        /// </summary>
        public string Name
        {
            get { return name; }
        }


        /// <summary>
        /// The comment of the version store.
        /// </summary>
        public string Comment
        {
            get { return comment; }
        }

        /// <summary>
        /// Enabled state
        /// </summary>
        public StoreEnabledState EnabledState
        {
            get { return enabledState; }
            set
            {
                enabledState = value;
            }
        }

        /// <summary>
        /// Whether the versions is enabled in configuration.
        /// </summary>
        public bool Enabled
        {
            get { return enabledState == StoreEnabledState.Enabled; }
        }

        /// <summary>
        /// Whether the versions is a cold backup.
        /// </summary>
        public bool IsBackup
        {
            get { return (size == 0 && maxSize == 0 && maxTime == 0); }
        }

        /// <summary>
        /// Whether the versions has data
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// The current size of the versions in gigabytes.
        /// </summary>
        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// The maximum size of the versions in gigabytes.
        /// </summary>
        public int MaxSize
        {
            get { return maxSize; }
            set { maxSize = value; }
        }

        /// <summary>
        /// The text of the size, with 1 digit behind the comma, unit is GB.
        /// </summary>
        public string SizeText
        {
            get
            {
                return string.Format("{0} / {1}", ((Math.Ceiling(size * 10.0d) / 10.0d)).ToString("0.#"),
                    MaxSizeText);
            }
        }
        /// <summary>
        /// The max size text with English thousand separators and " GB" at the end.
        /// </summary>
        public string MaxSizeText
        {
            get { return string.Format("{0} {1}", maxSize, Properties.Resources.GB); }
        }

        /// <summary>
        /// A convenient bounded ratio between size and max size.
        /// </summary>
        public double SizeRatio
        {
            get { return Math.Min(1.0d, Math.Max(0.0d, ((double)size / maxSize))); }
        }

        /// <summary>
        /// The time of the datum closest to the beginning of the versions in ticks.
        /// </summary>
        public long Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// The maximum duration of the versions in storage units.
        /// </summary>
        public int MaxTime
        {
            get { return maxTime; }
            set { maxTime = value; }
        }

        /// <summary>
        /// The storage unit of the maximum duration.
        /// </summary>
        public TimeSpanUnit MaxTimeUnit
        {
            get { return maxTimeUnit; }
            set { maxTimeUnit = value; }
        }

        /// <summary>
        /// A convenient bounded ratio between time and max time.
        /// </summary>
        public double TimeRatio
        {
            get
            {
                double fullTime = maxTime * TimeSpan.FromDays(1).Ticks;

                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    fullTime *= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    fullTime *= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    fullTime *= 365.25;
                return Math.Min(1.0d, Math.Max(0.0d, time / fullTime));
            }
        }

        /// <summary>
        /// The current duration of the versions in period units, with 1 digit 
        /// behind the comma and slashed by its maximum time.
        /// </summary>
        public string CurrentTimeText
        {
            get
            {
                double alteredTime = (double)time / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    alteredTime /= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    alteredTime /= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    alteredTime /= 365.25;
                return string.Format("{0} / {1}", ((Math.Ceiling(alteredTime * 10.0d)) / 10.0d).ToString("0.#"),
                                                     MaxTimeText);
            }
        }

        /// <summary>
        /// The current duration of the versions in period units, with 1 digit
        /// behind the comma and slashed by its maximum time.
        /// </summary>
        public string TimeText
        {
            get
            {
                double alteredTime = Math.Max(0.0d, time) / TimeSpan.FromDays(1).Ticks;
                if (maxTimeUnit == TimeSpanUnit.Weeks)
                    alteredTime /= 7.0;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    alteredTime /= 30.50;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    alteredTime /= 365.25;
                return string.Format("{0} / {1}", ((Math.Ceiling(alteredTime * 10.0d)) / 10.0d).ToString("0.#"),
                                                     MaxTimeText);
            }
        }

        /// <summary>
        /// The max time text with English thousand separators and the period unit in its local representation at the end.
        /// </summary>
        public string MaxTimeText
        {
            get
            {
                string periodUnit = "";
                if (maxTimeUnit == TimeSpanUnit.Days)
                    periodUnit = Properties.Resources.DurationDays;
                else if (maxTimeUnit == TimeSpanUnit.Weeks)
                    periodUnit = Properties.Resources.DurationWeeks;
                else if (maxTimeUnit == TimeSpanUnit.Months)
                    periodUnit = Properties.Resources.DurationMonths;
                else if (maxTimeUnit == TimeSpanUnit.Years)
                    periodUnit = Properties.Resources.DurationYears;

                return string.Format("{0} {1}", maxTime, periodUnit);
            }
        }
    }


    /// <summary>
    /// A sub store that also carries the database and table it is kept in; both start as empty
    /// strings.
    /// </summary>
    [DataContract]
    public class HdTimePeriodStoreInfo : HdSubStoreInfo
    {
        /// <summary>
        /// Database name
        /// </summary>
        [DataMember]
        private string databaseName = string.Empty;
        /// <summary>
        /// Datbase table name
        /// </summary>
        [DataMember]
        private string databaseTableName = string.Empty;

        /// <summary>
        /// Constructs a subversion info object.
        /// </summary>
        public HdTimePeriodStoreInfo(HdSubStoreType storeType, string storeName, string storeComment, StoreEnabledState enabledState)
            : base(storeType, storeName, storeComment, enabledState)
        {
        }

        /// <summary>
        /// Database name
        /// </summary>
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        /// <summary>
        /// Datbase table name
        /// </summary>
        public string DatabaseTableName
        {
            get { return databaseTableName; }
            set { databaseTableName = value; }
        }
    }
}
