/*
 * Carries one write payload as a version byte and two byte arrays, readable by both
 * DataContractSerializer and protobuf-net, and reads a timestamp from the start of DataX.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    [ProtoContract]
    public class HdWriterBlob
    {
        [DataMember]
        [ProtoMember(1)]
        public byte Version = 0;

        [DataMember]
        [ProtoMember(2)]
        public byte[] DataX = null;

        [DataMember]
        [ProtoMember(3)]
        public byte[] DataY = null;

        /// <summary>
        /// Marked for neither serializer, so it does not travel with the data.
        /// </summary>
        public HdWriterFormat DataFormat = HdWriterFormat.Standard;

        public HdWriterBlob()
        {
        }

        public HdWriterBlob(byte[] x_data, byte[] y_data)
        {
            DataX = x_data;
            DataY = y_data;
        }

        public virtual int ByteSize
        {
            get
            {
                // Counts one byte for Version plus each array's length, with a null array counting
                // as zero; arrays of 8 and 4 bytes give 13.
                return 1 + (DataX == null ? 0 : DataX.Length) + (DataY == null ? 0 : DataY.Length);
            }
        }

        public long GetTimestamp()
        {
            if (DataX == null)
                return 0;

            // Standard payloads carry four bytes before the timestamp: for a 20-byte DataX, bytes
            // 4 to 11 are read, and if they hold -1, bytes 12 to 19 are read instead, in the
            // machine's byte order.
            int offset = DataFormat == HdWriterFormat.Standard ? 4 : 0;
            if (DataX.Length - offset >= 8)
            {
                var tmp = BitConverter.ToInt64(DataX, offset);
                if (tmp == -1 && DataX.Length - offset >= 16)
                {
                    tmp = BitConverter.ToInt64(DataX, offset + 8);
                }

                return tmp;

            }
            return 0;
        }
    }
}
