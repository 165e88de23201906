/*
 * Serializable request and description types for stored signal segments. A request names a signal
 * and a time range in a store, given either by name or by UNC path; each constructor sets one and
 * nulls the other. TimeSegmentRequest adds a level and LengthSegmentRequest adds a location
 * string. HdSegmentFileInfo describes one segment file and the signals it contains. The KnownType
 * attributes let a contract declared as HdSegmentRequest carry either subclass.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    [KnownType(typeof(TimeSegmentRequest))]
    [KnownType(typeof(LengthSegmentRequest))]
    public class HdSegmentRequest
    {
        [DataMember]
        public string StoreName;

        [DataMember]
        public UncPath StorePath;

        [DataMember]
        public string SignalId;

        [DataMember]
        public TimeRangeUtc Range;

        [DataMember]
        public bool CheckAttachments;

        public HdSegmentRequest(string storeName, string signalId, TimeRangeUtc range)
        {
            StorePath = null;
            StoreName = storeName;
            SignalId = signalId;
            Range = range;
            CheckAttachments = true;
        }

        public HdSegmentRequest(UncPath storePath, string signalId, TimeRangeUtc range)
        {
            StoreName = null;
            StorePath = storePath;
            SignalId = signalId;
            Range = range;
            CheckAttachments = true;
        }

        /// <summary>
        /// The data-contract serializer runs no constructor, so without this, data lacking the
        /// member would leave CheckAttachments false; a payload that carries the member still
        /// overrides it afterwards.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            CheckAttachments = true; // backwards compatibility
        }
    }

    [DataContract]
    public class TimeSegmentRequest : HdSegmentRequest
    {
        [DataMember]
        public int Level;

        public TimeSegmentRequest(string storeName, string signalId, int level, TimeRangeUtc range)
            : base(storeName, signalId, range)
        {
            Level = level;
        }

        public TimeSegmentRequest(UncPath storePath, string signalId, int level, TimeRangeUtc range)
            : base(storePath, signalId, range)
        {
            Level = level;
        }

    }

    [DataContract]
    public class LengthSegmentRequest : HdSegmentRequest
    {
        [DataMember]
        public string Location;

        public LengthSegmentRequest(string storeName, string location, string signalId, TimeRangeUtc range)
            : base(storeName, signalId, range)
        {
            Location = location;
        }

        public LengthSegmentRequest(UncPath storePath, string location, string signalId, TimeRangeUtc range)
            : base(storePath, signalId, range)
        {
            Location = location;
        }

        /// <summary>
        /// Parses the number before the first dot: "12.Main" gives 12. With no dot, IndexOf yields
        /// -1, which is returned as is; a null Location or a non-numeric prefix, such as "x.Main"
        /// or ".Main" (empty prefix), throws and gives -1.
        /// </summary>
        public int LocationId
        {
            get
            {
                int locId = -1;
                try
                {
                    locId = Location.IndexOf('.');
                    if (locId >= 0)
                    {
                        locId = int.Parse(Location.Substring(0, locId));
                    }
                }
                catch
                {
                    locId = -1;
                }
                return locId;
            }
        }

        /// <summary>
        /// Returns the text after the first dot: "12.Main" gives "Main". With no dot, locId + 1 is
        /// 0, so the whole Location is returned; a null Location gives null.
        /// </summary>
        public string LocationName
        {
            get
            {
                string locName = null;
                try
                {
                    int locId = Location.IndexOf('.');
                    locName = Location.Substring(locId + 1);
                }
                catch
                {
                    locName = null;
                }
                return locName;
            }
        }

    }

    [DataContract]
    public class HdSegmentFileInfo
    {
        [DataMember]
        public string StoreName;

        [DataMember]
        public long SegmentId;

        [DataMember]
        public TimeRangeUtc Range;

        [DataMember]
        public List<SignalInfo> Signals;

        [DataMember]
        public int PageSize;

        [DataMember]
        public int BufferCount;

        /// <summary>
        /// Range starts invalid and Signals empty, while PageSize and BufferCount stay 0 until set.
        /// </summary>
        public HdSegmentFileInfo(string storeName, long segmentId)
        {
            StoreName = storeName;
            SegmentId = segmentId;
            Range = TimeRangeUtc.Invalid;
            Signals = new List<SignalInfo>();
        }

        [DataContract]
        public class SignalInfo
        {
            [DataMember]
            public string SignalId;

            [DataMember]
            public LogicalType Type;

            [DataMember]
            public HdSegmentText Text;

            public SignalInfo(string signalId, LogicalType type, HdSegmentText text)
            {
                SignalId = signalId;
                Type = type;
                Text = text;
            }
        }
    }
}
