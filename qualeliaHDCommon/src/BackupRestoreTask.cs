using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    ///   Describes the backup/restore task.
    /// </summary>
    [DataContract]
    public class BackupRestoreTask
    {
        /// <summary>
        /// Starts at -1, which is outside every index of Backups.
        /// </summary>
        [DataMember]
        public int ActiveIndex;
        /// <summary>
        /// Backups[i] is paired with Destinations[i]. Count uses the shorter list, so trailing
        /// entries without a partner are not counted.
        /// </summary>
        [DataMember]
        public List<BackupInfo> Backups;    // backup operations
        [DataMember]
        public List<HdStoreConfig> Destinations; // destination stores
        [DataMember]
        public BackupRestoreOptions Options;     // task options

        public BackupRestoreTask()
        {
            ActiveIndex = -1;
            Backups = new List<BackupInfo>();
            Options = new BackupRestoreOptions();
            Destinations = new List<HdStoreConfig>();
        }

        /// <summary>
        ///   Number of backup/restore operations.
        /// </summary>
        public int Count { get { return Math.Min(Backups.Count, Destinations.Count); } }
    }

    /// <summary>
    ///   Describes optional backup/restore task options.
    /// </summary>
    [DataContract]
    public class BackupRestoreOptions
    {
        [DataMember]
        public bool CreateDestinations;   // create destination stores?
        [DataMember]
        public bool VerifyInput;          // verify source stores?
        [DataMember]
        public bool SkipErrors;           // skip any errors?
        [DataMember]
        public bool WorkingCopy;          // update active working copy?
        [DataMember]
        public UncPath WorkingCopyPath;   // update working copy target path
        [DataMember]
        public bool UseWorkingCopyPath;   // use working copy target path?

        public BackupRestoreOptions()
        {
            CreateDestinations = false;
            VerifyInput = false;
            SkipErrors = false;
            // WorkingCopy is the only option switched on by default.
            WorkingCopy = true;
            UseWorkingCopyPath = false;
            WorkingCopyPath = new UncPath("");
        }
    }
}
