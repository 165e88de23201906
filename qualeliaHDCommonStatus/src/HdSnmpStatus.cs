/*
 * Defines the SNMP security option enums and a WCF session contract for SNMP configuration,
 * status, value lookup by OID, clearing clients and creating MIB files, with a one-way callback
 * signalling changed SNMP data.
 */
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
    /// <summary>
    /// None is 0, so it is the default for an unset field of this type; likewise Md5 for
    /// SnmpAuthentication.
    /// </summary>
    public enum SnmpEncryption { None, Des, Aes128 }
    public enum SnmpAuthentication { Md5, Sha }

    [ServiceContract(CallbackContract = typeof(IHdSnmpCallback), SessionMode = System.ServiceModel.SessionMode.Required)]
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
        System.Collections.Generic.KeyValuePair<System.Collections.Generic.List<string>, string> CreateMibFiles();
    }

    public interface IHdSnmpCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateSnmp();
    }
}
