/*
 * Adds a buffer level to the segment request. The KnownType attribute on HdSegmentRequest lets
 * this subclass be serialized where the base type is declared.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class TimeSegmentRequest : HdSegmentRequest
    {
        /// <summary>
        /// level of the stored buffer data
        /// </summary>
        [DataMember]
        public int Level;

        public TimeSegmentRequest(string storeName, string signalId, int level, TimeRangeUtc range)
            : base(storeName, signalId, range)
        {
            // The level is stored exactly as given, with no range check.
            Level = level;
        }

        public TimeSegmentRequest(UncPath storePath, string signalId, int level, TimeRangeUtc range)
            : base(storePath, signalId, range)
        {
            Level = level;
        }
    }

}
