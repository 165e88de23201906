/*
 * Defines the length-based reader response, which pairs lists of LengthReaderDataX and
 * LengthReaderDataY entries for one request. Each entry reports a byte size, and the response's
 * ByteSize is their sum. LengthReaderDataY follows the same scaling and index rules as the time
 * slice and starts with gain 1, offset 0 and RunFloat data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
    [DataContract]
    public class LengthResponse : HdReaderResponse
    {
        [DataMember]
        public List<LengthReaderDataX> DataX;
        [DataMember]
        public List<LengthReaderDataY> DataY;


        public LengthResponse(int requestId, List<LengthReaderDataX> xData, List<LengthReaderDataY> yData) : base(requestId)
        {
            DataX = xData;
            DataY = yData;
        }


        public override int ByteSize
        {
            get {
                // Starts at 0, so a response with both lists null reports 0 bytes. Entries inside
                // the lists are not null-checked.
                int bytes = 0;

                if (DataX != null)
                    DataX.ForEach( x => bytes += x.ByteSize );
                if (DataY != null)
                    DataY.ForEach( y => bytes += y.ByteSize );

                return bytes;
            }
        }
    }
    

    [DataContract]
    public class LengthReaderDataX
    {
        [DataMember]
        public bool Gap;

        [DataMember]
        public int Lb;
        [DataMember]
        public TimeRangeUtc RangeTime;
        [DataMember]
        public LengthRange RangeLength;
        [DataMember]
        public LengthRange RangeProduct;
        [DataMember]
        public byte[] Offsets;

        public LengthReaderDataX(bool gap, int lb, LengthRange rangeLength, LengthRange rangeProduct, TimeRangeUtc rangeTime, byte[] offsets)
        {
            Lb = lb;
            Gap = gap;
            Offsets = offsets;
            RangeTime = rangeTime;
            RangeLength = rangeLength;
            RangeProduct = rangeProduct;
        }


        public int ByteSize
        {
            get {
                // There are 53 fixed bytes (1 for Gap, 4 for Lb, 48 for the three range members),
                // plus one byte per offset when Offsets is set.
                int bytes = 1 + 4 +
                            8 + 8 +
                            8 + 8 +
                            8 + 8;
                if (Offsets != null)
                    bytes += Offsets.Length;

                return bytes;
            }
        }
    }

    
    [DataContract]
    public class LengthReaderDataY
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
        public DataTypeY DataType;

        [DataMember]
        public int Lb;
        [DataMember]
        public TimeRangeUtc RangeTime;
        [DataMember]
        public LengthRange RangeLength;

        [DataMember]
        public byte[] Data;


        /// <summary>
        /// Leaves SignalIds, Texts, Indices and Data null; they are filled by assignment or by
        /// deserialization.
        /// </summary>
        public LengthReaderDataY(int lb, LengthRange rangeLength, TimeRangeUtc rangeTime)
        {
            Gain = 1.0;
            Offset = 0.0;
            DataType = DataTypeY.RunFloat;

            Lb = lb;
            RangeTime = rangeTime;
            RangeLength = rangeLength;
        }


        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // With no received indices, a single signal id yields the 255 marker and several ids
            // yield their positions; for example, two ids give {0, 1}. SignalIds must not be null
            // here.
            if (Indices == null)
            {
                if (SignalIds.Length == 1)
                {
                    Indices = new byte[] { 255 }; // -1 all signals
                }
                else
                {
                    Indices = new byte[SignalIds.Length];
                    for (int i = 0; i < Indices.Length; ++i)
                    {
                        Indices[i] = (byte)i;
                    }
                }
            }
        }


        public bool IsScaled()
        {
            // This is the same rule as the time slice: a zero or non-finite gain, or a non-finite
            // offset, means unscaled. For example, gain 1 with offset 0.5 gives true.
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
                // The fixed part sums to 56 bytes. Signal id and text sizes come from
                // ByteSizeCalulator, and Data adds its length, while Indices are not counted
                // separately.
                int bytes = 
                    sizeof(int) + 
                    4 + 8 + 8 + 8 + 
                    18 +
                    1 +
                    5;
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
