/*
 * Declares the OPC UA enums and root identifiers shared with the status service, and a WCF session
 * contract through which a client reads OPC info, logs from given stamps, storage and property
 * folders and configuration, changes the configuration, and ends subscriptions or sessions. The
 * callback sends one-way notices for storage nodes, the info node, the log and general data.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Common.Status
{
    public enum OpcApplicationType
    {
        Server,
        Client,
        ClientAndServer,
        DiscoveryServer
    }

    /// <summary>
    /// Running is 0, so an uninitialized value of this enum reads as Running, not NotInitialized.
    /// </summary>
    public enum OpcServerState
    {
        Running,
        OpcModuleFailure,
        Starting,
        Stopping,
        Disabled,
        NotInitialized
    }

    public enum OpcNodeType
    {
        Folder,
        TimeStorage,
        Int16,
        Int32,
        Int64,
        Float,
        Double,
        String,
        Boolean,
        DateTime,
        Unknown,
        // the names the status program uses for the same types
        Text = String,
        Digital = Boolean,
    }

    /// <summary>
    /// Const values are copied into calling assemblies at compile time, so changing them requires
    /// rebuilding those assemblies.
    /// </summary>
    public static class OpcConstants
    {
        public const string OpcMainStoragesRootId = "MainStorages";
        public const string OpcMountedStoragesRootId = "MountedStorages";
    }

    /// <summary>
    /// Unlike the other sub-contracts this does not inherit IHdSessionContract, yet its operations
    /// are still non-initiating, so another operation must open the session first.
    /// </summary>
    [ServiceContract(SessionMode = System.ServiceModel.SessionMode.Required, CallbackContract = typeof(IOpcCallback))]
    public interface IOpcContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcGeneralInfo GetOpcGeneralInfo(HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcLogInfo GetOpcLogInfo(HdUser user, long startServerLogStamp, long startRequestLogStamp);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcNode GetOpcMainStoragesFolder(HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcNode GetOpcMountedStoragesFolder(HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcNode GetOpcPropertiesFolder();

        [OperationContract(IsInitiating = false, IsTerminating = false)] 
        OpcNode GetOpcUaPropertiesFolderSchema();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        OpcConfig GetOpcConfig(HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<OpcProperty> GetAvailableOpcPreferences();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        List<ServerInterface> GetServerInterfaces();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        string SetOpcConfig(OpcConfig cfg, HdUser user);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void TerminateOpcSubscription(HdUser user, uint subscriptionId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void TerminateOpcSession(HdUser user, string sessionId);
    }

    public interface IOpcCallback : IHdSessionCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateOpcStoragesNodes();

        [OperationContract(IsOneWay = true)]
        void UpdateOpcInfoNode();

        [OperationContract(IsOneWay = true)]
        void UpdateOpcLog();

        [OperationContract(IsOneWay = true)]
        void UpdateOpcGeneral();
    }
}
