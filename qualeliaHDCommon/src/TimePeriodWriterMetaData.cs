/*
 * Pairs one time-period metadata entry with the schema action to apply to it, and compares such
 * pairs.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class TimePeriodWriterMetaData
    {
        [DataMember]
        private TimePeriodMetaData metaData;
        /// <summary>
        /// Stored as an int and cast back by the HdWriterSchemaAction property.
        /// </summary>
        [DataMember]
        private int writeAction;

        public TimePeriodWriterMetaData(TimePeriodMetaData metaData, HdWriterSchemaAction writeAction)
        {
            this.metaData = metaData;
            this.writeAction = (int)writeAction;
        }

        public TimePeriodMetaData MetaData => metaData;
        public HdWriterSchemaAction HdWriterSchemaAction => (HdWriterSchemaAction)writeAction;

        public bool IsSame(TimePeriodWriterMetaData other)
        {
            if (other == null)
                return false;

            // Requires the exact same runtime type, so a derived instance never matches a base
            // instance.
            if (other.GetType() != GetType())
                return false;

            if (!HdWriterSchemaAction.Equals(other.HdWriterSchemaAction))
                return false;

            // Reached only when other is non-null and the actions match; the metadata comparison
            // comes last.
            if (!MetaData.IsSame(other.MetaData, false, false))
                return false;

            return true;
        }

    }
}
