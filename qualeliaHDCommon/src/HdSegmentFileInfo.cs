using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSegmentFileInfo
    {
        [DataContract]
        public class SignalInfo
        {
            [DataMember]
            public string SignalId;

            [DataMember]
            public LogicalType Type;

            [DataMember]
            public HdSegmentText Text;

            /// <summary>
            /// One entry per signal written to the segment, with its type and texts.
            /// </summary>
            public SignalInfo(string signalId, LogicalType type, HdSegmentText text)
            {
                SignalId = signalId;
                Type = type;
                Text = text;
            }
        }

        /// <summary>
        /// Name of store
        /// </summary>
        [DataMember]
        public string StoreName;
        /// <summary>
        /// file name of the segment. The file name is the value in hex, prefixed with zeroes
        /// </summary>
        [DataMember]
        public long SegmentId;

        /// <summary>
        /// Time range of the segment; in UTC, no timezone bias applied
        /// </summary>
        [DataMember]
        public TimeRangeUtc Range;

        /// <summary>
        /// Contains the signal transactions to the store
        /// </summary>
        [DataMember]
        public List<SignalInfo> Signals;

        /// <summary>
        /// The size of a page, every page can be individually (de-)compressed; values 0 or negative means no paging
        /// </summary>
        [DataMember]
        public int PageSize;

        /// <summary>
        /// Number of pages in file
        /// </summary>
        [DataMember]
        public int BufferCount;

        /// <summary>
        /// Range starts as TimeRangeUtc.Invalid and Signals as an empty list. PageSize starts at 0,
        /// which means no paging. The serializer skips this constructor, so after deserialization
        /// Signals is null if the message omits it.
        /// </summary>
        public HdSegmentFileInfo(string storeName, long segmentId)
        {
            StoreName = storeName;
            SegmentId = segmentId;
            Range = TimeRangeUtc.Invalid;
            Signals = new List<SignalInfo>();
        }
    }
}
