/*
 * Acts as the client end of a duplex WCF connection to HdInfoService at a given host and port, and
 * passes on the server's callbacks. hdstatn opens the channel with this object as the callback
 * instance, then connects. Most callbacks are forwarded to events through hdstated. Transfer
 * callbacks are instead routed by id to per-transfer handlers kept in m_transfers under m_lock.
 * When hdstatayc runs and hdstatdu returns false, every pending transfer is failed and dropped
 * before the base handling continues.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using qualelia.HD.Common;

[CallbackBehavior(UseSynchronizationContext = false,
                  ConcurrencyMode = ConcurrencyMode.Reentrant)]
partial class hdstatc : hdstatd,
    IHdInfoCallback, IHdLogCallback, IHdSessionCallback, IHdSignalCallback, IHdTransferCallback, IHdNotifyCallback, IHdSnmpCallback, IHdApiCallback, IHdBackupCallback, IHdBackupScanCallback, IHdRestoreCallback, IHdAttachCallback, IHdMountCallback, IHdEraseCallback, IHdEditCallback, hdcfl
{
    string m_host;
    int m_port;
    string m_statusText;
    IHdInfoContract m_contract;
    readonly object m_lock;
    /// <summary>
    /// Pending transfers keyed by transfer id and guarded by m_lock. An entry stays until its
    /// transfer fails or finishes, or until the sweep in hdstatayc removes it.
    /// </summary>
    readonly Dictionary<int, IHdTransferCallback> m_transfers;

    public hdstatc(string host, int port)
    {
        m_host = host;
        m_port = port;
        m_statusText = "";
        m_contract = null;
        m_lock = new object();
        m_transfers = new Dictionary<int, IHdTransferCallback>();
    }
    public override int hdstatbvn
    {
        get { return m_port; }
    }
    public override string hdstatbvo
    {
        get { return m_host; }
    }
    public override string hdstatbvp
    {
        get { return m_statusText; }
        set { m_statusText = value; }
    }
    /// <summary>
    /// Exposes the info channel as the base class's session contract. This compiles only because
    /// IHdInfoContract converts implicitly to IHdSessionContract. The value is null until hdstatn
    /// has created the channel.
    /// </summary>
    protected override sealed IHdSessionContract hdstatbvq
    {
        get { return m_contract; }
    }
    protected override sealed bool hdstatn()
    {
        // Clears any earlier status text, then builds a duplex channel whose InstanceContext wraps
        // this object, so the server's callbacks land in the methods below.
        m_statusText = "";
        InstanceContext context = new InstanceContext(this);
        HdSessionConstants constants = new HdSessionConstants(m_port, 1048576L);
        try
        {
            // The global:: prefix is needed because the event named hdstatb in this class would
            // otherwise hide the type of that name.
            DuplexChannelFactory<IHdInfoContract> factory = global::hdstatb.hdstato<IHdInfoContract>(context, m_host, "HdInfoService", constants, true);
            m_contract = global::hdstatb.hdstatq<IHdInfoContract>(factory);
            m_contract.Connect("9", hdstatdt(false, "", ""));
            return true;
        }
        catch
        {
            // Any failure while creating or connecting aborts the channel if it was created, and
            // the method reports false instead of throwing.
            if (m_contract != null)
                (m_contract as ICommunicationObject).Abort();
        }
        return false;
    }
    protected override void hdstatayc()
    {
        // When hdstatdu returns false, each pending transfer is told it failed and the map is
        // emptied, so no transfer keeps waiting on this connection. Those TransferFailed calls run
        // while m_lock is held.
        if (!hdstatdu())
            lock (m_lock)
            {
                foreach (KeyValuePair<int, IHdTransferCallback> transfer in m_transfers)
                    transfer.Value.TransferFailed(transfer.Key);
                m_transfers.Clear();
            }

        base.hdstatayc();
    }
    public override string ToString()
    {
        // For host srv and port 8080 this yields info(srv:8080).
        return "info(" + m_host + ":" + m_port.ToString() + ")";
    }
    public event EventHandler hdstata;
    public event EventHandler hdstatb;
    public event EventHandler cd;
    public event EventHandler hdstatd;
    public event Action<string> hdstate;

    public void UpdateConnectionStatus()
    {
        // A connection status callback from the server takes the same path as the base status
        // update, including the transfer sweep.
        hdstatayc();
    }
    public void StatusMessage(string message)
    {
        // This and the callbacks below forward to their matching event through hdstated, passing
        // this object as sender for EventHandler events.
        hdstated(hdstate, message);
    }
    public void UpdateStores()
    {
        hdstated(hdstata, this, EventArgs.Empty);
    }
    public void UpdateLicense()
    {
        hdstated(hdstatb, this, EventArgs.Empty);
    }
    public void UpdateReaders()
    {
        hdstated(cd, this, EventArgs.Empty);
    }
    public void UpdateWriters()
    {
        hdstated(hdstatd, this, EventArgs.Empty);
    }
    public event Action hdstatf;
    public void UpdateSignals()
    {
        hdstated(hdstatf);
    }
    public void UpdateSignalsData(string name, List<string> data)
    {
        hdstated(hdstatac, name, data);
    }
    public event EventHandler hdstatg;
    public void UpdateLog()
    {
        hdstated(hdstatg, this, EventArgs.Empty);
    }
    public void TransferData(int id, int index, byte[] data)
    {
        IHdTransferCallback callback = null;
        // Only the lookup is locked, and the callback runs outside m_lock. Data and messages leave
        // the entry in place, and unknown ids are ignored.
        lock (m_lock)
            m_transfers.TryGetValue(id, out callback);
        if (callback != null) callback.TransferData(id, index, data);
    }
    public void TransferMessage(int id, HdValidationMessage message)
    {
        IHdTransferCallback callback = null;
        lock (m_lock)
            m_transfers.TryGetValue(id, out callback);
        if (callback != null) callback.TransferMessage(id, message);
    }
    public void TransferFailed(int id)
    {
        IHdTransferCallback callback = null;
        // Failure and completion are terminal. Removing the entry under the lock means a repeat
        // call, or a later sweep in hdstatayc for the same id, finds nothing, so these paths
        // deliver one terminal notification.
        lock (m_lock)
            if (m_transfers.TryGetValue(id, out callback))
                m_transfers.Remove(id);
        if (callback != null) callback.TransferFailed(id);
    }
    public void TransferFinished(int id, int result)
    {
        IHdTransferCallback callback = null;
        lock (m_lock)
            if (m_transfers.TryGetValue(id, out callback))
                m_transfers.Remove(id);
        if (callback != null) callback.TransferFinished(id, result);
    }
    public event Action<HdNotification> hdstath;
    public void Notify(HdNotification notification)
    {
        hdstated(hdstath, notification);
    }
    public event Action hdstati;
    public void UpdateSnmp()
    {
        hdstated(hdstati);
    }
    public event Action hdstatj;
    public void UpdateApi()
    {
        hdstated(hdstatj);
    }
    public event Action hdstatk;
    public event Action<bool, bool> hdstatl;
    public event Action<int, HdValidationMessage> hdstatm;
    public void UpdateBackupSchedule()
    {
        hdstated(hdstatk);
    }
    public void UpdateBackups(bool first, bool second)
    {
        // The two flags reach hdstatl in the order received.
        hdstated(hdstatl, first, second);
    }
    public void BackupMessage(int id, HdValidationMessage message)
    {
        hdstated(hdstatm, id, message);
    }
    public event Action<BackupInfo> BackupScannedEvent;
    public void BackupScanned(BackupInfo info)
    {
        hdstated(BackupScannedEvent, info);
    }
    public event Action hdstato;
    public event Action<HdValidationMessage> hdstatp;
    public void UpdateRestoreTask()
    {
        hdstated(hdstato);
    }
    public void RestoreMessage(HdValidationMessage message)
    {
        hdstated(hdstatp, message);
    }
    public event Action hdstatq;
    public event Action<HdValidationMessage> hdstatr;
    public void UpdateAttachments()
    {
        hdstated(hdstatq);
    }
    public void AttachMessage(HdValidationMessage message)
    {
        hdstated(hdstatr, message);
    }
    public event Action hdstats;
    public event Action<HdValidationMessage> hdstatt;
    public void UpdateMounts()
    {
        hdstated(hdstats);
    }
    public void MountMessage(HdValidationMessage message)
    {
        hdstated(hdstatt, message);
    }
    public event Action<HdValidationMessage> hdstatu;
    /// <summary>
    /// Erase and edit results arrive only as validation messages, with no separate update callback.
    /// </summary>
    public void EraseMessage(HdValidationMessage message)
    {
        hdstated(hdstatu, message);
    }
    public event Action<HdValidationMessage> hdstatv;
    public void EditMessage(HdValidationMessage message)
    {
        hdstated(hdstatv, message);
    }
}
