using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    #region base channel description
    /// <summary>
    /// Base class for all writer signal types.
    /// A writer signal defines a set of signal properties, which affect its visualization in a hdManager.
    /// </summary>
    [DataContract]
    public abstract class BaseWriterSignal : HdWriterSignal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseWriterSignal"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="logicType">Type of the logic.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="text">The text.</param>
        public BaseWriterSignal(string id, LogicalType logicType, DataType dataType, HdSegmentText text)
            : base(id)
        {
            // Gain 1 and offset 0 mean an unscaled signal, so IsScaled is false until a setter
            // changes one of them.
            this.logicType = logicType;
            this.dataType = dataType;
            this.text = text;
            this.gain = 1.0;
            this.offset = 0.0;
        }

        /// <summary>
        /// Gets the buffer id by which this channel is identified in HD data.
        /// </summary>
        public virtual string BufferId { get { return Id; } }

        [DataMember]
        protected LogicalType logicType;
        /// <summary>
        /// Gets the logical type of this signal.
        /// </summary>
        public override LogicalType TypeLogical { get { return logicType; } }

        [DataMember]
        protected DataType dataType;
        /// <summary>
        /// Gets the data type of this signal.
        /// </summary>
        public DataType TypeData { get { return dataType; } }

        [DataMember]
        protected HdSegmentText text;
        /// <summary>
        /// Gets the text segment that keeps all signal text properties.
        /// </summary>
        public HdSegmentText Text { get { return text; } }

        [DataMember]
        protected double gain;
        /// <summary>
        /// Gets the gain.
        /// <para>Access to this property affects the visualisation of this signals data.</para>
        /// <para>If one of the properties <see cref="Offset"/> or <see cref="Gain"/> is set by calling the corresponding
        /// setter function, the visualisation data is scaled as follows:
        /// <code>VisualisationValue = Offset + Gain * SignalData</code>
        /// </para>
        /// <para>see.<see cref="IsScaled"/></para>
        /// </summary>
        /// <value>
        /// The gain of this signal.
        /// <value>If set to 0.0, <c>Infinity</c> or <c>NaN</c>, <see cref="Gain"/> is setted to the default value 1.0.</value>
        /// </value>
        public double Gain 
        { 
            get
            {
                return gain;
            }
            set
            {
                // Gain can never become 0, NaN or infinite through this setter. A value of 0.5 is
                // kept, and 0 becomes 1.0.
                gain = (double.IsNaN(value) || double.IsInfinity(value) || value == 0) ? 1.0 : value;
            }
        }

        [DataMember]
        protected double offset;
        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// <value>Any value is valid, including <c>+Infinity</c>, <c>-Infinity</c> and <c>NaN</c>. 
        /// If set to <c>+Infinity</c>, <c>-Infinity</c> or <c>NaN</c>, <see cref="Offset"/> is setted to the default value 0.0.</value>
        /// </value>
        public double Offset 
        { 
            get 
            { 
                return offset; 
            }
            set 
            { 
                // NaN and both infinities fall back to 0.0, so the visualisation formula always
                // gets a finite offset through this setter.
                offset = (double.IsNaN(value) || double.IsInfinity(value)) ? 0.0 : value; 
            }
        }

        /// <summary>
        /// <para>Determines whether the signal is scaled.</para>
        /// <para>If one of the properties <see cref="Offset"/> or <see cref="Gain"/> is set by calling the corresponding
        /// setter function, the visualisation data is scaled as follows:
        /// <code>VisualisationValue = Offset + Gain * SignalData</code>
        /// </para>
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the signal is specified as scaled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsScaled()
        {
            // The setter never yields 0, so a gain of 0 can only arrive through the field, for
            // example from deserialized data. It is treated as unscaled. Gain 2 with offset 0 is
            // scaled, and so is gain 1 with offset 0.5.
            if (gain == 0.0)
                return false;
            else
                return gain != 1.0 || offset != 0.0;
        }

        #region Implementation: System.IEquatable

        /// <summary>
        /// Compares this WriterSignal object to the <see cref="HdWriterSignal" /> parameter for value. 
        /// Returns a value that indicates whether any members of the <see cref="HdWriterSignal" />compare the value of 
        /// a WriterSignal object's properties.
        /// </summary>
        /// <param name="other">The <see cref="HdWriterSignal" />to compare for value to this instance.</param>
        /// <returns>true if member prty's in other and this object are the same; otherwise, false</returns>
        public override bool Equals(HdWriterSignal other)
        {
            // Try cast to BaseWriterSignal
            BaseWriterSignal signal = other as BaseWriterSignal;
            if (signal == null) return false;

            // Check members
            if (!signal.text.Equals(text) ||
                signal.logicType != logicType ||
                !signal.dataType.Equals(dataType) ||
                signal.gain != gain ||
                signal.offset != offset)
                return false;

            // The shared HdWriterSignal members are compared last, after the cheaper local fields.
            return base.Equals(other);
        }

        #endregion Implementation: System.IEquatable

        #region GetHashCode override

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="BaseWriterSignal"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Each step multiplies by 16777619 and XORs the next field, wrapping on int overflow
            // in the default unchecked context. The fields hashed match the fields compared in
            // Equals, so equal signals hash alike.
            int hash = base.GetHashCode();
            hash = hash * 16777619 ^ logicType.GetHashCode();
            hash = hash * 16777619 ^ dataType.GetHashCode();
            hash = hash * 16777619 ^ gain.GetHashCode();
            hash = hash * 16777619 ^ offset.GetHashCode();
            hash = hash * 16777619 ^ (text == null ? 0 : text.GetHashCode());

            return hash;
        }

        #endregion GetHashCode override
    }

    #endregion base channel description

    #region time signal description

    /// <summary>
    /// Used to describe a signal with <see cref="LogicalType.TimeAnalog"/>,
    /// <see cref="LogicalType.TimeDigital"/>, <see cref="LogicalType.TimeText"/> or <see cref="LogicalType.TimeCamera"/> 
    /// <see cref="LogicalType"/>.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TimeWriterBitDecoded))]
    public class TimeWriterSignal : BaseWriterSignal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeWriterSignal"/> class.
        /// </summary>
        /// <param name="id">The buffer id.</param>
        /// <param name="logicType">Type of the logic.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="text">The text.</param>
        public TimeWriterSignal(string id, LogicalType logicType, DataType dataType, int timebase, HdSegmentText text)
            : base(id, logicType, dataType, text)
        {
            this.timebase = timebase;
        }

        [DataMember]
        private int timebase;
        /// <summary>
        /// Gets the timebase of the buffer in mico seconds.
        /// </summary>
        /// <value>The timebase [];(-) micro second</value>
        public int Timebase { get { return timebase; } }

        /// <summary>
        /// <para>Determines whether scaling emission should be allowed for this signal.</para>
        /// <para>If this function returns <c>true</c>, the signal may be emitted using Gain and Offset properties.</para>
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is scaling allowed]; otherwise, <c>false</c>.
        /// </returns>
        public bool AllowScaling()
        {
            // Scaling is offered only for analog time signals with an integer Y type.
            return logicType == LogicalType.TimeAnalog && dataType.Y.IsInt();
        }


        /// <summary>
        /// Determines whether the Logical type is valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the logical type is equal to <see cref="LogicalType.TimeAnalog"/>,
        ///   <see cref="LogicalType.TimeDigital"/>,
        ///   <see cref="LogicalType.TimeText"/> or
        ///   <see cref="LogicalType.TimeCamera"/>; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsLogicalTypeValid()
        {
            return logicType == LogicalType.TimeAnalog ||
                logicType == LogicalType.TimeDigital ||
                logicType == LogicalType.TimeText ||
                logicType == LogicalType.TimeCamera;
        }

        private bool HasRequiredInfoFields()
        {
            if (this.logicType != LogicalType.TimeCamera)
                return true;

            // A camera signal needs both keys to be present. The values themselves are not
            // checked.
            return GetInfoFields("Camera") != null
                && GetInfoFields("VideoServer") != null;
        }

        #region Implementation: WriterSignalBase

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValid()
        {
            // The base checks run first, and IsLogicalTypeValid is virtual, so bit-decoded
            // subclasses replace the allowed logical types here.
            return  base.IsValid() &&
                    IsLogicalTypeValid() &&
                    dataType.CanRepresent(logicType) &&
                    HasRequiredInfoFields();
        }

        #region Implementation: System.IEquatable

        /// <summary>
        /// Compares this TimeWriterSignal object to the <see cref="HdWriterSignal" /> parameter for value. 
        /// Returns a value that indicates whether any members of the <see cref="HdWriterSignal" />compare the value of 
        /// a TimeWriterSignal object's properties.
        /// </summary>
        /// <param name="other">The <see cref="HdWriterSignal" />to compare for value to this instance.</param>
        /// <returns>true if member prty's in other and this object are the same; otherwise, false</returns>
        public override bool Equals(HdWriterSignal other)
        {
            if (this == other) return true;
            TimeWriterSignal tws = other as TimeWriterSignal;
            if (tws == null) return false;
            if (tws.timebase != timebase)
                return false;

            return base.Equals(other);
        }

        #endregion Implementation: System.IEquatable

        #region GetHashCode override

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="TimeWriterSignal"/>.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 16777619 ^ timebase.GetHashCode();

            return hash;
        }

        #endregion GetHashCode override

        #endregion Implementation: WriterSignalBase
    }

    #endregion time signal description

    #region bitdecoded time signal

    /// <summary>
    /// Only the three run-length integer types are accepted, and any other type throws
    /// ArgumentException. Their width (16, 32 or 64 bits) limits BitIndex in IsValid.
    /// </summary>
    public class TimeBitDecoder
    {
        public string Id;
        public int TimeBase;
        public DataTypeY Type;

        public TimeBitDecoder(string id, int timebase, DataTypeY type)
        {
            if (type != DataTypeY.RunInt16 && type != DataTypeY.RunInt32 && type != DataTypeY.RunInt64)
                throw new ArgumentException();
            this.Id = id; this.Type = type; this.TimeBase = timebase;
        }
    }

    [DataContract]
    public class TimeWriterBitDecoded : TimeWriterSignal
    {
        [DataMember]
        private string bufferId;
        [DataMember]
        private byte bitIndex;
        [DataMember]
        private bool active;

        /// <summary>
        /// DataContract deserialization runs no constructor. Setting active here, before the
        /// members are read, makes stored data that lacks the active member come back as active.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.active = true;
        }

        /// <summary>
        /// The [B] prefix is added only when deserializing, and only if it is missing, so an
        /// already prefixed id is never doubled. Instances built by the constructor keep decoder.Id
        /// unchanged.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            //make sure bin channel names start with [B]
            if (!bufferId.StartsWith("[B]"))
                bufferId = "[B]" + bufferId;
        }

        /// <summary>
        /// The logical type is fixed to TimeBitDec, X to EquiTime, and Y and the timebase are taken
        /// from the decoder. The timebase argument is not passed on.
        /// </summary>
        public TimeWriterBitDecoded(string id, int timebase, HdSegmentText text, TimeBitDecoder decoder, byte bitIndex, bool active)
            : base(id, LogicalType.TimeBitDec, new DataType(DataTypeX.EquiTime, decoder.Type), decoder.TimeBase, text)
        {
            this.bitIndex = bitIndex;
            this.bufferId = decoder.Id;
            this.active = active;
        }

        /// <summary>
        /// A bit-decoded signal reads from the decoder's buffer, not from a buffer named by its own
        /// Id.
        /// </summary>
        public override string BufferId { get { return bufferId; } }

        /// <summary>
        /// The setter is not range-checked, so IsValid must be called again after changing the
        /// index.
        /// </summary>
        public byte BitIndex
        {
            get { return bitIndex; }
            set { bitIndex = value; }
        }

        public bool Active
        {
            get { return active; }
        }

        public override bool Equals(HdWriterSignal other)
        {
            if (this == other) return true;
            TimeWriterBitDecoded tws = other as TimeWriterBitDecoded;
            if (tws == null) return false;

            // Two bit signals on the same buffer and timebase are equal only if they also match in
            // bit position and active state.
            if (tws.bufferId != bufferId || tws.bitIndex != bitIndex || tws.active != active)
                return false;

            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 16777619 ^ (bufferId == null ? 0 : bufferId.GetHashCode()));
            hash = (hash * 16777619 ^ bitIndex.GetHashCode());
            hash = (hash * 16777619 ^ active.GetHashCode());

            return hash;
        }

        /// <summary>
        /// Replaces the time types allowed by the base, so IsValid accepts only TimeBitDec.
        /// HasRequiredInfoFields then passes because the type is not TimeCamera.
        /// </summary>
        public override bool IsLogicalTypeValid()
        {
            return TypeLogical == LogicalType.TimeBitDec;
        }

        public override bool IsValid()
        {
            if (!base.IsValid() || string.IsNullOrEmpty(bufferId))
                return false;

            // The bit index must be below the width of the Y type. For RunInt16 the valid range is
            // 0 to 15, so index 16 is rejected.
            if (TypeData.Y == DataTypeY.RunInt16 && bitIndex >= 16)
                return false;
            if (TypeData.Y == DataTypeY.RunInt32 && bitIndex >= 32)
                return false;
            if (TypeData.Y == DataTypeY.RunInt64 && bitIndex >= 64)
                return false;

            return true;
        }  
    }

    #endregion bitdecoded time signal

    #region length signal description

    /// <summary>
    /// <para>Used to describe a signal with <see cref="LogicalType.LengthAnalog" /> or <see cref="LogicalType.LengthDigital" />
    /// <see cref="LogicalType" />.</para>
    /// <para>This signal description is also to use to describe linked/hidden channels by setting an appropriate <see cref="LinkedKeys" />
    /// after signal creation.</para>
    /// </summary>
    [DataContract]
    [KnownType(typeof(LengthWriterBitDecoded))]
    public class LengthWriterSignal : BaseWriterSignal
    {
        /// <summary>
        /// AddLinkedField does not restrict keys to this list.
        /// </summary>
        public static readonly string[] KnownLinkedKeys = new string[] {"ML"};
        /// <summary>
        /// Initializes a new instance of the <see cref="LengthWriterSignal"/> class.
        /// </summary>
        /// <param name="id">The buffer id.</param>
        /// <param name="logicType">Type of the logic.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="lengthbase">The lengthbase.</param>
        /// <param name="text">The text.</param>
        public LengthWriterSignal(string id, LogicalType logicType, DataType dataType, int lengthbase, HdSegmentText text)
            : base(id, logicType, dataType, text)
        {
            this.lengthbase = lengthbase;
        }
        /// <summary>
        /// <para>Determines whether scaling emission should be allowed for this signal.</para>
        /// <para>If this function returns <c>true</c>, the signal may be emitted using Gain and Offset properties.</para>
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is scaling allowed]; otherwise, <c>false</c>.
        /// </returns>
        public bool AllowScaling()
        {
            // Unlike the time variant, the integer Y types are listed here explicitly.
            return logicType == LogicalType.LengthAnalog &&
                (dataType.Y == DataTypeY.RunInt16 || dataType.Y == DataTypeY.RunInt32 || dataType.Y == DataTypeY.RunInt64);
        }


        [DataMember]
        private int lengthbase;
        /// <summary>
        /// Gets the lengthbase of the buffer.
        /// </summary>
        /// <value>The lengthbase.</value>
        public int Lengthbase { get { return lengthbase; } }

        /// <summary>
        /// Determines whether the Logical type is valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the logical type is equal to <see cref="LogicalType.LengthAnalog"/>,
        ///   or <see cref="LogicalType.LengthDigital"/>; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsLogicalTypeValid()
        {
            // LengthBitDec is not listed, and LengthWriterBitDecoded overrides this method to
            // allow it.
            return logicType == LogicalType.LengthAnalog ||
                logicType == LogicalType.LengthDigital;
        }

        #region Implementation: WriterSignalBase

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValid()
        {
            return base.IsValid() &&
                   IsLogicalTypeValid() &&
                   dataType.CanRepresent(logicType);
        }


        #region Implementation: System.IEquatable

        /// <summary>
        /// Compares this LengthWriterSignal object to the <see cref="HdWriterSignal" /> parameter for value. 
        /// Returns a value that indicates whether any members of the <see cref="HdWriterSignal" />compare the value of 
        /// a LengthWriterSignal object's properties.
        /// </summary>
        /// <param name="other">The <see cref="HdWriterSignal" />to compare for value to this instance.</param>
        /// <returns>true if member prty's in other and this object are the same; otherwise, false</returns>
        public override bool Equals(HdWriterSignal other)
        {
            if (this == other) return true;
            LengthWriterSignal tws = other as LengthWriterSignal;
            if (tws == null) return false;
            if (tws.lengthbase != lengthbase)
                return false;

            return base.Equals(other);
        }

        #endregion Implementation: System.IEquatable

        #region GetHashCode override

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="LengthWriterSignal"/>.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 16777619 ^ lengthbase.GetHashCode();

            return hash;
        }

        #endregion GetHashCode override

        #endregion Implementation: WriterSignalBase
    }

    #endregion length signal description

    
    #region bitdecoded length signal
    /// <summary>
    /// Same rule as TimeBitDecoder: only run-length integer types are accepted, and any other type
    /// throws ArgumentException.
    /// </summary>
    public class LengthBitDecoder
    {
        public string Id;
        public int LengthBase;
        public DataTypeY Type;

        public LengthBitDecoder(string id, int lengthbase, DataTypeY type)
        {
            if (type != DataTypeY.RunInt16 && type != DataTypeY.RunInt32 && type != DataTypeY.RunInt64)
                throw new ArgumentException();
            this.Id = id; this.Type = type; this.LengthBase = lengthbase;
        }
    }

    [DataContract]
    public class LengthWriterBitDecoded : LengthWriterSignal
    {
        [DataMember]
        private string bufferId;
        [DataMember]
        private byte bitIndex;
        [DataMember]
        private bool active;

        /// <summary>
        /// No constructor runs on deserialization, so this makes data without an active member come
        /// back as active.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.active = true;
        }

        /// <summary>
        /// The prefix is added only on deserialization, never twice. Constructed instances keep
        /// decoder.Id as given.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            //make sure bin channel names start with [B]
            if (!bufferId.StartsWith("[B]"))
                bufferId = "[B]" + bufferId;
        }

        /// <summary>
        /// The logical type is fixed to LengthBitDec, X to EquiLength, and Y and the lengthbase are
        /// taken from the decoder.
        /// </summary>
        public LengthWriterBitDecoded(string id, HdSegmentText text, LengthBitDecoder decoder, byte bitIndex, bool active)
            : base(id, LogicalType.LengthBitDec, new DataType(DataTypeX.EquiLength, decoder.Type), decoder.LengthBase, text)
        {
            this.bitIndex = bitIndex;
            this.bufferId = decoder.Id;
            this.active = active;
        }

        public override string BufferId { get { return bufferId; } }

        public byte BitIndex
        {
            get { return bitIndex; }
            set { bitIndex = value; }
        }

        public bool Active
        {
            get { return active; }
        }

        public override bool Equals(HdWriterSignal other)
        {
            if (this == other) return true;
            LengthWriterBitDecoded tws = other as LengthWriterBitDecoded;
            if (tws == null) return false;

            if (tws.bufferId != bufferId || tws.bitIndex != bitIndex || tws.active != active)
                return false;

            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 16777619 ^ (bufferId == null ? 0 : bufferId.GetHashCode()));
            hash = (hash * 16777619 ^ bitIndex.GetHashCode());
            hash = (hash * 16777619 ^ active.GetHashCode());

            return hash;
        }

        public override bool IsLogicalTypeValid()
        {
            return TypeLogical == LogicalType.LengthBitDec;
        }

        /// <summary>
        /// The width limits match the time variant. For RunInt32, indexes 0 to 31 are valid.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid() || string.IsNullOrEmpty(bufferId))
                return false;

            if (TypeData.Y == DataTypeY.RunInt16 && bitIndex >= 16)
                return false;
            if (TypeData.Y == DataTypeY.RunInt32 && bitIndex >= 32)
                return false;
            if (TypeData.Y == DataTypeY.RunInt64 && bitIndex >= 64)
                return false;

            return true;
        }
    }
    #endregion bitdecoded length signal

    #region event signal description

    /// <summary>
    /// The protobuf member numbers identify fields in stored data and must not be renumbered.
    /// Duration is 7 although it is declared third.
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract]
    public struct EventWriterItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventWriterItem"/> struct.
        /// </summary>
        /// <param name="iConfig">The i config.</param>
        /// <param name="stampUtc">The time stamp (stampUtc).</param>
        /// <param name="inSlope">if set to <c>true</c> [in slope].</param>
        /// <param name="outSlope">if set to <c>true</c> [out slope].</param>
        /// <param name="floats">The floats.</param>
        /// <param name="texts">The texts.</param>
        public EventWriterItem(
            Int32 iConfig,
            Int64 stampUtc,
            bool inSlope,
            bool outSlope,
            Single[] floats = null,
            String[] texts = null,
            Byte[][] blobs = null)
        {
            this.Stamp = stampUtc;
            this.Duration = 0;
            // In the default unchecked context, values outside the UInt16 range wrap, for example
            // 65537 becomes 1.
            this.IndexConfig = (UInt16)iConfig;
            // Bit 0 holds inSlope and bit 1 holds outSlope, so both set gives 3 and neither gives
            // 0.
            this.Status = (inSlope ? 0x1 : 0x0) + (outSlope ? 0x2 : 0x0);

            this.Floats = floats;
            this.Texts = texts;
            this.Blobs = blobs;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventWriterItem"/> struct.
        /// </summary>
        /// <param name="iConfig">The configuration index.</param>
        /// <param name="stampUtc">The event time stamp (stampUtc).</param>
        /// <param name="duration">The event duration.</param>
        /// <param name="inSlope">If set to <c>true</c>, event is written with rising slope semantic.</param>
        /// <param name="outSlope">If set to <c>true</c>, event is written with receding slope semantic.</param>
        /// <param name="floats">Array of 4 byte floating point scalars. May be NULL.</param>
        /// <param name="texts">Array of zero-terminated unicode strings. May be NULL.</param>
        public EventWriterItem(
            Int32 iConfig,
            Int64 stampUtc,
            Int64 duration,
            bool inSlope,
            bool outSlope,
            Single[] floats = null,
            String[] texts = null,
            Byte[][] blobs = null)
            : this(iConfig, stampUtc, inSlope, outSlope, floats, texts, blobs)
        {
            // Overwrites the 0 that the chained constructor set.
            this.Duration = duration;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public UInt16 IndexConfig;

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public Int64 Stamp;

        [DataMember]
        [ProtoBuf.ProtoMember(7)]
        public Int64 Duration;

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Int32 Status;
   
        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public Single[] Floats;

        [DataMember]
        [ProtoBuf.ProtoMember(5)]
        public String[] Texts;

        [DataMember]
        [ProtoBuf.ProtoMember(6)]
        public Byte[][] Blobs;

        public int ByteSize
        {
            get
            {
                // The fixed part is 14 bytes, the sizes of an Int64, an Int32 and a UInt16. For
                // example, three floats and no texts or blobs give 14 + 12 = 26.
                int size = 8 + 4 + 2;
                if (Floats != null)
                    size += Floats.Length * 4;

                if (Texts != null)
                {
                    foreach (var text in Texts)
                        size += ByteSizeCalulator.Calculate(text);
                }

                if (Blobs != null)
                {
                    foreach (var data in Blobs)
                        size += data != null ? data.Length : 0;
                }
                
                return size;
            }
        }
    }
    #endregion event signal description
}
