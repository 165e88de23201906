/*
 * Duplex WCF client for the status service that also serves as the callback object for all of its
 * interfaces. Connect builds the channel with this instance as the callback context. Update
 * callbacks from the server are handed to hdstatay together with the matching event. Transfer
 * callbacks are routed by request ID through a dictionary guarded by transferLock. Entries are
 * removed when a transfer finishes or fails, and every pending entry is failed on disconnect.
 * Certificate files are uploaded and downloaded through a certificates\Temp folder on the server,
 * with a transfer dialog showing progress. Callbacks are not marshalled to a synchronization
 * context, so they may arrive on worker threads, and reentrancy lets the server call back while an
 * outgoing call is in progress.
 */
using qualelia.Logging;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using IHdSnmpCallback = qualelia.HD.Common.Status.IHdSnmpCallback;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;
using Microsoft.Extensions.Logging;
using System.IO;

[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
partial class hdstatby : hdstatn, IHdStatusCallback, IHdEmailCallback, IHdSessionCallback, IHdSnmpCallback, IHdApiCallback, IHdCertificateCallback,
                 IOpcCallback, IHdTransferCallback, qualelia.CertificateStore.ICertificateManagerProxy, IHdTransferUploader
{
    private IHdStatusContract statusContract = null;
    private readonly object transferLock = new object();
    /// <summary>
    /// Maps a transfer request ID to the callback that receives its data; read and written only
    /// under transferLock.
    /// </summary>
    private readonly Dictionary<int, IHdTransferCallback> transfers = new Dictionary<int, IHdTransferCallback>();

    public hdstatby(string hdstatd, int hdstatc) : base(hdstatd, hdstatc)
    {
        // Adds the tag of each ReaderFeature to base.hdstatj.
        ReaderFeature.All.ForEach(a => base.hdstatj.Add(a.Tag));
    }

    protected override sealed IHdSessionContract Contract
    {
        get { return this.statusContract; }
    }

    /// <summary>
    /// Clears base.hdstate, then creates the duplex factory and batching channel and calls Connect
    /// with "9". Any exception aborts a channel that was already assigned and returns false.
    /// </summary>
    protected override sealed bool Connect()
    {
        base.hdstate = string.Empty;
        var instanceContext = new InstanceContext(this);
        var duplexConstants = new HdSessionConstants(base.hdstatc, 1048576L);
        try
        {
            var hd = global::HdServiceHelper.CreateDuplexChannelFactory<IHdStatusContract>(instanceContext, base.hdstatd, "HdStatusService", duplexConstants, true);
            this.statusContract = global::HdServiceHelper.CreateBatchingChannel(hd);
            this.statusContract.Connect("9", global::hdstatn.hdstatc(false, ""));
            return true;
        }
        catch
        {
            if (this.statusContract != null)
                ((ICommunicationObject)this.statusContract).Abort();
        }
        return false;
    }

    protected override void DisconnectInt()
    {
        // Only when base.hdstatd() returns false, each pending transfer is told it failed and the
        // table is emptied; this happens while the lock is held and before the base disconnect
        // runs.
        if(!base.hdstatd())
        {
            lock (transferLock)
            {
                foreach(var tr in transfers)
                    tr.Value.TransferFailed(tr.Key);
                transfers.Clear();
            }
        }
        base.DisconnectInt();
    }

    public override string ToString()
    {
        return "status(" + base.hdstatd + ":" + base.hdstatc + ")";
    }

    #region IHdStatusCallback Members

    public event Action hdstata;
    /// <summary>
    /// Each update callback here and below passes its own event to hdstatay, with any payload as an
    /// extra argument.
    /// </summary>
    public void UpdateEmail()
    {
        hdstatay(hdstata);
    }

    public event Action<HdEmailTestResult> hdstatb;

    public void TestEmailStatusReport(HdEmailTestResult result)
    {
        hdstatay(hdstatb, result);
    }

    public event Action hdstatc;

    public void UpdateSnmp()
    {
        hdstatay(hdstatc);
    }

    public event Action hdstatd;

    public void UpdateApi()
    {
        hdstatay(hdstatd);
    }

    public event Action hdstate;

    public event Action hdstatf;

    public event Action UpdateOpcLogEvent;
    /// <summary>
    /// UpdateOpcStoragesNodes raises hdstate, UpdateOpcInfoNode raises hdstatf, UpdateOpcLog raises
    /// UpdateOpcLogEvent and UpdateOpcGeneral raises UpdateOpcGeneralEvent; each event is declared
    /// just before the method after it.
    /// </summary>
    public void UpdateOpcStoragesNodes()
    {
        hdstatay(hdstate);
    }

    public event Action UpdateOpcGeneralEvent;
    public void UpdateOpcInfoNode()
    {
        hdstatay(hdstatf);
    }

    public void UpdateOpcLog()
    {
        hdstatay(UpdateOpcLogEvent);
    }

    public void UpdateOpcGeneral()
    {
        hdstatay(UpdateOpcGeneralEvent);
    }

    public event Action UpdateCertificatesEvent;
    public void UpdateCertificates()
    {
        hdstatay(UpdateCertificatesEvent);
    }

    public bool IsAvailable
    {
        // Passes HdConnectionStatus.Error to Invoke as the fallback value; the property is true
        // only when the result compares equal to Online.
        get { return (Enumeration)Invoke(() => this.statusContract.GetConnectionStatus(), HdConnectionStatus.Error) == (Enumeration)HdConnectionStatus.Online; }
    }

    public string ApplicationName
    {
        get { return "qualeliaHD-Server"; }
    }

    public string ManagerHostname
    {
        // Combines host and port, for example "srv" and 5000 give "srv:5000".
        get { return string.Format("{0}:{1}", base.hdstatd, base.hdstatc); }
    }

    /// <summary>
    /// Reads the server file "\certificates\Temp\Export.&lt;name&gt;"; for name "a.pfx" that is
    /// "\certificates\Temp\Export.a.pfx". It saves the file under the local temp folder with the
    /// same name and returns that path.
    /// </summary>
    public bool DownloadFile(string name, out string file, out string errorMsg)
    {
        file = null;
        string serverName = @"Export." + name;
        var path = @"\" + Path.Combine("certificates", "Temp", serverName);

        using (var fileReceiver = new global::HdBrowseClient(base.hdstatd, base.hdstatc))
        {
            if (!fileReceiver.FileExists(path))
            {
                errorMsg = null;
                // A missing server file returns false with a null message, unlike the transfer
                // failures below, which set a message.
                return false;
            }

            var request = new FileDownloadRequest(path);
            using (var dlg = new hdcfcz(false, false))
            {
                // A negative ID means the transfer could not be started.
                int transferId = hdstataf(request, dlg);
                if (transferId < 0)
                {
                    errorMsg = Resources.hdstatlz;
                    return false;
                }

                var localPath = Path.Combine(Path.GetTempPath(), serverName);
                var localDir = Path.GetDirectoryName(localPath);
                if (!Directory.Exists(localDir))
                    Directory.CreateDirectory(localDir);

                using (var file2 = new FileStream(localPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // The output stream is attached to the dialog before hdstatag is called for
                    // this transfer ID.
                    dlg.hdcfa(transferId, file2);
                    if (!hdstatag(transferId))
                    {
                        errorMsg = Resources.hdstatmb;
                        return false;
                    }

                    var success = dlg.ShowDialog() == DialogResult.OK;
                    // Closed before the server copy is deleted and before the path is returned, so
                    // the caller gets a complete file.
                    file2.Close();
                    
                    // The server copy is deleted whether or not the dialog succeeded; a failed
                    // delete is only logged, and only if the file still exists.
                    if(!fileReceiver.Delete(path))
                    {
                        if(fileReceiver.FileExists(path))
                            qualeliaLogger.Log(string.Concat("Failed to delete temporary certificate file on the HD server. ", path, " still exists."));
                    }

                    if (!success)
                    {
                        errorMsg = Resources.hdstatlz;
                        return false;
                    }

                    errorMsg = null;
                    file = localPath;
                    return true;
                }
            }
        }
    }

    public bool UploadFile(string localFile, out string errorMsg)
    {
        localFile = global::hdstatcb.hdstatm(localFile, true);
        string filename = Path.GetFileName(localFile);

        var request = new FileUploadRequest(@"\" + Path.Combine("certificates", "Temp", filename), false);
        using (var dlg = new hdcfcz(false, true))
        {
            int transferId = hdstataf(request, dlg);
            if (transferId < 0)
            {
                errorMsg = Resources.hdstatma;
                return false;
            }
            if (!hdstatag(transferId))
            {
                errorMsg = Resources.hdstatmb;
                return false;
            }

            // The whole file is read into memory before the dialog sends it.
            using (var source = new MemoryStream(File.ReadAllBytes(localFile)))
            {
                source.Position = 0;
                dlg.hdcfb(transferId, source, this);
                bool success = dlg.ShowDialog() == DialogResult.OK;
                errorMsg = null;
                return success;
            }
        }
    }

    #endregion

    /// <summary>
    /// Looks up the callback under the lock but calls it outside the lock; data for an unknown ID
    /// is dropped.
    /// </summary>
    public void TransferData(int requestId, int size, byte[] buffer)
    {
        IHdTransferCallback cb;
        lock (transferLock)
            transfers.TryGetValue(requestId, out cb);
        if (cb != null)
            cb.TransferData(requestId, size, buffer);
    }

    public void TransferMessage(int requestId, HdValidationMessage message)
    {
        IHdTransferCallback cb;
        lock (transferLock)
            transfers.TryGetValue(requestId, out cb);
        if (cb != null)
            cb.TransferMessage(requestId, message);
    }

    /// <summary>
    /// Removes the entry before forwarding, so later callbacks for the same ID are ignored.
    /// </summary>
    public void TransferFailed(int requestId)
    {
        IHdTransferCallback cb;
        lock (transferLock)
        {
            if (transfers.TryGetValue(requestId, out cb))
                transfers.Remove(requestId);
        }
        if (cb != null)
            cb.TransferFailed(requestId);
    }

    public void TransferFinished(int requestId, int size)
    {
        IHdTransferCallback cb;
        lock (transferLock)
        {
            if (transfers.TryGetValue(requestId, out cb))
                transfers.Remove(requestId);
        }
        if (cb != null)
            cb.TransferFinished(requestId, size);
    }
}
