/*
 * Defines the WCF service contracts and duplex callback contracts through which HD clients and the
 * server exchange calls: sessions, signals, segments, users, transfers, notifications, restore,
 * SNMP, mounting, writing and store configuration. Every contract except IHdStoreContract requires
 * a session and derives from IHdSessionContract. On those contracts a client must call Connect
 * first and ends with Disconnect, and every other operation is marked non-initiating and
 * non-terminating. Each service contract names a callback interface, and the server calls its
 * one-way methods back on the same channel. IHdReaderContract and IHdWriterContract merge several
 * of the smaller contracts into one endpoint.
 */
using qualelia.Logging;
using qualelia.SqlDialect.Commands;
using qualelia.Utility;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace qualelia.HD.Common
{
    /// <summary>
    /// NotifyClients passes an HdNotification in from a client, and HdNotification values go out to
    /// sessions through the one-way Notify callback.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdNotifyCallback))]
    public interface IHdNotifyContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void NotifyClients(HdNotification notification);
    }

    public interface IHdNotifyCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void Notify(HdNotification notification);
    }

    /// <summary>
    /// Reader endpoint that merges signal, segment, user, transfer, notify and AD user operations.
    /// All of these derive from IHdSessionContract, so a reader session still starts with Connect.
    /// WCF requires a derived contract's callback to include the callbacks of the contracts it
    /// inherits. That is why IHdReaderCallback derives from the signal, transfer and notify
    /// callbacks; segment and user use the plain session callback, which those already include.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdReaderCallback))]
    public interface IHdReaderContract : IHdSignalContract, IHdSegmentContract, IHdUserContract, IHdTransferContract, IHdNotifyContract, IHdADUserContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        byte[] Authenticate(byte[] data);

        /// <summary>
        /// Returns nothing; reader results reach the client through the one-way Response callback
        /// on IHdReaderCallback.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Request(HdReaderRequest request);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<MultiEventQuery> GetQueries();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, byte> ReadLicense(int license);

        /// <summary>
        /// Reports success as a bool, while ReleaseLicense for the same int license number returns
        /// nothing.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool AcquireLicense(int license);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void ReleaseLicense(int license);
    }

    public interface IHdReaderCallback : IHdSignalCallback, IHdTransferCallback, IHdNotifyCallback
    {
        [OperationContract(IsOneWay = true)]
        void Response(HdReaderResponse response);

        /// <summary>
        /// Sends one stamp per store as plain arrays, whereas AdvanceTimeV2 sends lists carrying
        /// both advance and clean tick values alongside the store names.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AdvanceTime(string[] storeNames, long[] storeStamps);

        [OperationContract(IsOneWay = true)]
        void AdvanceTimeV2(List<string> storeNames, List<long> advanceTicks, List<long> cleanTicks);

        /// <summary>
        /// Carries no data; the list itself is read with GetQueries.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateQueries();
    }

    /// <summary>
    /// StartRestore answers with a bool and string pair. Progress is pushed back as RestoreMessage
    /// and as the payload-free UpdateRestoreTask, and the task itself is read with GetRestoreTask.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdRestoreCallback))]
    public interface IHdRestoreContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<bool, string> StartRestore(BackupRestoreTask task);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		BackupRestoreTask GetRestoreTask();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool CancelRestore();
    }

    public interface IHdRestoreCallback : IHdSessionCallback
    {
		/// <summary>
		/// No payload: the task's state is read with GetRestoreTask.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void UpdateRestoreTask();

        [OperationContract(IsOneWay = true)]
        void RestoreMessage(HdValidationMessage msg);
    }


    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSessionCallback))]
    public interface IHdSegmentContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdSegmentInfo GetSegmentFirst(HdSegmentRequest request);

        /// <summary>
        /// Name sets the wire operation to GetLastSegment while the C# method is GetSegmentLast;
        /// client proxies must use that wire name, so changing it alone breaks existing callers.
        /// </summary>
        [OperationContract(Name = "GetLastSegment", IsInitiating = false, IsTerminating = false)]
        HdSegmentInfo GetSegmentLast(HdSegmentRequest request);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdSegmentFileInfo GetFileInfo(UncPath storePath, long segmentId);
    }

    /// <summary>
    /// Base session contract. Under SessionMode.Required, Connect is the only initiating operation,
    /// so WCF rejects any other call on a new channel until Connect has run. Disconnect is the
    /// terminating operation, so the session closes after it returns and no call may follow on that
    /// channel.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSessionCallback))]
    public interface IHdSessionContract
    {
        /// <summary>
        /// The FaultContract lets a failure reach the client as a typed
        /// FaultException&lt;ArgumentException&gt;; exceptions not declared here do not arrive with
        /// that type.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        [FaultContract(typeof(ArgumentException))]
        void Connect(string version, string info);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		List<string> GetSupportedFeatures(List<string> clientFeatures);

        /// <summary>
        /// Takes and returns nothing, so a completed call only shows that the session channel is
        /// still usable.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Ping();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Disconnect();
    }

    public interface IHdSessionCallback
    {
        /// <summary>
        /// Server-side disconnect with a reason text. Like every callback method in this document
        /// it is one-way, so it returns void and the server does not wait for a reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Disconnect(string message);
    }

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSignalCallback))]
    public interface IHdSignalContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdReaderStore> GetSignals();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdReaderStore GetStoreSignals(string storeName, int maxSignals);

		/// <summary>
		/// Takes a start index and a maximum count in place of the single maxSignals of
		/// GetStoreSignals. WCF sends the IEnumerable result as a serialized collection inside one
		/// reply message.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		System.Collections.Generic.IEnumerable<HdReaderSignal> GetStoreSignalsChunks(
											   string storeName,
											   int startIndex,
											   int maxSignals);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
        List<string> GetStoreNames(bool online, bool diagnostic, bool mounted);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdReaderStore GetSignalsAt(UncPath uncPath);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<EventNoteConfig> GetNoteSignals();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string GetNewNoteSignalId(string storeName);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<EventConfig> GetEventSignals();
    }

    public interface IHdSignalCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateSignals();

        /// <summary>
        /// Wire name UpdateStoreSignals differs from the C# name UpdateSignalsData; clients match
        /// on the wire name.
        /// </summary>
        [OperationContract(Name = "UpdateStoreSignals", IsOneWay = true)]
        void UpdateSignalsData(string storeName, List<string> signalIds);
    }


    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSnmpCallback))]
    public interface IHdSnmpContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool SetSnmpConfig(SnmpConfig cfg);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        SnmpConfig GetSnmpConfig();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        SnmpInfo GetSnmpInfo();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        SnmpValue GetSnmpValue(string oid);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void ClearSnmpClients();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        KeyValuePair<List<string>, string> CreateMibFiles();
    }

    public interface IHdSnmpCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateSnmp();
    }

    /// <summary>
    /// Unlike the other contracts, this one allows but does not require a session and does not
    /// derive from IHdSessionContract, so there is no Connect step. Its operations keep the default
    /// OperationContract settings, so any of them may start a session and none ends one.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed, CallbackContract = typeof(IHdStoreCallback))]
	public interface IHdStoreContract
	{
        /// <summary>
        /// Lets a client learn the server version, which decides between SetUserCredentials and
        /// SetUserCredentialsV2.
        /// </summary>
        [OperationContract()]
        int GetVersion();

        [OperationContract()]
        void SetUserCredentials(HdUserType type, string userName, string password);

        [OperationContract()]
		HdStoreType[] GetStoreTypes();

		[OperationContract()]
		HdStoreConfig[] GetStoreConfigs();

		[OperationContract()]
		List<HdStoreInfo> GetStoreInfos(bool online, bool diagnostic, bool mounted);

		/// <summary>
		/// Takes old configs before new ones, while the SetStoreConfigs2 overload takes new before
		/// old. Both parameters are HdStoreConfig arrays, so swapped arguments still compile. The
		/// callback has a matching SetStoreConfigsDone.
		/// </summary>
		[OperationContract()]
		void SetStoreConfigs(HdStoreConfig[] oldConfigs, HdStoreConfig[] newConfigs, bool deleteData);

        /// <summary>
        /// WCF needs distinct operation names for C# overloads in one contract. That is why the
        /// overloads carry Name values TestStoragePath2, GetDiskSpace2 and SetStoreConfigs2 while
        /// the first of each keeps the plain name.
        /// </summary>
        [OperationContract()]
        bool TestStoragePath(StorageConfig storage, out string msgError);

        /// <summary>
        /// Out parameters travel back in the reply message; the HdStoreConfig overload below keeps
        /// the wire name GetDiskSpace.
        /// </summary>
        [OperationContract(Name = "GetDiskSpace2")]
        void GetDiskSpace(UncPath path, out long diskTotal, out long diskFree, bool calcDirTotal, out long dirTotal);

		[OperationContract()]
		long EstimateDiskSpace(BackupTask task);

		/// <summary>
		/// Has a matching RemoveStoreSignalsDone on IHdStoreCallback.
		/// </summary>
		[OperationContract()]
		void RemoveStoreSignals(string storeName, string[] signalIds);

        [OperationContract()]
		System.Collections.Generic.Dictionary<int, string> GetStoreLocations(string storeName);

		[OperationContract()]
		bool TestStoreConfig(HdStoreConfig config, out string msgError);

		[OperationContract()]
		void GetDiskSpace(HdStoreConfig cfg, out long diskTotal, out long diskFree);

		/// <summary>
		/// Same inputs as the HdStoreConfig GetDiskSpace overload, but also returns dirTotal, and
		/// lists it first among the out parameters.
		/// </summary>
		[OperationContract()]
		void GetDiskSpaceEx(HdStoreConfig cfg, out long dirTotal, out long diskTotal, out long diskFree);

		/// <summary>
		/// Servers above version 4: name and password both hidden (ObfuscateHelper).
		/// </summary>
		[OperationContract()]
		void SetUserCredentialsV2(HdUserType type, string userName, string password);

		/// <summary>
		/// The database connections of the stores, as XML under a "Connections" root.
		/// </summary>
		[OperationContract()]
		string GetDbConfigs();

		[OperationContract(Name = "SetStoreConfigs2")]
		void SetStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, string dbConfigs);

		[OperationContract()]
		void SetStoreConfigsWithRenameTimePeriods(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, List<TimePeriodConfig> timePeriodsRenamed, string dbConfigs);

		[OperationContract(Name = "TestStoragePath2")]
		bool TestStoragePath(StorageConfig storage, out string msgError, bool checkWrite);

		/// <summary>
		/// Here msgError is ref, so its value is sent to the server as well as returned, unlike the
		/// out msgError of TestStoragePath and TestStoreConfig.
		/// </summary>
		[OperationContract()]
		bool TestDbConfig(string dbType, string dbConfig, ref string msgError);

		/// <summary>
		/// Validates like SetStoreConfigs (messages through Validate) without setting anything.
		/// </summary>
		[OperationContract()]
		[TaskReply]
		Task<bool> CheckStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, string dbConfigs);

		/// <summary>
		/// The plan that brings the time period's tables in the request's database up to date;
		/// empty when they are.
		/// </summary>
		[OperationContract()]
		[TaskReply]
		Task<string> GetTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, DiscoverDatabaseRequest request);

		/// <summary>
		/// Runs a plan from GetTimeperiodSchemaDiff; returns an empty string or "ERROR:" and the reason.
		/// </summary>
		[OperationContract()]
		string ApplyTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, string plan, DiscoverDatabaseRequest request);

		/// <summary>
		/// Takes the same DiscoverDatabaseRequest type as the time period schema operations.
		/// </summary>
		[OperationContract()]
		string[] GetDatabaseNames(DiscoverDatabaseRequest request);
	}

	public interface IHdStoreCallback
	{
        /// <summary>
        /// Messages arrive in batches as arrays; being one-way, a batch can reach the client while
        /// the call that caused it is still running.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Validate(HdValidationMessage[] messages);

        [OperationContract(IsOneWay = true)]
        void SetStoreConfigsDone();

        [OperationContract(IsOneWay = true)]
        void RemoveStoreSignalsDone();
    }
    
    /// <summary>
    /// AddTransfer returns the int id that every later transfer call and callback carries, along
    /// with an order number where data moves. UploadData and UploadFinished move data from client
    /// to server; TransferData and TransferFinished move it from server to client through the
    /// callback.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdTransferCallback))]
    public interface IHdTransferContract : IHdSessionContract
    {
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		int AddTransfer(TransferRequest request);

        /// <summary>
        /// Takes the id from AddTransfer and reports through a bool whether the transfer started.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool StartTransfer(int transferId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void CancelTransfer(int transferId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UploadData(int transferId, int order, byte[] data);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UploadFinished(int transferId, int order);
    }

    public interface IHdTransferCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void TransferData(int transferId, int order, byte[] data);

        [OperationContract(IsOneWay = true)]
        void TransferMessage(int transferId, HdValidationMessage msg);

        [OperationContract(IsOneWay = true)]
        void TransferFailed(int transferId);

        [OperationContract(IsOneWay = true)]
        void TransferFinished(int transferId, int order);
    }

	/// <summary>
	/// Uses only the plain session callback, so nothing in this contract pushes user changes to
	/// clients.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdSessionCallback))]
	public interface IHdUserContract : IHdSessionContract
	{
		[OperationContract(IsInitiating = false, IsTerminating = false)]
        int GetUserVersion(HdUserType type);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool IsAdminActive();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void LoginUser(HdUserType type, string userName, string password);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
        bool VerifyUser(HdUserType type, string userName, string password);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdUser GetCurrentUser();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdUser[] GetUsers(HdUserType type);

        /// <summary>
        /// EditUser and StopEditUser return nothing, so this bool is the only result a caller gets
        /// from the editing calls.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool StartEditUser();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void EditUser(HdUserEditCommand cmd);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		void StopEditUser();

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		void ReloadUsers(HdUserType type, string path);
	}

	/// <summary>
	/// StartMount takes a list of backups but StartUnmount a single one. Both answer with a bool
	/// and string pair, and GetMounts returns BackupInfo entries of the same type.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdMountCallback))]
	public interface IHdMountContract : IHdSessionContract
	{
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		KeyValuePair<bool, string> StartMount(List<BackupInfo> backups);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		KeyValuePair<bool, string> StartUnmount(BackupInfo backup);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		List<BackupInfo> GetMounts();
	}

	/// <summary>
	/// Writer endpoint that also carries every user operation. IHdWriterCallback adds Validate and
	/// SetAsyncReport to the session callback.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IHdWriterCallback))]
	public interface IHdWriterContract : IHdSessionContract, IHdUserContract
	{
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		HdWriterReport SetConfig(HdWriterConfig writerConfig, HdWriterReport report);

		/// <summary>
		/// Returns only a bool, unlike SetConfig, which returns an HdWriterReport directly; the
		/// callback counterpart for reports is SetAsyncReport.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		bool SetConfigAsync(HdWriterConfig writerConfig, HdWriterReport report);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		void ActivateConfig(HdWriterReport report, bool activate);

		[OperationContract(IsInitiating = false, IsTerminating = false)]
		[FaultContract(typeof(ArgumentException))]
		int Write(HdWriterData data);

		/// <summary>
		/// Same signature and fault contract as Write; the different C# name means no Name value is
		/// needed to keep the operations apart.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		[FaultContract(typeof(ArgumentException))]
		int WriteV2(HdWriterData data);

		/// <summary>
		/// Exposed on the wire as GetBufferInputPct, so clients must use that name.
		/// </summary>
		[OperationContract(Name = "GetBufferInputPct", IsInitiating = false, IsTerminating = false)]
		int GetBufferPct();

		/// <summary>
		/// Sends a validation message from the client to the server, the reverse of the Validate
		/// callback.
		/// </summary>
		[OperationContract(IsInitiating = false, IsTerminating = false)]
		void Log(HdValidationMessage msg);
	}

	public interface IHdWriterCallback : IHdSessionCallback
	{
		[OperationContract(IsOneWay = true)]
		void Validate(HdValidationMessage[] messages);

		[OperationContract(IsOneWay = true)]
		void SetAsyncReport(HdWriterReport report);
	}    
}
