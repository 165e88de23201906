/*
 * Writer tag for time-period stores that adds a map from string keys to SQL identifiers, starting
 * empty for tags built with new.
 */
using qualelia.SqlDialect.Tables;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [Serializable]
    [DataContract]
    public class TimePeriodWriterTag : HdWriterTag
    {
        [DataMember]
        public Dictionary<string, SqlIdentifier> ConvertedDbNames;

        public TimePeriodWriterTag() : base ()
        {
            // DataContractSerializer skips constructors, so a deserialized tag holds only what the
            // data carried.
            ConvertedDbNames = new Dictionary<string, SqlIdentifier>();
        }
    }
}
