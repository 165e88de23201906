/*
 * Defines the serializable request messages for events and streaming. These cover live and
 * historic event queries, alarm and Pareto views, adding and removing event subsets, cancellation,
 * acknowledgements, notes, and starting, updating or stopping data streams. Every type is a
 * DataContract. The KnownType lists on the abstract bases let the serializer recreate the concrete
 * subclass when a request travels typed as its base. Streaming modes are stored as Int32 fields
 * and cast back to their enum in read-only properties, so the serialized form carries plain
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    [KnownType(typeof(EventLiveRequest))]
    [KnownType(typeof(EventQueryRequest))]
    [KnownType(typeof(AlarmLiveRequest))]
    [KnownType(typeof(ParetoRequest))]
    [KnownType(typeof(EventCancelRequest))]
    [KnownType(typeof(EventAddSubsetRequest))]
    [KnownType(typeof(EventRemoveSubsetRequest))]
    [KnownType(typeof(EventAckRequest))]
    [KnownType(typeof(EventNoteRequest))]
    public abstract class EventRequest : HdReaderRequest
    {
        /// <summary>
        /// Only subclasses can be created; the id is kept in RequestId on the base.
        /// </summary>
        protected EventRequest(Int32 requestId)
            : base(requestId)
        {}
    }

    [DataContract]
    public class EventLiveRequest : EventRequest
    {
        [DataMember]
        public Int32 SubsetId;

        [DataMember]
        public Int32 MaxResults;

        [DataMember]
        public TimeRangeUtc Range;

        public EventLiveRequest(Int32 requestId, Int32 subsetId, TimeRangeUtc range, int maxResults)
            : base(requestId)
        {
            Range = range;
            SubsetId = subsetId;
            this.MaxResults = maxResults;
        }
    }

    [DataContract]
    public class EventQueryRequest : EventRequest
    {
        [DataMember]
        public Int32 MaxResults;

        [DataMember]
        public bool SortAscending;

        [DataMember]
        public bool MaxResultsPerEvent;

        [DataMember]
        public MultiEventQuery Query;

        /// <summary>
        /// This limits the resulting user info fields. It might be empty (and then info fields wont get limited).
        /// </summary>
        [DataMember]
        public IEnumerable<string> InfoFieldFilter;

        /// <summary>
        /// If true and InfoFieldFilter is not empty then only the filtered info fields will be included in the results.
        /// Otherwise all info fields will be included.
        /// </summary>
        [DataMember]
        public bool OnlyInfoFields;

        public EventQueryRequest(Int32 requestId, MultiEventQuery query, int maxResults, bool maxResultsPerEvent, bool sortAscending,
            IEnumerable<string> infoFieldFilter = null, bool onlyInfoFields = false)
            : base(requestId)
        {
            this.Query = query;
            this.MaxResults = maxResults;
            MaxResultsPerEvent = maxResultsPerEvent;
            this.SortAscending = sortAscending;
            // A null filter becomes an empty array, so InfoFieldFilter is never null after
            // construction, and the shorter call means no info field limit.
            InfoFieldFilter = infoFieldFilter ?? Array.Empty<string>();
            this.OnlyInfoFields = onlyInfoFields;
        }
    }

    [DataContract]
    public class AlarmLiveRequest : EventRequest
    {
        [DataMember]
        public Int32 SubsetId;

        [DataMember]
        public TimeRangeUtc Range;

        [DataMember]
        public bool InclOutgoing;

        public AlarmLiveRequest(Int32 requestId, Int32 subsetId, TimeRangeUtc range, bool outgoing)
            : base(requestId)
        {
            Range = range;
            SubsetId = subsetId;
            InclOutgoing = outgoing;
        }
    }

    /// <summary>
    /// Pareto request for one subset and time range; AlarmsOnly and InfoField are stored as given,
    /// without checks.
    /// </summary>
    [DataContract]
    public class ParetoRequest : EventRequest
    {
        [DataMember]
        public Int32 SubsetId;

        [DataMember]
        public TimeRangeUtc Range;

        [DataMember]
        public bool AlarmsOnly;

        [DataMember]
        public String InfoField;

        public ParetoRequest(Int32 requestId, Int32 subsetId, TimeRangeUtc range, bool alarmsOnly, String infoField)
            : base(requestId)
        {
            Range = range;
            SubsetId = subsetId;
            AlarmsOnly = alarmsOnly;
            InfoField = infoField;
        }
    }

    /// <summary>
    /// Carries a whole EventStoreSubset definition, whereas the remove request names the subset
    /// only by SubsetId.
    /// </summary>
    [DataContract]
    public class EventAddSubsetRequest : EventRequest
    {
        [DataMember]
        public EventStoreSubset Subset;

        public EventAddSubsetRequest(Int32 requestId, EventStoreSubset subset)
            : base(requestId)
        {
            this.Subset = subset;
        }
    }

    [DataContract]
    public class EventRemoveSubsetRequest : EventRequest
    {
        [DataMember]
        public Int32 SubsetId;

        public EventRemoveSubsetRequest(Int32 requestId, Int32 subsetId)
            : base(requestId)
        {
            this.SubsetId = subsetId;
        }
    }

    [DataContract]
    [KnownType(typeof(HdStartStreamRequest))]
    [KnownType(typeof(HdStartTimeStreamRequest))]
    [KnownType(typeof(HdStartEventStreamRequest))]
    [KnownType(typeof(HdStopStreamRequest))]
    public abstract class StreamingRequest : HdReaderRequest
    {
        protected StreamingRequest(Int32 requestId)
            : base(requestId)
        {
        }
    }

    [DataContract]
    public class HdStartStreamRequest : StreamingRequest
    {
        [DataMember]
        public String StoreName;

        /// <summary>
        /// Private and exposed through read-only properties, so the signal list and offline flag
        /// stay fixed once built; SignalIds hands out the stored array typed as IEnumerable.
        /// </summary>
        [DataMember]
        private string[] signalIds;

        [DataMember]
        private bool includeOffline;

        public HdStartStreamRequest(Int32 requestId, String storeName, String[] signalIds, bool includeOffline)
            : base(requestId)
        {
            this.StoreName = storeName;
            this.signalIds = signalIds;
            this.includeOffline = includeOffline;
        }
        public IEnumerable<string> SignalIds
        {
            get
            {
                return signalIds;
            }
        }

        public bool IncludeOffline
        {
            get
            {
                return includeOffline;
            }
        }
    }

    /// <summary>
    /// This requests event streaming from the realtime part. Optionally, a historic query can be requested.
    /// When requesting a historical portion, the following apparently odd behavior is qnot possible.
    /// 1. Querying past historic events (see HistoricStartTime)
    /// 2. Seamlessly (workthrough) transition to the realtime part ("start streaming" to the now plus
    /// updates streamed live afterwards)
    /// 3. If done the other way around, i.e. one first queries the realtime part before doing a
    /// historic query, it will eventually lead to duplicated events (i.e. if events with the same
    /// ID accidentally fall into the region in transit between realtime and historic query.
    /// </summary>
    [DataContract]
    public class HdStartEventStreamRequest : HdStartStreamRequest
    {
        /// <summary>
        /// Numeric value of EventStreamingMode, cast back in Mode, so the serialized form is an
        /// integer.
        /// </summary>
        [DataMember]
        private Int32 mode;

        /// <summary>
        /// Gets or sets the list of (info) Filters. The filters are applied in an OR fashion.
        /// </summary>
        [DataMember]
        public List<InfoFieldFilter> Filters;

        /// <summary>
        /// Gets or sets whether this request additionally should query historic events.
        /// </summary>
        [DataMember]
        public bool DoHistoricQuery;

        /// <summary>
        /// Gets or sets the UTC-Ticks to start the historic query.
        /// </summary>
        [DataMember]
        public Int64 HistoricStartTicks;

        /// <summary>
        /// Gets or sets at most how many historic events to query (per store).
        /// </summary>
        [DataMember]
        public Int32 Limit;

        /// <summary>
        /// The filters list is stored as passed, possibly null, and HistoricalStartTicks fills
        /// HistoricStartTicks.
        /// </summary>
        public HdStartEventStreamRequest(Int32 requestId, String storeName, String[] signalIds, bool includeOffline,
            EventStreamingMode mode,
            List<InfoFieldFilter> filters, bool enableHistoricQuery, long HistoricalStartTicks, int limit)
            : base(requestId, storeName, signalIds, includeOffline)
        {
            this.mode = (Int32)mode;
            this.DoHistoricQuery = enableHistoricQuery;
            this.HistoricStartTicks = HistoricalStartTicks;
            this.Limit = limit;
            this.Filters = filters;
        }

        public EventStreamingMode Mode
        {
            get
            {
                return (EventStreamingMode)mode;
            }
        }
    }

    /// <summary>
    /// Time-series stream request; it always passes includeOffline = false to the base, so the
    /// offline flag cannot be set here.
    /// </summary>
    [DataContract]
    public class HdStartTimeStreamRequest : HdStartStreamRequest
    {
        [DataMember]
        public Byte Level;
        [DataMember]
        public Int64 PrefTb;

        /// <summary>
        /// Numeric form of StreamingAggMode, read back through Mode.
        /// </summary>
        [DataMember]
        private Int32 mode;

        public HdStartTimeStreamRequest(Int32 requestId, String storeName, String[] signalIds,
            StreamingAggMode mode, Byte level, Int64 prefTb)
            : base(requestId, storeName, signalIds, false)
        {
            Level = level;
            PrefTb = prefTb;
            this.mode = (Int32)mode;
        }

        public StreamingAggMode Mode
        {
            get
            {
                return (StreamingAggMode)mode;
            }
        }
    }

    /// <summary>
    /// Changes an existing stream identified by StreamingId, adding and removing signal ids in one
    /// request.
    /// </summary>
    [DataContract]
    public class HdUpdateStreamRequest : StreamingRequest
    {
        [DataMember]
        public Int32 StreamingId;

        [DataMember]
        public string[] AddIds;

        [DataMember]
        public string[] RemoveIds;

        [DataMember]
        public bool IncludeOffline;

        public HdUpdateStreamRequest(Int32 requestId, Int32 streamingId, string[] addIds, string[] removeIds, bool includeOffline)
            : base(requestId)
        {
            this.StreamingId = streamingId;
            this.AddIds = addIds;
            this.RemoveIds = removeIds;
            IncludeOffline = includeOffline;
        }
    }

    [DataContract]
    public class HdStopStreamRequest : StreamingRequest
    {
        [DataMember]
        public Int32 CancelId;

        public HdStopStreamRequest(Int32 requestId, Int32 cancelId)
            : base(requestId)
        {
            this.CancelId = cancelId;
        }
    }

    [DataContract]
    public class EventCancelRequest : EventRequest
    {
        [DataMember]
        public Int32 CancelId;

        public EventCancelRequest(Int32 requestId, Int32 cancelId)
            : base(requestId)
        {
            this.CancelId = cancelId;
        }
    }

    /// <summary>
    /// Identifies one event to acknowledge by its id and its time stamp in UTC ticks, as taken from
    /// EventReaderData.UtcTicks in Add.
    /// </summary>
    [DataContract]
    public struct EventAckItem
    {
        [DataMember]
        public Int64 Stamp;
        [DataMember]
        public String EventId;

        public EventAckItem(String eventId, Int64 stamp)
        {
            this.Stamp = stamp;
            this.EventId = eventId;
        }
    }

    [DataContract]
    public class EventAckRequest : EventRequest
    {
        /// <summary>
        /// The Name settings fix the serialized member names, so these field names can change
        /// freely, but changing the Name strings alters the wire format.
        /// </summary>
        [DataMember(Name = "HdUserName")]
        public String UserHd;

        [DataMember(Name = "OsUserName")]
        public String UserOs;

        [DataMember(Name = "ClientUserName")]
        public String UserClient;

        [DataMember]
        public Int64 AckStamp;

        [DataMember]
        public String RawComment;

        /// <summary>
        /// Groups the acknowledged events by store name, one list per store, and is serialized as a
        /// whole.
        /// </summary>
        [DataMember]
        private Dictionary<String, List<EventAckItem>> dict;

        /// <summary>
        /// Uses -1 as the request id and stamps the acknowledgement with the current UTC time when
        /// the object is constructed.
        /// </summary>
        public EventAckRequest()
            : base(-1)
        {
            this.AckStamp = DateTime.UtcNow.Ticks;
            dict = new Dictionary<string, List<EventAckItem>>();
        }

        public IEnumerable<String> StoreNames
        {
            get
            {
                return dict.Keys;
            }
        }

        /// <summary>
        /// Sums the list sizes; for example, two events from store A and one from store B give 3.
        /// </summary>
        public Int32 ItemCount
        {
            get
            {
                int cnt = 0;
                foreach (var list in dict.Values)
                    cnt += list.Count;
                return cnt;
            }
        }

        /// <summary>
        /// Appends to the store's list, creating it on the first event for that store; duplicates
        /// are kept, and a null Store makes the dictionary lookup throw.
        /// </summary>
        public void Add(EventReaderData data)
        {
            List<EventAckItem> l;
            dict.TryGetValue(data.Store, out l);
            if (l == null)
            {
                l = new List<EventAckItem>();
                dict.Add(data.Store, l);
            }
            l.Add(new EventAckItem(data.Id, data.UtcTicks));
        }

        /// <summary>
        /// Returns the stored list for that store, or null when nothing was added for it.
        /// </summary>
        public List<EventAckItem> GetItems(string storeName)
        {
            List<EventAckItem> l;
            dict.TryGetValue(storeName, out l);
            return l;
        }
    }

    [DataContract]
    public class EventNoteRequest : EventRequest
    {
        [DataMember]
        public String StoreName;

        [DataMember]
        public String EventId;

        [DataMember]
        private Int64 stampUtc;

        [DataMember]
        public String Comment;

        [DataMember]
        public String File;
        [DataMember]
        public String FileName;

        [DataMember]
        public String UserHd;

        [DataMember]
        public String UserOs;

        [DataMember]
        public String UserClient;

        /// <summary>
        /// The request id is -1 and the stamp defaults to the creation time.
        /// </summary>
        public EventNoteRequest()
            : base(-1)
        {
            this.stampUtc = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// Stored as UTC ticks. The setter converts through ToUniversalTime, so a Local or
        /// Unspecified value is shifted from local time, while a Utc value keeps its ticks.
        /// </summary>
        public DateTime Stamp
        {
            get
            {
                return new DateTime(this.stampUtc, DateTimeKind.Utc);
            }

            set
            {
                this.stampUtc = value.ToUniversalTime().Ticks;
            }
        }
    }
}
