using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// KnownType lets WCF send TimeSegmentRequest and LengthSegmentRequest where HdSegmentRequest
    /// is declared. A new subclass needs its own entry.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TimeSegmentRequest))]
    [KnownType(typeof(LengthSegmentRequest))]
    public class HdSegmentRequest
    {
        /// <summary>
        /// Name of store of which the segment inquiry is done
        /// </summary>
        [DataMember]
        public string StoreName;

        /// <summary>
        /// UNC to store, if set, the ServerHost of the StoreName is ignored
        /// </summary>
        [DataMember]
        public UncPath StorePath;
        /// <summary>
        /// Signal, for which the segment inquiry is done
        /// </summary>
        [DataMember]
        public string SignalId;
        /// <summary>
        /// Time for the inquiry, setting parts of the time to 0 is possible, e.g. setting time seconds to 0
        /// </summary>
        [DataMember]
        public TimeRangeUtc Range;
        /// <summary>
        /// whether to check file attachments; this check is only done to moffsoft files; 
        /// if this check is set to false, signals might be missing, e.g. if there are multiple moffsoft file created in the same month without proper segment files
        /// </summary>
        [DataMember]
        public bool CheckAttachments;

        /// <summary>
        /// Exactly one of StoreName and StorePath is set; the other stays null.
        /// </summary>
        public HdSegmentRequest(string storeName, string signalId, TimeRangeUtc range)
        {
            StorePath = null;
            StoreName = storeName;
            SignalId = signalId;
            Range = range;
            CheckAttachments = true; //default, this should not be done for storetool (performance + M2 uses this as an offline check mechanism)
        }

        public HdSegmentRequest(UncPath storePath, string signalId, TimeRangeUtc range)
        {
            StoreName = null;
            StorePath = storePath;
            SignalId = signalId;
            Range = range;
            CheckAttachments = true; //default, this should not be done for storetool (performance + M2 uses this as an offline check mechanism)
        }

        /// <summary>
        /// The serializer does not run constructors, so a message lacking CheckAttachments would
        /// leave it false. Setting it before the members are read makes a missing value default to
        /// true, while a sent value still overwrites it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            CheckAttachments = true;   //set default value, as the struct/fields were added later
        }
    }
}
