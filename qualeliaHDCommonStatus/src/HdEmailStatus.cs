/*
 * WCF session contract for email settings, status and SMTP testing: the client sets or reads the
 * configuration, sends a test message or checks credentials from XML settings strings, and can
 * cancel the credential check. The callback lets the service push configuration updates and test
 * results.
 */
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
    [ServiceContract(CallbackContract = typeof(IHdEmailCallback), SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IHdEmailContract : IHdSessionContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool SetEmailConfig(HdEmailConfig cfg);
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdEmailConfig GetEmailConfig();
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdEmailInfo GetEmailInfo();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool SendTestEmail(string accountSettingsXml, string messageSettingsXml);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool TestSmtpServerCredentials(string accountSettingsXml);

        [OperationContract(IsInitiating = false, IsTerminating = false)] 
        bool CancelTestSmtpServerCredentials();
    }

    public interface IHdEmailCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateEmail();

        /// <summary>
        /// One-way, so the result reaches the client without the service blocking on a reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TestEmailStatusReport(HdEmailTestResult result);
    }

}
