using System;
using System.Collections.Generic;
using System.ServiceModel;
using qualelia.HD.Common.General;

namespace qualelia.HD.Common
{
    /// <summary>
    /// The status program's view of the server (endpoint "HdInfoService"): state, licence, clients,
    /// stores, log, backups and the jobs run on stores. One session serves all merged contracts.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdInfoCallback))]
    public interface IHdInfoContract : IHdSignalContract, IHdSegmentContract, IHdTransferContract, IHdNotifyContract, IHdLogContract,
        IHdBackupContract, IHdBackupScanContract, IHdRestoreContract, IHdAttachContract, IHdMountContract, IHdEraseContract,
        IHdSupportContract, IHdStoreMigrationContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdConnectionStatus GetConnectionStatus();

        /// <summary>
        /// Identifies the server, so a client can tell whether two addresses reach the same one.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Guid GetServerId();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        LicenseInformation GetLicenseInfo();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdReaderInfo> GetReaderList();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdWriterInfo> GetWriterList();

        /// <summary>
        /// Only the changing part (throughput) of each reader, in the order of GetReaderList.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdReaderInfoVar> GetReaderListVar();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdWriterInfoVar> GetWriterListVar();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdStoreInfo> GetStoreList(bool online, bool diagnostic, bool mounted);

        /// <summary>
        /// The time ranges holding data in a store (isStore) or a backup folder.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<TimeRangeUtc> FindBackupRanges(UncPath path, bool isStore);

        /// <summary>
        /// Bytes needed to restore the backup into the destination.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        long EstimateRestoreSize(BackupInfo backup, UncPath destination);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdSACConfig GetSACConfig();

        /// <summary>
        /// Saves the edited config if the config on the server is still the saved one; returns
        /// an error text, empty on success.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string SetSACConfig(HdSACConfig savedConfig, HdSACConfig config, string clientId);

        /// <summary>
        /// Locks the config for editing by one client; the text says who holds the lock otherwise.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, string> LockSACConfig(string clientId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UnlockSACConfig(string clientId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<SegmentReactivationInfo> GetLostSegments(string storeName);

        /// <summary>
        /// The path where the lost segment file was found, or null.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string FindLostSegment(string storeName, SegmentReactivationInfo segment);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void ReactivateSegments(string storeName, List<SegmentReactivationInfo> segments);
    }

    public interface IHdInfoCallback : IHdSignalCallback, IHdTransferCallback, IHdNotifyCallback, IHdLogCallback, IHdBackupCallback, IHdBackupScanCallback,
        IHdRestoreCallback, IHdAttachCallback, IHdMountCallback, IHdEraseCallback, IHdEditCallback, IHdProgressCallback, IHdStoreMigrationCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateConnectionStatus();

        [OperationContract(IsOneWay = true)]
        void StatusMessage(string msg);

        [OperationContract(IsOneWay = true)]
        void UpdateStores();

        [OperationContract(IsOneWay = true)]
        void UpdateLicense();

        [OperationContract(IsOneWay = true)]
        void UpdateReaders();

        [OperationContract(IsOneWay = true)]
        void UpdateWriters();

        [OperationContract(IsOneWay = true)]
        void SignalsAdded(string storeName, IEnumerable<HdReaderSignal> signals);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdLogCallback))]
    public interface IHdLogContract : IHdSessionContract
    {
        /// <summary>
        /// Entries newer than the stamp, oldest first.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdLogEntry> GetLogAfter(DateTime stamp);

        /// <summary>
        /// UpdateLog is only sent to sessions that subscribed.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UpdateLogSubscription(bool subscribe);
    }

    public interface IHdLogCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateLog();
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdBackupCallback))]
    public interface IHdBackupContract : IHdSessionContract
    {
        /// <summary>
        /// Registers a backup task; a negative id means it was refused.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        int AddBackupTask(BackupTask task);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool StartBackupTask(int taskId, bool waitForCompletion);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelBackupTask(int taskId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<BackupActive> GetActiveBackups();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<BackupResult> GetBackupHistory(TimeRangeUtc range);

        /// <summary>
        /// BackupTaskSchedule is no data contract, so the schedule travels as the XML its
        /// SaveToXml writes (outer tag included) and LoadFromXml reads.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string GetBackupSchedule();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool SetBackupSchedule(string scheduleXml);
    }

    public interface IHdBackupCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateBackupSchedule();

        [OperationContract(IsOneWay = true)]
        void UpdateBackups(bool includeLocal, bool includeNetwork);

        /// <summary>
        /// id is the task the message belongs to, -1 for the result of a finished task.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BackupMessage(int id, HdValidationMessage message);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdBackupScanCallback))]
    public interface IHdBackupScanContract : IHdSessionContract
    {
        /// <summary>
        /// Searches the folder for backups of the given store type, name and range; each hit comes
        /// through BackupScanned, and a null backup ends the scan.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool StartBackupScan(UncPath path, HdStoreType type, string storeName, TimeRangeUtc range, bool deep);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelBackupScan();
    }

    public interface IHdBackupScanCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void BackupScanned(BackupInfo backup);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdAttachCallback))]
    public interface IHdAttachContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, string> StartAttach(List<BackupInfo> backups, List<HdStoreConfig> destinations, bool overwrite);

        /// <summary>
        /// A null attachment detaches all.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, string> StartDetach(BackupAttachment attachment);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<BackupAttachment> GetAttachments();
    }

    public interface IHdAttachCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateAttachments();

        [OperationContract(IsOneWay = true)]
        void AttachMessage(HdValidationMessage message);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdEraseCallback))]
    public interface IHdEraseContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, string> StartErase(string storeName, TimeRangeUtc range);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool IsEraseRunning();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelErase();
    }

    public interface IHdEraseCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void EraseMessage(HdValidationMessage msg);
    }

    /// <summary>
    /// Messages of edit jobs. No contract here starts one, and WCF under Mono carries only
    /// callbacks whose interface belongs to a contract of the channel, so there EditMessage does
    /// not reach the client.
    /// </summary>
    public interface IHdEditCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void EditMessage(HdValidationMessage msg);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdProgressCallback))]
    public interface IHdSupportContract : IHdSessionContract
    {
        /// <summary>
        /// Starts collecting the support file; progress and the file name on the server come
        /// through IHdProgressCallback.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CreateSupportFile(HdSupportOptions options);
    }

    public interface IHdProgressCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void ReportProgress(int percentProgress, string activity = null);

        /// <summary>
        /// name is the result (the file made on the server), cancelled tells whether the job
        /// stopped early.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Completed(string name, bool cancelled);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdStoreMigrationCallback))]
    public interface IHdStoreMigrationContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool IsStoreMigrationActive();

        /// <summary>
        /// Copies the stores of another server into this one; each pair is (source store, local
        /// store), dbConfigXml the database settings of the new stores.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool StartStoreMigration(string host, int port, string user, string password, List<KeyValuePair<HdStoreConfig, HdStoreConfig>> stores,
            string dbConfigXml, StoreMigrationOptions options);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelStoreMigration();
    }

    public interface IHdStoreMigrationCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void StoreMigrationRequestDone(int requestCode, object response);

        [OperationContract(IsOneWay = true)]
        void ReportStoreMigrationStarted(string reason, HdStoreConfig sourceDefinition, string sourcePath, HdStoreConfig targetDefinition);

        [OperationContract(IsOneWay = true)]
        void ReportStoreMigrationProgress(StoreMigrationProgressMessage message);

        [OperationContract(IsOneWay = true)]
        void ReportStoreMigrationCompleted(bool cancelled, string error, bool added);
    }
}
