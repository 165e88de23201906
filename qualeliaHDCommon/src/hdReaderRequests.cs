using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Base for all event-server requests. Every concrete event request must be listed here as
	/// KnownType so it can be sent where EventRequest is declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(EventLiveRequest))]
    [KnownType(typeof(EventQueryRequest))]
	[KnownType(typeof(EventCancelRequest))]
    [KnownType(typeof(EventAddSubsetRequest))]
    [KnownType(typeof(EventRemoveSubsetRequest))]
    [KnownType(typeof(EventAckRequest))]
    [KnownType(typeof(EventNoteRequest))]
	/*	Used to retrieve events from the event servers(dat files and live events)
		The notes filter is ignored by these requests.
		Descriptions
		identifier to direct the reply to the correct request so it can be
		passed it to waiting code 
		uint requestId
	*/
	public abstract class EventRequest : HdReaderRequest
	{
		protected EventRequest(int requestId) : base(requestId) {}
	}

	[DataContract]
	/*	hierarchy of requests
		required:
		signalinfo: which is done using StoreName and SignalId
		timestamp: range of timestamps
		identifier to direct the reply to the correct request so it can be
			passed it to waiting code 
		uint requestId
		optional:
		maximum data length
	*/
	public class TimeRequest : HdReaderRequest
	{
		[DataMember] public string StoreName;
		[DataMember] public string SignalId;
		[DataMember] public TimeRangeUtc Range;
		[DataMember] public Int64 Timebase;
        [DataMember] public Int32 Level;
		[DataMember] public Int32 Mode;
		[DataMember] public Int64 MaxBytes;
        [DataMember] public Boolean GetLastValue;

		public TimeRequest(int requestId, string storeName, string signalId, int mode,
			Int64 timebase, int level, TimeRangeUtc range, Int64 maxBytes, bool bGetLastValue) : base(requestId)
		{
			this.Mode = mode;
			this.Range = range;
            this.Level = level;
			this.Timebase = timebase;
			this.SignalId = signalId;
			this.MaxBytes = maxBytes;
			this.StoreName = storeName;
            this.GetLastValue = bGetLastValue;
		}
        public TimeRequest(int requestId, string storeName, string signalId, int mode,
            Int64 timebase, int level, TimeRangeUtc range, Int64 maxBytes) : this(requestId, storeName, signalId, mode, timebase, level, range, maxBytes, false)
        {

        }

		/// <summary>
		/// DataContract deserialization does not run the constructor. This sets MaxBytes to no
		/// limit before the members are read, so a message without MaxBytes is not capped at 0
		/// bytes. A MaxBytes that is sent still overwrites it.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			MaxBytes = Int64.MaxValue;
		}
	}

	/// <summary>
	/// Base of every reader request. Each subtype must be a KnownType so it can pass where
	/// HdReaderRequest is declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(TimeRequest))]
	[KnownType(typeof(EventRequest))]
	[KnownType(typeof(LengthRequest))]
	/*	hierarchy of requests
		abstract class for requests, needs at least
		signalinfo: which is done using StoreName and SignalId
		identifier to direct the reply to the correct request so it can be
		passed it to waiting code 
		uint requestId
	*/
	public abstract class HdReaderRequest
	{
		[DataMember] public int RequestId; // unique for every request, value echoed by Response
		protected HdReaderRequest(int requestId)
		{
			RequestId = requestId;
		}
	}

	[DataContract]
    [KnownType(typeof(LengthRequestX))]
    [KnownType(typeof(LengthRequestY))]
    [KnownType(typeof(LengthRequestXY))]
	public class LengthRequest : HdReaderRequest
	{
		[DataMember] public string StoreName;
		[DataMember] public string Location;	// situated under/within this location
		[DataMember] public string SignalId;
		
		protected LengthRequest(int requestId, string storeName, string location, string signalId)
			: base(requestId)
		{
			StoreName = storeName;
			Location = location;
			SignalId = signalId;
		}

		/// <summary>
		/// Location is expected in the form "ID. NAME". Gives -1 when Location is null, has no dot,
		/// or has a part before the dot that is not an integer.
		/// </summary>
		public int LocationId
		{
			get
			{
                int retVal = -1;
				try
				{
					int idx = Location.IndexOf('.');
                    retVal = int.Parse(Location.Substring(0, idx));
				}
                catch { /* swallow */ retVal = -1; }
				return retVal;
			}
		}

		/// <summary>
		/// Gives null when Location is null. With no dot, the whole trimmed Location is returned.
		/// </summary>
		public string LocationName
		{
			get
			{
				string locName = null;
				try
				{
					int idx = Location.IndexOf('.');
                    locName = Location.Substring(idx + 1).Trim();
				}
                catch { /* swallow */ locName = null; }
				return locName;
			}
		}
	}

	[DataContract]
	public class LengthRequestX : LengthRequest
	{
        [DataMember]
        /* the fields RangesTime and RangesLength are mutually exclusive.
         * 
         * RangesTime:
         * The request will get records whose time range [begin, end] interescts the ranges given,
		 * and which do not have more than MaxResults elements.
		 */
		public Dictionary<int, List<TimeRangeUtc>> RangesTime;

        [DataMember]
        /* the fields RangesTime and RangesLength are mutually exclusive.
         * 
         * RangesLength:
		 * The request will get records whose length will fall completely within one 
         * of the ranges given, and which do not have more than MaxResults elements.
		 */
		public Dictionary<int, List<LengthRange>> RangesLength;
        
		/// <summary>
		/// The two constructors set exactly one of RangesTime and RangesLength and leave the other
		/// null, which keeps the two mutually exclusive. The dictionary is stored as given, not
		/// copied.
		/// </summary>
		public LengthRequestX(int requestId, string storeName, string location, string signalId,
            Dictionary<int, List<TimeRangeUtc>> ranges)
			: base(requestId, storeName, location, signalId)
		{
			RangesTime = ranges;
            RangesLength = null;
		}

        public LengthRequestX(int requestId, string storeName, string location, string signalId,
            Dictionary<int, List<LengthRange>> ranges)
            : base(requestId, storeName, location, signalId)
        {
            RangesTime = null;
            RangesLength = ranges;
        }
	}

	[DataContract]
	public class LengthRequestY : LengthRequest
	{
        [DataMember]
        /* the fields RangeTime and RangeLength are mutually exclusive.
         * 
         * RangeTime:
         * The request will get records whose time range [begin, end] interescts the range given,
         * and which do not have more than MaxResults elements.
         */
		public TimeRangeUtc RangeTime;

        [DataMember]
        /* the fields RangeTime and RangeLength are mutually exclusive.
         * 
         * RangeLength:
         * The request will get records whose length falls completely within the range given,
         * and which do not have more than MaxResults elements.
         */
		public LengthRange RangeLength;

        /// <summary>
        /// The unused range is set to Invalid, not left at its default, so the receiver can tell
        /// which kind of range applies.
        /// </summary>
        public LengthRequestY(int requestId, string storeName, string location, string signalId, LengthRange range)
			: base(requestId, storeName, location, signalId)
		{
			RangeLength = range;
            RangeTime = TimeRangeUtc.Invalid;
		}

		public LengthRequestY(int requestId, string storeName, string location, string signalId, TimeRangeUtc range)
			: base(requestId, storeName, location, signalId)
		{
			RangeTime = range;
            RangeLength = LengthRange.Invalid;
		}

	}

	/* this request retrieves a record, but only if the given timestamp falls within this record. */
	[DataContract]
	public class LengthRequestXY : LengthRequest
	{
        /* can only request records with Alignment Start, Center or Stop
         * 
         * Start:
         * will retrieve a record with Timestamp = the given timestamp
         * 
         * Center:
         * will retrieve a record with Timestamp = the given timestamp - given LengthSpan/2
         * 
         * Stop:
         * will retrieve a record with Timestamp = the given timestamp - given LengthSpan
         */
		[DataMember]
		public LengthRequestXY.Alignment Align;

        /// <summary>
        /// Only the three static Alignment values are described above; an int cast to Alignment can
        /// carry any other value.
        /// </summary>
        public LengthRequestXY(int requestId, string storeName, string location, string signalId, Int64 timeStamp, Int64 lengthSpan, Alignment align)
			: base(requestId, storeName, location, signalId)
		{
			Align = align;
			TimeStamp = timeStamp;
			LengthSpan = lengthSpan;
		}

		[DataContract]
		public class Alignment : Enumeration
		{
			private Alignment(int index) { this.index = index; }
			public static explicit operator LengthRequestXY.Alignment(int index) { return new LengthRequestXY.Alignment(index); }

			public static LengthRequestXY.Alignment Start  = new LengthRequestXY.Alignment(0);
			public static LengthRequestXY.Alignment Center = new LengthRequestXY.Alignment(1);
			public static LengthRequestXY.Alignment Stop   = new LengthRequestXY.Alignment(2);
		}

		[DataMember]
		public Int64 TimeStamp;
		[DataMember]
		public Int64 LengthSpan;
	}

	[DataContract]
	public class EventLiveRequest : EventRequest
	{
        /* This is the normal request for events, which is used by the client.
         * It return events from the live buffer in the given range, but limits the
         * number of returned events.
         * Only the newest/latest events are returned, this can mean the keys of the
         * returned events can be smaller than the requested range, with all events
         * in that range having been returned.
         */
        public EventLiveRequest(int requestId, int subsetId, TimeRangeUtc range, int maxResults)
			: base(requestId)
		{
			this.Range = range;
			this.SubsetId = subsetId;
			this.MaxResults = maxResults;
		}
		[DataMember] public int SubsetId;
		[DataMember] public int MaxResults;
		[DataMember] public TimeRangeUtc Range;
	}

	[DataContract]
	public class EventQueryRequest : EventRequest
	{
		/* This is the historic request for events, which is used by EventsDLL
		 * It returns events from the file buffer, that fit the given query,
         * but limits the number of returned events.
         * Can return all possible events, because query parameters can be
         * left empty. */
        public EventQueryRequest(int requestId, MultiEventQuery query, int maxResults, bool maxResultsPerEvent, bool sortAscending)
            : base(requestId)
        {
            Query = query;
            MaxResults = maxResults;
            MaxResultsPerEvent = maxResultsPerEvent;
            SortAscending = sortAscending;
        }
        [DataMember]
        public int MaxResults;
        [DataMember]
        public bool SortAscending;
        [DataMember]
        public bool MaxResultsPerEvent;
        [DataMember]
        public MultiEventQuery Query;
	}

	[DataContract]
	public class EventStoreSubset : IEquatable<EventStoreSubset>
	{
		/// <summary>
		/// Copies the ids, so later changes to the caller's collection have no effect. A null stays
		/// null, which is different from an empty list.
		/// </summary>
		public EventStoreSubset(string storeName, IEnumerable<string> eventIds)
		{
			StoreName = storeName;
			EventIds = eventIds == null ? null : new List<string>(eventIds);
		}

		[DataMember]
		public string StoreName;
		[DataMember]
		public List<string> EventIds;

		/// <summary>
		/// Compares ids as a set, ignoring order, after checking that the counts match. With
		/// duplicates, lists like [a,a,b] and [a,b,b] count as equal. GetHashCode is not
		/// overridden, so hashed collections do not use this equality.
		/// </summary>
		public bool Equals(EventStoreSubset other)
		{
			if (other == null || StoreName != other.StoreName)
				return false;
			if (EventIds == null && other.EventIds == null)
				return true;
			if (EventIds == null || other.EventIds == null)
				return false;
			if (EventIds.Count != other.EventIds.Count)
				return false;

			var set = new HashSet<string>(EventIds);
			foreach (var item in other.EventIds)
			{
				if (!set.Contains(item))
					return false;
			}
			return true;
		}
	}

	[DataContract]
	public class EventAddSubsetRequest : EventRequest
	{
		/* client -> server
		   Requests new, unique subset id. The client must then resubmit
		   the live request + identify the subset + announce expected ids. */
		public EventAddSubsetRequest(int requestId, EventStoreSubset subset)
			: base(requestId)
		{
			this.Subset = subset;
		}
		[DataMember]
		public EventStoreSubset Subset;
	}

	[DataContract]
	public class EventRemoveSubsetRequest : EventRequest
	{
		/* client -> server
		   release ids previous responses were valid for */
		public EventRemoveSubsetRequest(int requestId, int subsetId)
			: base(requestId)
		{
			this.SubsetId = subsetId;
		}
		[DataMember]
		public int SubsetId;
	}

	[DataContract]
	public class EventCancelRequest : EventRequest
	{
		/// <summary>
		/// CancelId is the RequestId of the earlier request to cancel. This request has its own
		/// RequestId.
		/// </summary>
		public EventCancelRequest(int requestId, int cancelId)
			: base(requestId)
		{
			this.CancelId = cancelId;
		}
		[DataMember]
		public int CancelId;
	}
}
