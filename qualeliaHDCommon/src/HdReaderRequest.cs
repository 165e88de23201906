/*
 * Declares the base of all reader requests, which carries only a RequestId, plus the requests for
 * time-series data and for length-based data. The time request stores its mode as an Int32 and
 * reads it back as TimeRequestMode. The length requests share store, location and signal id, and
 * they split a location string of the form number, dot, name into LocationId and LocationName.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    [KnownType(typeof(TimeRequest))]
    [KnownType(typeof(EventRequest))]
    [KnownType(typeof(LengthRequest))]
    [KnownType(typeof(TimePeriodRequest))]
    [KnownType(typeof(TimePeriodQueryRequest))]
    [KnownType(typeof(TimePeriodCancelRequest))]
    [KnownType(typeof(HdStartStreamRequest))]
    [KnownType(typeof(HdStartTimeStreamRequest))]
    [KnownType(typeof(HdStartEventStreamRequest))]
    [KnownType(typeof(HdStopStreamRequest))]
    public abstract class HdReaderRequest
    {
        [DataMember]
        public int RequestId;

        protected HdReaderRequest(Int32 requestId)
        {
            this.RequestId = requestId;
        }
    }

    [DataContract]
    public class TimeRequest : HdReaderRequest
    {
        [DataMember]
        public string StoreName;

        [DataMember]
        public string SignalId;

        [DataMember]
        public TimeRangeUtc Range;

        [DataMember]
        public long Timebase;

        [DataMember]
        public Int32 Level;

        [DataMember]
        public Int32 Mode;

        [DataMember]
        public long MaxBytes;

        [DataMember]
        public bool GetLastValue;

        /// <summary>
        /// Not a DataMember, so it is not serialized and is null on a deserialized request.
        /// </summary>
        public string RequestName;

        public TimeRequest(Int32 requestId, string storeName, string signalId, TimeRequestMode mode, long timebase, int level,
            TimeRangeUtc range, long maxBytes, bool bGetLastValue = false, string requestName = "")
            : base(requestId)
        {
            this.Mode = (Int32)mode;
            this.Range = range;
            this.Level = level;
            this.Timebase = timebase;
            this.SignalId = signalId;
            this.MaxBytes = maxBytes;
            this.StoreName = storeName;
            this.GetLastValue = bGetLastValue;
            this.RequestName = requestName;
        }

        /// <summary>
        /// Runs before members are read, so a payload without MaxBytes ends up unlimited, while one
        /// that carries it overwrites this value.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            this.MaxBytes = long.MaxValue;
        }

        public TimeRequestMode RequestMode
        {
            get
            {
                return (TimeRequestMode)this.Mode;
            }
        }
    }

    [DataContract]
    [KnownType(typeof(LengthRequestX))]
    [KnownType(typeof(LengthRequestY))]
    [KnownType(typeof(LengthRequestXY))]
    public class LengthRequest : HdReaderRequest
    {
        [DataMember]
        public string StoreName;

        [DataMember]
        public string Location;

        [DataMember]
        public string SignalId;

        /// <summary>
        /// Protected, so length requests are created only through subclasses.
        /// </summary>
        protected LengthRequest(Int32 requestId, string storeName, string location, string signalId)
            : base(requestId)
        {
            this.StoreName = storeName;
            this.Location = location;
            this.SignalId = signalId;
        }

        /// <summary>
        /// Parses the digits before the first dot, so "12.Roll" gives 12. A missing dot, a null
        /// Location or a non-numeric prefix throws inside the try and gives -1.
        /// </summary>
        public Int32 LocationId
        {
            get
            {
                int locationId = -1;
                try
                {
                    int p = Location.IndexOf('.');
                    locationId = Int32.Parse(Location.Substring(0, p));
                }
                catch
                {
                    locationId = -1;
                }
                return locationId;
            }
        }

        /// <summary>
        /// Takes the trimmed text after the first dot, so "12. Roll " gives "Roll". With no dot,
        /// IndexOf returns -1 and the whole string is trimmed; a null Location gives null.
        /// </summary>
        public string LocationName
        {
            get
            {
                string location = null;
                try
                {
                    int p = Location.IndexOf('.');
                    location = Location.Substring(p + 1).Trim();
                }
                catch
                {
                    location = null;
                }
                return location;
            }
        }
    }

    /// <summary>
    /// Carries per-key lists of either time ranges or length ranges; the constructor overload
    /// decides which dictionary is set, and the other stays null.
    /// </summary>
    [DataContract]
    public class LengthRequestX : LengthRequest
    {
        [DataMember]
        public Dictionary<int, List<TimeRangeUtc>> RangesTime;

        [DataMember]
        public Dictionary<int, List<LengthRange>> RangesLength;

        public LengthRequestX(Int32 requestId, string storeName, string location, string signalId,
            Dictionary<int, List<TimeRangeUtc>> ranges)
            : base(requestId, storeName, location, signalId)
        {
            this.RangesTime = ranges;
            this.RangesLength = null;
        }

        public LengthRequestX(Int32 requestId, string storeName, string location, string signalId,
            Dictionary<int, List<LengthRange>> ranges)
            : base(requestId, storeName, location, signalId)
        {
            this.RangesTime = null;
            this.RangesLength = ranges;
        }
    }

    [DataContract]
    public class LengthRequestY : LengthRequest
    {
        [DataMember]
        public TimeRangeUtc RangeTime;

        [DataMember]
        public LengthRange RangeLength;

        /// <summary>
        /// Only one of the two ranges is used; the other is set to its Invalid value rather than
        /// left at its default.
        /// </summary>
        public LengthRequestY(Int32 requestId, string storeName, string location, string signalId,
            LengthRange range)
            : base(requestId, storeName, location, signalId)
        {
            RangeLength = range;
            RangeTime = TimeRangeUtc.Invalid;
        }

        public LengthRequestY(Int32 requestId, string storeName, string location, string signalId,
            TimeRangeUtc range)
            : base(requestId, storeName, location, signalId)
        {
            RangeTime = range;
            RangeLength = LengthRange.Invalid;
        }
    }

    [DataContract]
    public class LengthRequestXY : LengthRequest
    {
        /// <summary>
        /// Named positions 0, 1 and 2; the explicit cast also wraps other numbers.
        /// </summary>
        [DataContract]
        public class Alignment : Enumeration
        {
            private Alignment(int index) => this.index = index;

            public static explicit operator Alignment(int index) => new Alignment(index);

            public static Alignment Start = new Alignment(0);
            public static Alignment Center = new Alignment(1);
            public static Alignment Stop = new Alignment(2);
        }

        [DataMember]
        public Alignment Align;
        [DataMember]
        public Int64 TimeStamp;
        [DataMember]
        public Int64 LengthSpan;

        public LengthRequestXY(Int32 requestId, string storeName, string location, string signalId,
            Int64 timeStamp, Int64 lengthSpan, Alignment align)
            : base(requestId, storeName, location, signalId)
        {
            Align = align;
            TimeStamp = timeStamp;
            LengthSpan = lengthSpan;
        }
    }
}
