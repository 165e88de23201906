/*
 * Data contract carrying two inclusion flags and a diagnostic time range for support requests.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSupportOptions
    {
        [DataMember]
        public bool DiagnosticData;
        [DataMember]
        public TimeRangeUtc DiagnosticRange;
        [DataMember]
        public bool WindowsLogs;
    }
}
