/*
 * WCF session contract for querying certificate manager features, certificate usage parts and the
 * key usages of a certificate by thumbprint, and for sending a command string, with a callback
 * that tells the client certificates changed.
 */
using qualelia.CertificateStore;
using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
    [ServiceContract(CallbackContract = typeof(IHdCertificateCallback), SessionMode = SessionMode.Required)]
    public interface IHdCertificateContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        CertificateManagerFeature[] GetSupportedCertMgrFeatures();
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string DoCommand(string args);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Dictionary<string, string> GetCertificatesUsageParts();

        [OperationContract(IsInitiating = false, IsTerminating = false)] 
        List<CertificateKeyUsage> GetCertificateKeyUsages(string thumbprint);
    }

    /// <summary>
    /// Has no ServiceContract attribute of its own; WCF picks it up through CallbackContract on the
    /// contract above.
    /// </summary>
    public interface IHdCertificateCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateCertificates();
    }
}
