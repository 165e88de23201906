/*
 * Defines the payloads handed to the writer for time-based, length-based, event and alarm data,
 * each deriving from HdWriterData. Every class is marked for both DataContract and protobuf-net
 * serialization. Protobuf identifies members by their ProtoMember numbers, so those numbers must
 * stay fixed for stored or sent data to remain readable. Each payload's ByteSize adds its parts'
 * own sizes to fixed per-item figures, skipping null lists and, where the code checks, null
 * entries.
 */
using ProtoBuf;
using qualelia.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
    /// <summary>
    /// A time-based payload made of raw blobs, per-signal slices and a GapExpected flag.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TimeWriterData : HdWriterData
    {
        [DataMember, ProtoMember(1)]
        public List<HdWriterBlob> Blobs;
        [DataMember, ProtoMember(2)]
        public List<TimeWriterSlice> Slices;
        [DataMember, ProtoMember(3)]
        public bool GapExpected;

        public TimeWriterData()
        {
            Blobs = new List<HdWriterBlob>();
            Slices = new List<TimeWriterSlice>();
            this.GapExpected = false;
        }

        /// <summary>
        /// Uses the given lists as they are, which may be null, and leaves GapExpected at its
        /// default of false.
        /// </summary>
        public TimeWriterData(List<TimeWriterSlice> slices, List<HdWriterBlob> blobs)
        {
            Blobs = blobs;
            Slices = slices;
        }

        /// <summary>
        /// The sum of the blob and slice sizes, where a null list or a null entry adds nothing.
        /// </summary>
        public override int ByteSize
        {
            get
            {
                int result = 0;

                if (Blobs != null)
                {
                    foreach (HdWriterBlob blob in Blobs)
                    {
                        result += blob != null ? blob.ByteSize : 0;
                    }
                }

                if (Slices != null)
                {
                    foreach (TimeWriterSlice slice in Slices)
                    {
                        result += slice != null ? slice.ByteSize : 0;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Builds a multi-line summary. For each blob it prints a time of day and a count read from
        /// the raw bytes; for each slice it prints a time of day and the DataY length. For
        /// ProtoBuf-format data every read starts 8 bytes further in. BitConverter throws when an
        /// array is too short; for example, a ProtoBuf blob's DataX needs at least 8 + 4 + 8 = 20
        /// bytes.
        /// </summary>
        public override string DumpDebugInfo()
        {
            string text = "";
            if (Blobs != null && Blobs.Count > 0)
            {
                text += $"Blobs: {Blobs.Count}\r\n";
                foreach (HdWriterBlob blob in Blobs)
                {
                    int offset = blob.DataFormat == HdWriterFormat.ProtoBuf ? 8 : 0;
                    // The Int64 at offset + 4 is used as DateTime ticks, and only hours down to
                    // milliseconds are printed, so the date does not appear.
                    long xValue = BitConverter.ToInt64(blob.DataX, offset + 4);
                    int yNumData = BitConverter.ToInt32(blob.DataY, offset);
                    text += $"Data: {new DateTime(xValue).ToString("HH:mm:ss.fff")} with {yNumData} data bytes\r\n";
                }
            }

            if (Slices != null && Slices.Count > 0)
            {
                text += $"Slices: {Slices.Count}\r\n";
                foreach (TimeWriterSlice slice in Slices)
                {
                    int offset = slice.DataFormat == HdWriterFormat.ProtoBuf ? 8 : 0;
                    long time = BitConverter.ToInt64(slice.DataX, offset + 4);
                    // Unlike blobs, slices report the actual length of the DataY array.
                    int yDataBytes = slice.DataY.Length;
                    text += $"Data: {new DateTime(time).ToString("HH:mm:ss.fff")} with {yDataBytes} data bytes for signal {slice.IndexConfig}\r\n";
                }
            }

            if (GapExpected)
            {
                text += "Gap expected" + Environment.NewLine;
            }

            return text;
        }
    }

    /// <summary>
    /// One signal's x and y byte arrays, where IndexConfig selects the signal and IntType holds the
    /// DataType in its short form.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TimeWriterSlice
    {
        [DataMember, ProtoMember(1)]
        public short IntType;
        [DataMember, ProtoMember(2)]
        public ushort IndexConfig;
        [DataMember, ProtoMember(3)]
        public byte[] DataX;
        [DataMember, ProtoMember(4)]
        public byte[] DataY;
        /// <summary>
        /// Has neither DataMember nor ProtoMember, so neither serializer writes it, and a
        /// deserialized slice holds the default value.
        /// </summary>
        public HdWriterFormat DataFormat;

        public TimeWriterSlice()
        {

        }

        public TimeWriterSlice(DataType type, int iConfig, byte[] x_data, byte[] y_data)
        {
            IntType = type.ToShort();
            // In an unchecked context the cast keeps only the low 16 bits, so 70000 becomes 4464.
            IndexConfig = (ushort)iConfig;
            DataX = x_data;
            DataY = y_data;
        }

        /// <summary>
        /// Converts the stored short back with DataType.FromShort, the counterpart of the ToShort
        /// call in the constructor.
        /// </summary>
        public DataType Type
        {
            get { return DataType.FromShort(IntType); }
        }

        /// <summary>
        /// The 4 matches IntType (2 bytes) plus IndexConfig (2 bytes), and a null array counts as
        /// 0.
        /// </summary>
        public virtual int ByteSize
        {
            get { return 4 + (DataX == null ? 0 : DataX.Length) + (DataY == null ? 0 : DataY.Length); }
        }
    }


    /// <summary>
    /// A length-based payload for one location and product: one x array shared by per-signal y
    /// slices, plus blobs. UseProtoMembersOnly limits protobuf to the numbered members.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class LengthWriterData : HdWriterData
    {
        [DataMember, ProtoMember(1)]
        public int LocationId;
        [DataMember, ProtoMember(2)]
        public string Product;
        /// <summary>
        /// DataContract serializes this enum property, while protobuf serializes the byte field
        /// IntTypeX behind it. Both go through the same stored value.
        /// </summary>
        [DataMember]
        public DataTypeX TypeX
        {
            get { return (DataTypeX)IntTypeX; }
            // The byte cast keeps only the low 8 bits of the enum value.
            set { IntTypeX = (byte)value; }
        }
        [ProtoMember(3)]
        public byte IntTypeX;
        [DataMember, ProtoMember(4)]
        public byte[] DataX;
        [DataMember, ProtoMember(5)]
        public List<HdWriterBlob> Blobs;
        [DataMember, ProtoMember(6)]
        public List<LengthWriterSlice> Slices;

        public LengthWriterData()
        {
            Blobs = new List<HdWriterBlob>();
            Slices = new List<LengthWriterSlice>();
        }

        public LengthWriterData(int locationId, string product, DataTypeX x_type, byte[] x_data)
        {
            Blobs = new List<HdWriterBlob>();
            Slices = new List<LengthWriterSlice>();
            LocationId = locationId;
            Product = product;
            TypeX = x_type;
            DataX = x_data;
        }

        /// <summary>
        /// The 5 covers LocationId (4 bytes) and IntTypeX (1 byte), and ByteSizeCalulator sizes the
        /// product string. Example: 100 bytes of DataX with no blobs or slices give 105 plus the
        /// product's size.
        /// </summary>
        public override int ByteSize
        {
            get
            {
                int result = 5 + (DataX == null ? 0 : DataX.Length) + ByteSizeCalulator.Calculate(Product);

                if (Blobs != null)
                {
                    foreach (HdWriterBlob blob in Blobs)
                    {
                        result += blob != null ? blob.ByteSize : 0;
                    }
                }

                if (Slices != null)
                {
                    foreach (LengthWriterSlice slice in Slices)
                    {
                        result += slice != null ? slice.ByteSize : 0;
                    }
                }

                return result;
            }
        }
    }


    /// <summary>
    /// The y data of one signal, measured against the x data of the enclosing LengthWriterData.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class LengthWriterSlice
    {
        [DataMember, ProtoMember(1)]
        public ushort IndexConfig;
        [DataMember]
        public DataTypeY TypeY
        {
            get { return (DataTypeY)IntTypeY; }
            set { IntTypeY = (byte)value; }
        }
        [ProtoMember(2)]
        public byte IntTypeY;
        [DataMember, ProtoMember(3)]
        public byte[] DataY;

        /// <summary>
        /// Has no serialization attribute, so as in TimeWriterSlice it is lost on a round trip.
        /// </summary>
        public HdWriterFormat DataFormat;

        public LengthWriterSlice()
        {

        }

        public LengthWriterSlice(int iConfig, DataTypeY y_type, byte[] y_data)
        {
            IndexConfig = (ushort)iConfig;
            TypeY = y_type;
            DataY = y_data;
        }

        /// <summary>
        /// The 3 covers IndexConfig (2 bytes) and IntTypeY (1 byte).
        /// </summary>
        public virtual int ByteSize
        {
            get { return 3 + (DataY == null ? 0 : DataY.Length); }
        }
    }

    [DataContract]
    [ProtoContract]
    public class EventWriterData : HdWriterData
    {
        [DataMember, ProtoMember(1)]
        public List<EventWriterItem> Items;

        public EventWriterData()
        {
            Items = new List<EventWriterItem>();
        }

        public EventWriterData(List<EventWriterItem> items)
        {
            Items = items;
        }

        /// <summary>
        /// Items are structs, so entries need no null check, and a null list gives 0.
        /// </summary>
        public override int ByteSize
        {
            get
            {
                int result = 0;

                if (Items != null)
                {
                    foreach (EventWriterItem item in Items)
                    {
                        result += item.ByteSize;
                    }
                }

                return result;
            }
        }
    }

    /// <summary>
    /// One event for a signal. Members are identified by their tags, not by declaration order;
    /// Duration uses tag 7.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public struct EventWriterItem
    {
        [DataMember, ProtoMember(1)]
        public ushort IndexConfig;
        [DataMember, ProtoMember(2)]
        public long Stamp;
        [DataMember, ProtoMember(7)]
        public long Duration;
        [DataMember, ProtoMember(3)]
        public int Status;
        [DataMember, ProtoMember(4)]
        public float[] Floats;
        [DataMember, ProtoMember(5)]
        public string[] Texts;
        [DataMember, ProtoMember(6)]
        public byte[][] Blobs;

        /// <summary>
        /// Status packs the slope flags as bits, where inSlope adds 1 and outSlope adds 2, so both
        /// set give 3. Duration starts at 0.
        /// </summary>
        public EventWriterItem(int iConfig, long stampUtc, bool inSlope, bool outSlope, float[] floats = null, string[] texts = null, byte[][] blobs = null)
        {
            Stamp = stampUtc;
            Duration = 0;
            IndexConfig = (ushort)iConfig;
            Status = (inSlope ? 1 : 0) + (outSlope ? 2 : 0);
            Floats = floats;
            Texts = texts;
            Blobs = blobs;
        }

        /// <summary>
        /// Runs the shorter constructor first, then overwrites its zero Duration.
        /// </summary>
        public EventWriterItem(int iConfig, long stampUtc, long duration, bool inSlope, bool outSlope, float[] floats = null, string[] texts = null, byte[][] blobs = null) :
            this(iConfig, stampUtc, inSlope, outSlope, floats, texts, blobs)
        {
            Duration = duration;
        }

        /// <summary>
        /// Starts with 14 bytes for IndexConfig, Stamp and Status, then adds 4 per float, each
        /// text's ByteSizeCalulator size and each non-null blob's length. Example: two floats and
        /// one 10-byte blob give 14 + 8 + 10 = 32.
        /// </summary>
        public int ByteSize
        {
            get
            {
                int result = 2 + 8 + 4;

                if (Floats != null)
                {
                    result += Floats.Length * 4;
                }

                if (Texts != null)
                {
                    foreach (string text in Texts)
                    {
                        result += ByteSizeCalulator.Calculate(text);
                    }
                }

                if (Blobs != null)
                {
                    foreach (byte[] blob in Blobs)
                    {
                        result += blob != null ? blob.Length : 0;
                    }
                }

                return result;
            }
        }
    }

    /// <summary>
    /// An alarm payload whose size is the sum of its items, as in EventWriterData.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AlarmEventWriterData : HdWriterData
    {
        [DataMember, ProtoMember(1)]
        public List<AlarmEventWriterItem> Items;

        public AlarmEventWriterData()
        {
            Items = new List<AlarmEventWriterItem>();
        }

        public AlarmEventWriterData(List<AlarmEventWriterItem> items)
        {
            Items = items;
        }

        public override int ByteSize
        {
            get
            {
                int result = 0;

                if (Items != null)
                {
                    foreach (AlarmEventWriterItem item in Items)
                    {
                        result += item.ByteSize;
                    }
                }

                return result;
            }
        }
    }

    /// <summary>
    /// An alarm event shaped like EventWriterItem but without blobs; IndexConfig is a full int, so
    /// the constructor applies no cast.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public struct AlarmEventWriterItem
    {
        [DataMember, ProtoMember(1)]
        public int IndexConfig;
        [DataMember, ProtoMember(2)]
        public long Stamp;
        [DataMember, ProtoMember(7)]
        public long Duration;
        [DataMember, ProtoMember(3)]
        public int Status;
        [DataMember, ProtoMember(4)]
        public float[] Floats;
        [DataMember, ProtoMember(5)]
        public string[] Texts;

        public AlarmEventWriterItem(int iConfig, long stampUtc, bool inSlope, bool outSlope, float[] floats = null, string[] texts = null)
        {
            Stamp = stampUtc;
            Duration = 0;
            IndexConfig = iConfig;
            // Uses the same bit packing as EventWriterItem: inSlope adds 1 and outSlope adds 2.
            Status = (inSlope ? 1 : 0) + (outSlope ? 2 : 0);
            Floats = floats;
            Texts = texts;
        }

        public AlarmEventWriterItem(int iConfig, long stampUtc, long duration, bool inSlope, bool outSlope, float[] floats = null, string[] texts = null) :
            this(iConfig, stampUtc, inSlope, outSlope, floats, texts)
        {
            Duration = duration;
        }

        /// <summary>
        /// Uses the same 14-byte base plus 4 per float and each text's size, so three floats and no
        /// texts give 26.
        /// </summary>
        public int ByteSize
        {
            get
            {
                int result = 2 + 8 + 4;

                if (Floats != null)
                {
                    result += Floats.Length * 4;
                }

                if (Texts != null)
                {
                    foreach (string text in Texts)
                    {
                        result += ByteSizeCalulator.Calculate(text);
                    }
                }

                return result;
            }
        }
    }
}
