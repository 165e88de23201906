/*
 * Serializable record of one monitored item: its queue size, signal id and sampling interval. The
 * constructor takes all three, and the properties stay settable afterwards.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
    [DataContract]
    public class OpcMonitoredItem
    {
        public OpcMonitoredItem(uint queueSize, string signalId, double samplingInterval)
        {
            QueueSize = queueSize;
            SignalId = signalId;
            SamplingInterval = samplingInterval;
        }

        [DataMember]
        public uint QueueSize { get; set; }

        [DataMember]
        public string SignalId { get; set; }

        [DataMember]
        public double SamplingInterval { get; set; }
    }
}
