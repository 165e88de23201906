/*
 * A length writer signal whose values come from one bit of a bit decoder's buffer, identified by
 * buffer id and bit index, with an extra active flag. The constructor takes the buffer id, data
 * type and length base from the decoder, while deserialization hooks give missing flags a default
 * and ensure the id carries the "[B]" prefix. Equality, hashing and validity extend the base
 * signal's versions with these three fields.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    #region bitdecoded length signal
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
        /// Data contract deserialization runs no constructor, so this sets active to true before
        /// members are read; a stream without an active member leaves it true.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.active = true;
        }

        /// <summary>
        /// Runs after all members are read, so the prefix check sees the stored id; for example "X"
        /// becomes "[B]X", while "[B]X" is kept as is.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            //make sure bin channel names start with [B]
            if (!bufferId.StartsWith("[B]"))
                bufferId = "[B]" + bufferId;
        }

        /// <summary>
        /// The data type pairs EquiLength with the decoder's type, and bufferId is copied from the
        /// decoder id without adding the prefix.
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

        /// <summary>
        /// Checks the three own fields first and only then defers to the base comparison, so a
        /// differing bit index returns false without the base check.
        /// </summary>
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
            // Mixes each field in with multiply and xor by 16777619; a null buffer id contributes
            // 0.
            hash = (hash * 16777619 ^ (bufferId == null ? 0 : bufferId.GetHashCode()));
            hash = (hash * 16777619 ^ bitIndex.GetHashCode());
            hash = (hash * 16777619 ^ active.GetHashCode());

            return hash;
        }

        public override bool IsLogicalTypeValid()
        {
            return TypeLogical == LogicalType.LengthBitDec;
        }

        public override bool IsValid()
        {
            if (!base.IsValid() || string.IsNullOrEmpty(bufferId))
                return false;

            // The bit index must fit the run integer width: RunInt16 allows 0 to 15, RunInt32 0 to
            // 31, RunInt64 0 to 63, and other types are not bounded here.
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
}
