using System.Collections.Generic;
using qualelia.CertificateStore;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;
using HdApiInfo = qualelia.HD.Common.Status.HdApiInfo;
using HdApiClientInfo = qualelia.HD.Common.Status.HdApiClientInfo;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;
using SnmpInfo = qualelia.HD.Common.Status.SnmpInfo;
using SnmpValue = qualelia.HD.Common.Status.SnmpValue;

/// <summary>
/// The calls of the status service. Each goes through Invoke: not connected, or when the channel
/// fails, it gives the default (null, false) or the value named. The e-mail calls carry the names
/// the e-mail tab and its dialog call them by.
/// </summary>
partial class hdstatby
{
    public HdEmailInfo GetEmailInfo()
    {
        return Invoke(() => statusContract.GetEmailInfo());
    }

    public HdEmailConfig GetEmailConfig()
    {
        return Invoke(() => statusContract.GetEmailConfig());
    }

    public bool ModifyEmailConfig(HdEmailConfig config)
    {
        return Invoke(() => statusContract.SetEmailConfig(config));
    }

    /// <summary>
    /// The server sends the message; its progress comes through hdstatb.
    /// </summary>
    public bool SendTestMessage(string accountSettingsXml, string messageSettingsXml)
    {
        return Invoke(() => statusContract.SendTestEmail(accountSettingsXml, messageSettingsXml));
    }

    /// <summary>
    /// The server logs in to the account's SMTP server; its progress comes through hdstatb.
    /// </summary>
    public bool TestSmtpServerCredentials(string accountSettingsXml)
    {
        return Invoke(() => statusContract.TestSmtpServerCredentials(accountSettingsXml));
    }

    public bool StopTestSmtpServerCredentials()
    {
        return Invoke(() => statusContract.CancelTestSmtpServerCredentials());
    }

    public bool hdstatg(SnmpConfig config)
    {
        return Invoke(() => statusContract.SetSnmpConfig(config));
    }

    public SnmpConfig hdstath()
    {
        return Invoke(() => statusContract.GetSnmpConfig());
    }

    public SnmpInfo hdstati()
    {
        return Invoke(() => statusContract.GetSnmpInfo());
    }

    public SnmpValue hdstatj(string oid)
    {
        return Invoke(() => statusContract.GetSnmpValue(oid));
    }

    public void hdstatk()
    {
        Invoke(() => statusContract.ClearSnmpClients());
    }

    /// <summary>
    /// Has the server write the MIB files: their names, or an error text in error.
    /// </summary>
    public List<string> hdstatl(out string error)
    {
        var reply = Invoke(() => statusContract.CreateMibFiles());
        error = reply.Value;
        return reply.Key;
    }

    public bool hdstatm(HdApiConfig config, HdUser user)
    {
        return Invoke(() => statusContract.SetApiConfig(config, user));
    }

    public HdApiConfig hdstatn()
    {
        return Invoke(() => statusContract.GetApiConfig());
    }

    public HdApiInfo hdstato()
    {
        return Invoke(() => statusContract.GetApiInfo());
    }

    /// <summary>
    /// The calls the HD API took from the address, all addresses when it is empty.
    /// </summary>
    public List<HdApiClientInfo> hdstatp(string ip)
    {
        return Invoke(() => statusContract.GetApiCallHistory(ip));
    }

    public string hdstatq(HdUser user)
    {
        return Invoke(() => statusContract.GetApiKey(user));
    }

    public OpcNode hdstatv()
    {
        return Invoke(() => statusContract.GetOpcPropertiesFolder());
    }

    public List<ServerInterface> hdstatz()
    {
        return Invoke(() => statusContract.GetServerInterfaces());
    }

    /// <summary>
    /// Saves the OPC UA settings; the server's answer as text.
    /// </summary>
    public string hdstataa(OpcConfig config, HdUser user)
    {
        return Invoke(() => statusContract.SetOpcConfig(config, user));
    }

    /// <summary>
    /// The parts of the server that use a certificate: part name to the thumbprint it uses.
    /// </summary>
    public Dictionary<string, string> hdstatad()
    {
        return Invoke(() => statusContract.GetCertificatesUsageParts());
    }

    public List<CertificateKeyUsage> hdstatae(string thumbprint)
    {
        return Invoke(() => statusContract.GetCertificateKeyUsages(thumbprint));
    }

    /// <summary>
    /// Registers a transfer; its callbacks go to handler until it failed or finished. A negative
    /// id means it was refused.
    /// </summary>
    public int hdstataf(TransferRequest request, IHdTransferCallback handler)
    {
        int id = Invoke(() => statusContract.AddTransfer(request), -1);
        if (id >= 0)
        {
            lock (transferLock)
                transfers[id] = handler;
        }
        return id;
    }

    public bool hdstatag(int transferId)
    {
        return Invoke(() => statusContract.StartTransfer(transferId));
    }

    public void hdstatah(int transferId)
    {
        Invoke(() => statusContract.CancelTransfer(transferId));
    }

    public void UploadData(int transferId, int order, byte[] data)
    {
        Invoke(() => statusContract.UploadData(transferId, order, data));
    }

    public void UploadFinished(int transferId, int order)
    {
        Invoke(() => statusContract.UploadFinished(transferId, order));
    }

    public CertificateManagerFeature[] GetSupportedFeatures()
    {
        return Invoke(() => statusContract.GetSupportedCertMgrFeatures());
    }

    /// <summary>
    /// The command goes to the server's certificate manager as JSON and its result comes back so.
    /// </summary>
    public bool DoCommand(CertificateManagerCommandArgs cmdArgs, out string errorMsg, out object result)
    {
        string json = cmdArgs.ToJson();
        string reply = Invoke(() => statusContract.DoCommand(json));
        var answer = string.IsNullOrEmpty(reply) ? null : reply.Deserialize<CertificateManagerCommandResult>();
        errorMsg = answer?.ErrorMsg;
        result = answer?.Result;
        return answer != null && answer.IsSuccess;
    }
}
