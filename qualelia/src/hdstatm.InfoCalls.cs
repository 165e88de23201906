using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.SqlDialect.Commands;
using qualelia.SqlDialect.Configuration;

/// <summary>
/// The calls of the info service. Each goes through Invoke: not connected, or when the channel
/// fails, it gives the default (null, false, 0) or the value named. Where a call and an event
/// would share a name, the call has it and the event keeps its readable name.
/// </summary>
partial class hdstatm
{
    private IHdInfoContract InfoContract;
    private readonly object transfersLock;
    /// <summary>
    /// The handler of each open transfer by id (hdstatae), until it failed or finished.
    /// </summary>
    private readonly Dictionary<int, IHdTransferCallback> transfers;

    public event Action<string, List<string>> UpdateSignalsDataEvent;
    public event Action<string, IEnumerable<HdReaderSignal>> SignalsAddedEvent;

    public HdConnectionStatus hdstatb()
    {
        return Invoke(() => InfoContract.GetConnectionStatus(), HdConnectionStatus.Error);
    }

    /// <summary>
    /// Tells whether two clients reach the same server; Guid.Empty when not connected.
    /// </summary>
    public Guid ServerId => Invoke(() => InfoContract.GetServerId());

    public LicenseInformation hdstatc()
    {
        return Invoke(() => InfoContract.GetLicenseInfo());
    }

    public List<HdReaderInfo> hdstatd()
    {
        return Invoke(() => InfoContract.GetReaderList());
    }

    public List<HdWriterInfo> hdstate()
    {
        return Invoke(() => InfoContract.GetWriterList());
    }

    public List<HdStoreInfo> hdstatf(bool saveStores, bool loadBackup, bool restore)
    {
        return Invoke(() => InfoContract.GetStoreList(saveStores, loadBackup, restore));
    }

    public List<HdReaderInfoVar> hdstatg()
    {
        return Invoke(() => InfoContract.GetReaderListVar());
    }

    public List<HdWriterInfoVar> hdstath()
    {
        return Invoke(() => InfoContract.GetWriterListVar());
    }

    /// <summary>
    /// The signals of the store or backup at the path.
    /// </summary>
    public HdReaderStore hdstatp(UncPath path)
    {
        return Invoke(() => InfoContract.GetSignalsAt(path));
    }

    /// <summary>
    /// hdstatp under the name hdstatao calls.
    /// </summary>
    public HdReaderStore EnumerateSignals(UncPath path)
    {
        return hdstatp(path);
    }

    public List<SegmentReactivationInfo> hdstatt(string storeName)
    {
        return Invoke(() => InfoContract.GetLostSegments(storeName));
    }

    public string hdstatu(string storeName, SegmentReactivationInfo segment)
    {
        return Invoke(() => InfoContract.FindLostSegment(storeName, segment));
    }

    public void hdstatv(string storeName, List<SegmentReactivationInfo> segments)
    {
        Invoke(() => InfoContract.ReactivateSegments(storeName, segments));
    }

    public List<HdSegmentInfo> hdstaty(HdSegmentRequest request)
    {
        return Invoke(() => InfoContract.GetSegmentRange(request));
    }

    public HdSegmentFileInfo hdstatz(UncPath storePath, long segmentId)
    {
        return Invoke(() => InfoContract.GetFileInfo(storePath, segmentId));
    }

    public List<TimeRangeUtc> hdstataa(UncPath path, bool isStore)
    {
        return Invoke(() => InfoContract.FindBackupRanges(path, isStore));
    }

    /// <summary>
    /// hdstataa under the name hdstatao calls.
    /// </summary>
    public List<TimeRangeUtc> FindBackupRanges(UncPath path, bool isStore)
    {
        return hdstataa(path, isStore);
    }

    public void hdstatac(bool subscribe)
    {
        Invoke(() => InfoContract.UpdateLogSubscription(subscribe));
    }

    public List<HdLogEntry> hdstatad(DateTime stamp)
    {
        return Invoke(() => InfoContract.GetLogAfter(stamp));
    }

    /// <summary>
    /// Registers a transfer; its callbacks go to handler until it failed or finished. A negative
    /// id means it was refused.
    /// </summary>
    public int hdstatae(TransferRequest request, IHdTransferCallback handler)
    {
        int id = Invoke(() => InfoContract.AddTransfer(request), -1);
        if (id >= 0)
        {
            lock (transfersLock)
            {
                transfers[id] = handler;
            }
        }
        return id;
    }

    public bool hdstataf(int transferId)
    {
        return Invoke(() => InfoContract.StartTransfer(transferId));
    }

    public void UploadData(int transferId, int order, byte[] data)
    {
        Invoke(() => InfoContract.UploadData(transferId, order, data));
    }

    public void UploadFinished(int transferId, int order)
    {
        Invoke(() => InfoContract.UploadFinished(transferId, order));
    }

    /// <summary>
    /// A negative id means the task was refused.
    /// </summary>
    public int hdstatak(BackupTask task)
    {
        return Invoke(() => InfoContract.AddBackupTask(task), -1);
    }

    public bool hdstatal(int taskId, bool waitForCompletion)
    {
        return Invoke(() => InfoContract.StartBackupTask(taskId, waitForCompletion));
    }

    public void hdstatam(int taskId)
    {
        Invoke(() => InfoContract.CancelBackupTask(taskId));
    }

    public List<BackupActive> hdstatan()
    {
        return Invoke(() => InfoContract.GetActiveBackups());
    }

    public List<BackupResult> hdstatao(TimeRangeUtc range)
    {
        return Invoke(() => InfoContract.GetBackupHistory(range));
    }

    /// <summary>
    /// The backup schedule; it travels as the XML of BackupTaskSchedule.SaveToXml. Null when not
    /// connected.
    /// </summary>
    public BackupTaskSchedule hdstatap()
    {
        string xml = Invoke(() => InfoContract.GetBackupSchedule());
        if (string.IsNullOrEmpty(xml))
            return null;
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        return BackupTaskSchedule.LoadFromXml(doc, true);
    }

    public bool hdstataq(BackupTaskSchedule schedule)
    {
        var text = new StringWriter();
        using (var writer = new XmlTextWriter(text))
            schedule.SaveToXml(writer, true);
        return Invoke(() => InfoContract.SetBackupSchedule(text.ToString()));
    }

    /// <summary>
    /// Starts a search for backups; each one found comes through hdstatl, a null one ends it.
    /// </summary>
    public bool hdstatar(UncPath path, HdStoreType type, string storeName, TimeRangeUtc range, bool deep)
    {
        return Invoke(() => InfoContract.StartBackupScan(path, type, storeName, range, deep));
    }

    public void hdstatas()
    {
        Invoke(() => InfoContract.CancelBackupScan());
    }

    public long hdstatat(BackupInfo backup, UncPath destination)
    {
        return Invoke(() => InfoContract.EstimateRestoreSize(backup, destination));
    }

    public bool hdstatau(BackupRestoreTask task, out string error)
    {
        return Result(Invoke(() => InfoContract.StartRestore(task)), out error);
    }

    public BackupRestoreTask hdstatav()
    {
        return Invoke(() => InfoContract.GetRestoreTask());
    }

    public bool hdstataw()
    {
        return Invoke(() => InfoContract.CancelRestore());
    }

    public bool hdstatax(List<BackupInfo> backups, List<HdStoreConfig> destinations, bool overwrite, out string error)
    {
        return Result(Invoke(() => InfoContract.StartAttach(backups, destinations, overwrite)), out error);
    }

    /// <summary>
    /// Detaches the attachment, all of them when it is null.
    /// </summary>
    public bool hdstatay(BackupAttachment attachment, out string error)
    {
        return Result(Invoke(() => InfoContract.StartDetach(attachment)), out error);
    }

    public List<BackupAttachment> hdstataz()
    {
        return Invoke(() => InfoContract.GetAttachments());
    }

    public bool hdstatba(List<BackupInfo> backups, out string error)
    {
        return Result(Invoke(() => InfoContract.StartMount(backups)), out error);
    }

    public bool hdstatbb(BackupInfo backup, out string error)
    {
        return Result(Invoke(() => InfoContract.StartUnmount(backup)), out error);
    }

    public List<BackupInfo> hdstatbc()
    {
        return Invoke(() => InfoContract.GetMounts());
    }

    public bool hdstatbd(string storeName, TimeRangeUtc range, out string error)
    {
        return Result(Invoke(() => InfoContract.StartErase(storeName, range)), out error);
    }

    public bool hdstatbe()
    {
        return Invoke(() => InfoContract.IsEraseRunning());
    }

    public void hdstatbf()
    {
        Invoke(() => InfoContract.CancelErase());
    }

    /// <summary>
    /// Starts collecting the support file; progress and the result come through
    /// ReportProgressEvent and CompletedEvent.
    /// </summary>
    public void hdstatbi(HdSupportOptions options)
    {
        Invoke(() => InfoContract.CreateSupportFile(options));
    }

    public HdSACConfig hdstatbj()
    {
        return Invoke(() => InfoContract.GetSACConfig());
    }

    /// <summary>
    /// Saves config if the server still holds savedConfig; the error text, empty on success.
    /// </summary>
    public string hdstatbk(HdSACConfig savedConfig, HdSACConfig config, string clientId)
    {
        return Invoke(() => InfoContract.SetSACConfig(savedConfig, config, clientId));
    }

    /// <summary>
    /// Locks the access control config for this client; otherwise the text says who holds it.
    /// </summary>
    public (bool, string) hdstatbl(string clientId)
    {
        var reply = Invoke(() => InfoContract.LockSACConfig(clientId));
        return (reply.Key, reply.Value);
    }

    public void hdstatbm(string clientId)
    {
        Invoke(() => InfoContract.UnlockSACConfig(clientId));
    }

    public bool hdstatbn()
    {
        return Invoke(() => InfoContract.IsStoreMigrationActive());
    }

    /// <summary>
    /// Starts copying stores of the server at host:port into this one: each pair is (source
    /// store, local store); dbConfig holds the database settings of the new stores.
    /// </summary>
    public void hdstatbo(string host, int port, string user, string password, (HdStoreConfig, HdStoreConfig)[] stores,
        SqlConfigurationCollection dbConfig, StoreMigrationOptions options)
    {
        var pairs = stores.Select(s => new KeyValuePair<HdStoreConfig, HdStoreConfig>(s.Item1, s.Item2)).ToList();
        string dbConfigXml = dbConfig?.SaveToXml(hdcbu.hdcd, "Connections");
        Invoke(() => InfoContract.StartStoreMigration(host, port, user, password, pairs, dbConfigXml, options));
    }

    public void hdstatbp()
    {
        Invoke(() => InfoContract.CancelStoreMigration());
    }

    /// <summary>
    /// (started, error text) as the server answers a job start; not connected gives false.
    /// </summary>
    private static bool Result(KeyValuePair<bool, string> reply, out string error)
    {
        error = reply.Value;
        return reply.Key;
    }
}
