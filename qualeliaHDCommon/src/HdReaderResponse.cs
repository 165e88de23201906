/*
 * Defines the response types a reader returns and the time slices they carry. Each type can
 * estimate its payload size in bytes through ByteSize. HdReaderResponse holds the request id
 * shared by every response. TimeResponse adds an order and a list of TimeReaderSlice, and
 * TimeSignalResponse adds a buffer id on top of that. A TimeReaderSlice holds one level's raw
 * data, scaling, signal ids and indices, and TimeDataInfo packs a version and data type codes into
 * one long.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
    /// <summary>
    /// The known types let a data contract serializer read each listed derived response when the
    /// declared type is this abstract base.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TimeResponse))]
    [KnownType(typeof(TimeSignalResponse))]
    [KnownType(typeof(LengthResponse))]
    [KnownType(typeof(EventResponse))]
    [KnownType(typeof(ParetoResponse))]
    [KnownType(typeof(EventAckResponse))]
    [KnownType(typeof(TimePeriodRequestResponse))]
    [KnownType(typeof(TimePeriodInfoFieldResponse))]
    public abstract class HdReaderResponse
    {
        [DataMember]
        public int RequestId;

        public abstract int ByteSize
        {
            get;
        }

        protected HdReaderResponse(int requestId)
        {
            RequestId = requestId;
        }
    }


    [DataContract]
    public class TimeResponse : HdReaderResponse
    {
        [DataMember]
        public int Order;
        [DataMember]
        public List<TimeReaderSlice> Slices;


        public TimeResponse(int requestId, List<TimeReaderSlice> slices, int order = 0) : base(requestId)
        {
            Order = order;
            Slices = slices;
        }


        public override int ByteSize
        {
            get
            {
                // The size is 4 bytes for Order plus each slice's ByteSize. Slice entries are not
                // null-checked here.
                int bytes = sizeof(Int32); // order = 4
                if (Slices != null)
                    Slices.ForEach( s => bytes += s.ByteSize );

                return bytes;
            }
        }
    }
    


    [DataContract]
    public class TimeSignalResponse : TimeResponse
    {
        [DataMember]
        public string bufId;


        public TimeSignalResponse(int requestId, List<TimeReaderSlice> slices, string bufId, int order = 0) : base(requestId, slices, order)
        {
            this.bufId = bufId;
        }
    }


    /// <summary>
    /// Packs five byte-wide fields into Info: Version in bits 32-39, TypeX in 24-31, TypeAvg in
    /// 16-23, TypeMin in 8-15 and TypeMax in 0-7.
    /// </summary>
    [DataContract]
    public class TimeDataInfo
    {
        [DataMember]
        public long Info;

        public TimeDataInfo(long info)
        {
            Info = info;
        }


        /// <summary>
        /// Uses typeY for the average, minimum and maximum types. For example, with version 1, a
        /// typeX of numeric value 2 and a typeY of value 3, Info becomes 0x0102030303.
        /// </summary>
        public TimeDataInfo(int version, DataTypeX typeX, DataTypeY typeY) :
            this(version, typeX, typeY, typeY, typeY)
        {
        }


        public TimeDataInfo(int version, DataTypeX typeX, DataTypeY typeAvg, DataTypeY typeMin, DataTypeY typeMax)
        {
            Version = version;
            TypeX = typeX;
            TypeAvg = typeAvg;
            TypeMin = typeMin;
            TypeMax = typeMax;
        }

        public int Version
        {
            get
            {
                return (int) ((Info >> 32) & 0xFF);
            }
            set
            {
                // Each setter ORs its masked value into Info, so it combines with bits already
                // set. The field constructor starts from Info 0.
                Info |= ((long) (value & 0xFF)) << 32;
            }
        }

        public DataTypeX TypeX
        {
            get
            {
                return (DataTypeX) ((Info >> 24) & 0xFF);
            }
            set
            {
                Info |= (uint) (((byte)(DataTypeX)value) << 24);
            }
        }

        public DataTypeY TypeAvg
        {
            get
            {
                return (DataTypeY)((Info >> 16) & 0xFF);
            }
            set
            {
                Info |= (uint) (((byte)(DataTypeY)value) << 16);
            }
        }

        public DataTypeY TypeMin
        {
            get
            {
                return (DataTypeY)((Info >> 8) & 0xFF);
            }
            set
            {
                Info |= (uint) (((byte)(DataTypeY)value) << 8);
            }
        }

        public DataTypeY TypeMax
        {
            get
            {
                return (DataTypeY)(Info & 0xFF);
            }
            set
            {
                Info |= (((byte)(DataTypeY)value) );
            }
        }
    }


    [DataContract]
    public class TimeReaderSlice
    {
        [DataMember]
        public string[] SignalIds;
        [DataMember]
        public HdSegmentText[] Texts;
        [DataMember]
        public byte[] Indices;
        [DataMember]
        public double Gain;
        [DataMember]
        public double Offset;

        [DataMember]
        public byte Level;
        [DataMember]
        public int TbRaw;

        [DataMember] 
        public TimeRangeUtc Range;
        
        [DataMember]
        public DataTypeY DataType;
        [DataMember]
        public TimeDataInfo DataInfo;
        [DataMember]
        public byte[] Data;

        [DataMember]
        public bool Attached;

        /// <summary>
        /// This private backing value for Tb is serialized but has no public setter, so only the
        /// constructor or deserialization fills it.
        /// </summary>
        [DataMember]
        private long tbData { get; set; }

        [DataMember]
        public int ProfileId { get; set; }
        
        public TimeReaderSlice(byte level, int tbRaw, long tb, int profileId, TimeRangeUtc range)
        {
            Gain = 1.0;
            Offset = 0.0;
            DataInfo = null;
            DataType = DataTypeY.RunFloat;

            Level = level;
            TbRaw = tbRaw;
            tbData = tb;
            ProfileId = profileId;
            Range = range;
        }


        /// <summary>
        /// Runs before members are read, so a stream without a ProfileId gives the automatic
        /// profile's id instead of 0.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            ProfileId = HdWriterProfile.AutoProfile.Id;
        }


        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            if (DataInfo == null)
            {
                DataInfo = new TimeDataInfo(0, DataTypeX.EquiTime, this.DataType);
            }
            // When no indices were received, a single signal gets the 255 marker and several
            // signals get their positions; for example, three signal ids give {0, 1, 2}. SignalIds
            // must be set for this step.
            if (Indices == null)
            {
                if (SignalIds.Length == 1)
                {
                    Indices = new byte[]{255}; // -1 all signals
                }
                else 
                {
                    Indices = new byte[SignalIds.Length];
                    for (byte i = 0; i < Indices.Length; ++i)
                    {
                        Indices[i] = i;
                    }
                }
            }
        }

        public long Tb
        {
            get
            {
                // A stored tbData smaller than TbRaw is replaced by the tick count that the
                // automatic profile's time levels give for TbRaw at this slice's Level. Otherwise
                // tbData is returned as stored.
                if (tbData < TbRaw)
                {
                    return TimeLevelInfo.FromRaw(this.TbRaw, HdWriterProfile.AutoProfile).Ticks[this.Level]; 
                }
                else
                {
                    return tbData;
                }
            }   
        }

        public bool IsScaled()
        {
            // Invalid scaling counts as unscaled: a zero, NaN or infinite gain, or a NaN or
            // infinite offset, returns false. Otherwise any gain other than 1 or offset other than
            // 0 returns true; for example, gain 2 with offset 0 gives true.
            if (Gain == 0.0 || double.IsNaN(Gain) || double.IsInfinity(Gain) || double.IsNaN(Offset) || double.IsInfinity(Offset))
            {
                return false;
            }
            return Gain != 1.0 || Offset != 0.0;
        }


        public int ByteSize
        {
            get
            {
                // Adds one byte per index, the calculated sizes of the signal ids and texts, and
                // the raw data length when present. Indices must not be null.
                int bytes = 41; // fixed-size members
                bytes += Indices.Length; // Indices have length for each signal
                bytes += ByteSizeCalulator.Calculate(SignalIds);
                bytes += ByteSizeCalulator.Calculate(Texts);

                if (Data != null)
                {
                    bytes += Data.Length;
                }
                return bytes;
            }
        }
    }
}
