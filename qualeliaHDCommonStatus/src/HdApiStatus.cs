/*
 * WCF session contract for reading and changing the API configuration, info, per-IP call history
 * and key, paired with a callback through which the service can notify the client of API changes.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
    [ServiceContract(CallbackContract = typeof(IHdApiCallback), SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IHdApiContract : IHdSessionContract
    {
        /// <summary>
        /// Non-initiating: WCF rejects this as the first call on a new session channel, so an
        /// initiating operation must open the session first.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool SetApiConfig(HdApiConfig cfg, HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdApiConfig GetApiConfig();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        HdApiInfo GetApiInfo();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<HdApiClientInfo> GetApiCallHistory(string ip);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string GetApiKey(HdUser user);
    }

    public interface IHdApiCallback : IHdSessionCallback
    {
        /// <summary>
        /// One-way, so the service sends it without waiting for the client.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void UpdateApi();
    }
}
