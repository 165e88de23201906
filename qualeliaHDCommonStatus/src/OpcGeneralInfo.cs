/*
 * Serializable snapshot of an OPC server's general state: status text, server state, version, and
 * its sessions, subscriptions and endpoints. An object made with new starts in the Starting state,
 * with an empty version and empty lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
    [DataContract]
    public class OpcGeneralInfo
    {
        [DataMember]
        public string Message;

        [DataMember]
        public OpcServerState Status = OpcServerState.Starting;

        [DataMember]
        public string Version = "";

        [DataMember]
        public List<OpcSession> Sessions = new List<OpcSession>();

        [DataMember]
        public List<OpcSubscription> Subscriptions = new List<OpcSubscription>();

        [DataMember]
        public List<OpcEndpoint> EndPoints = new List<OpcEndpoint>();

        [DataMember]
        public bool AccessRightsLimited = false;
    }
}
