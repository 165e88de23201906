/*
 * Connects to the HD Session service's "HdInfoService" over a WCF duplex channel and then acts as
 * that channel's callback object. The server calls back into the interface methods below, and
 * nearly all of them just hand their arguments to hdstatay together with the matching event, so
 * subscribers get the notification. Transfer callbacks are the exception: they are routed by id
 * through the shared transfers dictionary, which transfersLock guards. After Connect succeeds, the
 * Contract property exposes the open channel to the base class, and DisconnectInt fails any
 * transfers still pending once the connection is gone.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using qualelia.HD.Common;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common.General;

// user implementation of connection handling
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
partial class hdstatm : hdstatn, IHdInfoCallback, IHdTransferUploader
{
    /// <summary>
    /// Sent as the first argument of InfoContract.Connect when the session is opened.
    /// </summary>
    private const string ClientType = "9";

    /// <summary>
    /// Empties base.hdstatj and, unless preSession is set, refills it with whatever the server
    /// reports back from the list of reader features this client offers. With preSession true the
    /// list is only cleared, because no channel exists yet to ask.
    /// </summary>
    private void CollectSupportedFeatures(bool preSession = false)
    {
        base.hdstatj.Clear();
        if (!preSession)
        {
            var features = new List<string>();
            // Each local feature is encoded as "Tag:Version", so a feature tagged "csv" at version
            // 3 is sent as "csv:3".
            ReaderFeature.All.ForEach(f => features.Add(f.Tag + ":" + f.Version));
            
            InfoContract.GetSupportedFeatures(features).ForEach(AddSupportedFeature);
        }
    }

    private void AddSupportedFeature(string feature)
    {
        base.hdstatj.Add(feature);
    }



    /// <summary>
    /// InfoContract stays null until Connect opens a channel, so Contract also returns null before
    /// then.
    /// </summary>
    public hdstatm(string hname, int hport) :base(hname, hport)
    {
        base.hdstate = string.Empty;
        InfoContract = null;
        transfersLock = new object();
        transfers = new Dictionary<int, IHdTransferCallback>();
    }


    /// <summary>
    /// The base class makes its session calls through this property, which points at the same
    /// channel object that Connect stores.
    /// </summary>
    protected sealed override IHdSessionContract Contract => InfoContract;

    // user inherited action
    protected sealed override bool Connect()
    {
        // Clears the old feature list before connecting, so a failed attempt does not leave
        // features from an earlier session behind.
        CollectSupportedFeatures(true);
        base.hdstate = string.Empty;

        // Passing this as the instance context is what makes the server's callbacks arrive at the
        // methods below. The CallbackBehavior attribute runs them on WCF threads rather than a
        // captured synchronization context and lets them re-enter while an outgoing call is still
        // in progress.
        InstanceContext context = new InstanceContext(this);
        HdSessionConstants constants = new HdSessionConstants(hdh_port, 1048576L);

        try
        {
            // Open channel to HD Session service
            var infoChannelFactory = global::HdServiceHelper.CreateDuplexChannelFactory<IHdInfoContract>(context, hdh_sname, "HdInfoService", constants, true);

            // Connect is called on the batching channel built here, not on the factory itself.
            InfoContract = global::HdServiceHelper.CreateBatchingChannel<IHdInfoContract>(infoChannelFactory);

            // Connect session to HD Session service
            InfoContract.Connect(ClientType, global::hdstatn.hdstatc(false, ""));

            // Runs only after a successful Connect, because it calls GetSupportedFeatures on the
            // live channel.
            CollectSupportedFeatures();

            return true;
        }
        catch
        {
            // Any failure while creating the channel, connecting or querying features ends up
            // here. The channel is aborted rather than closed, and the method then returns false.
            if (InfoContract != null)
                (InfoContract as ICommunicationObject)?.Abort();
        }

        return false;
    }

    // user inherited action
    protected override void DisconnectInt()
    {
        // Pending transfers are failed only if the base class already reports the connection as
        // gone. While Connected is still true, they are left in place.
        if (!Connected)
        {
            lock (transfersLock)
            {
                foreach (var transfer in transfers)
                {
                    // Every waiting handler gets TransferFailed with its own id. The dictionary is
                    // then cleared, so later callbacks for those ids find no handler and do
                    // nothing.
                    transfer.Value.TransferFailed(transfer.Key);
                }
                transfers.Clear();
            }
        }
        base.DisconnectInt();
    }


    public override string ToString()
    {
        return "info(" + hdh_sname + ":" + hdh_port + ")";
    }

    
    
    
    #region Info Callback
    public event EventHandler hdstata;
    public event EventHandler UpdateLicenseEvent;
    public event EventHandler UpdateReadersEvent;
    public event EventHandler UpdateWritersEvent;
    public event Action<string> StatusMessageEvent;

    /// <summary>
    /// The server's connection-status callback goes through the same path as a local disconnect,
    /// including failing pending transfers when Connected is false.
    /// </summary>
    public void UpdateConnectionStatus()
    {
        DisconnectInt();
    }

    public void StatusMessage(string msg)
    {
        hdstatay(StatusMessageEvent, msg);
    }

    public void UpdateStores()
    {
        hdstatay(hdstata, this, EventArgs.Empty);
    }

    public void UpdateLicense()
    {
        hdstatay(UpdateLicenseEvent, this, EventArgs.Empty);
    }

    public void UpdateReaders()
    {
        hdstatay(UpdateReadersEvent, this, EventArgs.Empty);
    }

    public void UpdateWriters()
    {
        hdstatay(UpdateWritersEvent, this, EventArgs.Empty);
    }
    #endregion


    #region Session callback
    public event Action UpdateSignalsEvent;

    public void UpdateSignals()
    {
        hdstatay(UpdateSignalsEvent);
    }

    public void UpdateSignalsData(string reader, List<string> details)
    {
        hdstatay(UpdateSignalsDataEvent, reader, details);
    }

    public void SignalsAdded(string reader, IEnumerable<HdReaderSignal> signals)
    {
        hdstatay(SignalsAddedEvent, reader, signals);
    }
    #endregion


    #region Log callback
    public event EventHandler UpdateLogEvent;  

    public void UpdateLog()
    {
        hdstatay(UpdateLogEvent, this, EventArgs.Empty);
    }
    #endregion


    #region Transfer Callback
    /// <summary>
    /// The handler is looked up under the lock but called outside it, so the handler's own code
    /// never runs while transfersLock is held. If the id is unknown or already finished, the data
    /// is dropped silently.
    /// </summary>
    public void TransferData(int id, int count, byte[] data)
    {
        IHdTransferCallback transfer;
        lock (transfersLock)
        {
            transfers.TryGetValue(id, out transfer);
        }
        transfer?.TransferData(id, count, data);
    }

    public void TransferMessage(int id, HdValidationMessage msg)
    {
        IHdTransferCallback handler;
        lock (transfersLock)
        {
            transfers.TryGetValue(id, out handler);
        }
        handler?.TransferMessage(id, msg);
    }

    public void TransferFailed(int id)
    {
        IHdTransferCallback handler = null;
        lock (transfersLock)
        {
            if (transfers.TryGetValue(id, out handler))
            {
                // The entry is removed before the handler is notified, so TransferData or
                // TransferMessage arriving later for this id reaches no one.
                transfers.Remove(id);
            }
        }
        handler?.TransferFailed(id);
    }

    /// <summary>
    /// Works like TransferFailed: the entry is removed under the lock, and only the handler that
    /// was removed receives TransferFinished.
    /// </summary>
    public void TransferFinished(int id, int count)
    {
        IHdTransferCallback handler = null;
        lock (transfersLock)
        {
            if (transfers.TryGetValue(id, out handler))
            {
                transfers.Remove(id);
            }
        }
        handler?.TransferFinished(id, count);
    }
    #endregion


    #region Notify Callback
    public event Action<HdNotification> NotifyEvent;

    public void Notify(HdNotification notification)
    {
        hdstatay(NotifyEvent, notification);
    }
    #endregion


    #region Backup Callback

    public event Action hdstati;
    public event Action<bool, bool> hdstatj;
    public event Action<int, HdValidationMessage> hdstatk;

    public void UpdateBackupSchedule()
    {
        hdstatay(hdstati);
    }

    /// <summary>
    /// Callback to inform that backup HDDMs were updated. 
    /// </summary>
    /// <param name="includeLocal">Local backups must be updated</param>
    /// <param name="includeNetwork">Network backups must be updated</param>
    public void UpdateBackups(bool includeLocal, bool includeNetwork)
    {
        // Both flags are passed to subscribers unchanged. Which kinds of backup get refreshed is
        // left to the handlers.
        hdstatay(hdstatj, includeLocal, includeNetwork);
    }

    public void BackupMessage(int id, HdValidationMessage message)
    {
        hdstatay(hdstatk, id, message);
    }

    #endregion

    #region BackupScan Callback
    public event Action<BackupInfo> hdstatl;

    public void BackupScanned(BackupInfo backup)
    {
        hdstatay(hdstatl, backup);
    }

    #endregion
    #region Restore Callback

    public event Action arc;
    public event Action<HdValidationMessage> hdstatn;

    public void UpdateRestoreTask()
    {
        hdstatay(arc);
    }

    public void RestoreMessage(HdValidationMessage message)
    {
        hdstatay(hdstatn, message);
    }

    #endregion
    #region Attach Callback

    public event Action hdstato;
    public event Action<HdValidationMessage> AttachMessageEvent;

    public void UpdateAttachments()
    {
        hdstatay(hdstato);
    }

    public void AttachMessage(HdValidationMessage message)
    {
        hdstatay(AttachMessageEvent, message);
    }

    #endregion
    
    #region Mount Callback

    public event Action hdstatq;
    public event Action<HdValidationMessage> hdstatr;

    public void UpdateMounts()
    {
        hdstatay(hdstatq);
    }

    public void MountMessage(HdValidationMessage message)
    {
        hdstatay(hdstatr, message);
    }
    #endregion

    #region Erase Callback

    public event Action<HdValidationMessage> hdstats;

    public void EraseMessage(HdValidationMessage msg)
    {
        hdstatay(hdstats, msg);
    }
    #endregion


    #region Edit task

    public event Action<HdValidationMessage> EditMessageEvent;

    public void EditMessage(HdValidationMessage msg)
    {
        hdstatay(EditMessageEvent, msg);
    }

    #endregion

    #region IHdProgressCallback Events

    public event Action<int, string> ReportProgressEvent;

    public event Action<string, bool> CompletedEvent;

    /// <summary>
    /// activity defaults to null, so subscribers can receive a percentage with no activity text.
    /// </summary>
    public void ReportProgress(int percentProgress, string activity = null)
    {
        hdstatay(ReportProgressEvent, percentProgress, activity);
    }

    public void Completed(string name, bool cancelled)
    {
        hdstatay(CompletedEvent, name, cancelled);
    }

    #endregion


    #region StoreMigration Callback

    public event Action<int, object> StoreMigrationRequestDoneEvent;

    /// <summary>
    /// response is passed through as an untyped object. Subscribers have to interpret it according
    /// to requestCode.
    /// </summary>
    public void StoreMigrationRequestDone(int requestCode, object response)
    {
        hdstatay(StoreMigrationRequestDoneEvent, requestCode, response);
    }

    public event Action<string, qualelia.HD.Common.HdStoreConfig, string, qualelia.HD.Common.HdStoreConfig> hdstatx;

    public event Action<StoreMigrationProgressMessage> StoreMigrationProgressEvent;

    public event Action<bool, string, bool> StoreMigrationCompletedEvent;
    /// <summary>
    /// The four arguments are passed to hdstatx in the same order they arrive: reason, source
    /// definition, source path, target definition.
    /// </summary>
    public void ReportStoreMigrationStarted(string reason, HdStoreConfig sourceDefinition, string sourcePath, HdStoreConfig targetDefinition)
    {
        hdstatay(hdstatx, reason, sourceDefinition, sourcePath, targetDefinition);
    }

    public void ReportStoreMigrationProgress(StoreMigrationProgressMessage message)
    {
        hdstatay(StoreMigrationProgressEvent, message);
    }

    public void ReportStoreMigrationCompleted(bool cancelled, string error, bool added)
    {
        hdstatay(StoreMigrationCompletedEvent, cancelled, error, added);
    }
    #endregion
}
