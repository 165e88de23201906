/*
 * Serializable holder for two logs, server events and history requests; a new instance starts with
 * both lists empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
    [DataContract]
    public class OpcLogInfo
    {
        [DataMember]
        public List<OpcServerLogMessage> ServerLog = new List<OpcServerLogMessage>();

        [DataMember]
        public List<OpcRequestLogMessage> RequestLog = new List<OpcRequestLogMessage>();
    }
}
