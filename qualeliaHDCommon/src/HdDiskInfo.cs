using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Information about one disk at the HD server side.
    /// </summary>
    [DataContract]
    public class HdDiskInfo
    {
        /// <summary>
        /// Directory of disk
        /// </summary>
        [DataMember]
        private UncPath uncPath;
        /// <summary>
        /// Free space
        /// </summary>
        [DataMember]
        private long freeSpaceBytes;
        /// <summary>
        /// Total space of the disk
        /// </summary>
        [DataMember]
        private long totalSpaceBytes;
        /// <summary>
        /// Enabled or not
        /// </summary>
        [DataMember]
        private bool bEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public HdDiskInfo(UncPath uncPath, long totalSpaceBytes, long freeSpaceBytes, bool bEnabled)
        {
            // Both byte counts are stored as given; no check that free space is within the total.
            this.uncPath = uncPath;
            this.freeSpaceBytes = freeSpaceBytes;
            this.totalSpaceBytes = totalSpaceBytes;
            this.bEnabled = bEnabled;
        }

        /// <summary>
        /// The directory of the disk
        /// </summary>
        public UncPath UncPath
        {
            get { return uncPath; }
        }

        /// <summary>
        /// Free space of the disk
        /// </summary>
        public long FreeSpaceBytes
        {
            get { return freeSpaceBytes; }
        }

        /// <summary>
        /// Total space of the disk
        /// </summary>
        public long TotalSpaceBytes
        {
            get { return totalSpaceBytes; }
        }

        /// <summary>
        /// If disk is enabled
        /// </summary>
        public bool Enabled
        {
            get { return bEnabled; }
            set { bEnabled = value; }
        }
    }
}
