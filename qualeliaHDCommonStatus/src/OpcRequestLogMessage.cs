/*
 * Log records for OPC history requests and for server events, carried as data contracts. An
 * abstract base holds what every request has in common (session, owner, node, requested time
 * range, message and status) and stamps the time the record is created. Three subclasses add the
 * parameters of raw, processed and at-time history reads. Each request record renders in two ways:
 * ToString gives a compact display and ToLogFileString gives tab-indented text for a log file, and
 * each subclass appends its own lines to the base text. OpcServerLogMessage is a separate, simpler
 * record for server events.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Status
{
    /// <summary>
    /// The KnownType list has to name every concrete subclass; a serializer handling a member typed
    /// as the base, such as a list of these, rejects a derived type it does not know.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OpcHistoryRawRequestLogMessage))]
    [KnownType(typeof(OpcHistoryProceedRequestLogMessage))]
    [KnownType(typeof(OpcHistoryAtTimeRequestLogMessage))]
    public abstract class OpcRequestLogMessage
    {
        /// <summary>
        /// Without EnumMember attributes these enums are serialized by member name, so renaming a
        /// member changes the text that existing readers expect.
        /// </summary>
        public enum OpcRequestStatusCode
        {
            Good,
            GoodCallAgain,
            Failed,
            GoodNoData
        };

        public enum OpcRequestType
        {
            HistoryRaw,
            HistoryProceed,
            HistoryAtTime
        };

        /// <summary>
        /// Stamp takes the current local time, and the range bounds are stored in local time. A
        /// null owner becomes the resource text for "Unknown".
        /// </summary>
        public OpcRequestLogMessage(
            OpcRequestType requestType,
            string sessionId,
            string sessionOwner,
            string nodeId,
            DateTime requestedRangeStart,
            DateTime requestedRangeStop,
            string message,
            OpcRequestStatusCode statusCode = OpcRequestStatusCode.Good)
        {
            RequestType = requestType;
            SessionId = sessionId;
            Stamp = DateTime.Now;
            NodeId = nodeId;
            SessionOwner = sessionOwner ?? Properties.Resources.Unknown;
            // ToLocalTime treats a value of Unspecified kind as UTC and returns a Local-kind value
            // unchanged, so callers should pass UTC or Local bounds.
            RequestedRangeStart = requestedRangeStart.ToLocalTime();
            RequestedRangeStop = requestedRangeStop.ToLocalTime();
            Message = message;
            StatusCode = statusCode;
        }

        [DataMember]
        public OpcRequestType RequestType { get; set; }

        [DataMember]
        public string SessionId { get; set; }

        [DataMember]
        public string SessionOwner { get; set; }

        [DataMember]
        public DateTime Stamp { get; set; }

        [DataMember]
        public string NodeId { get; set; }

        [DataMember]
        public DateTime RequestedRangeStart { get; set; }

        [DataMember]
        public DateTime RequestedRangeStop { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public OpcRequestStatusCode StatusCode { get; set; }

        public string RangeFromIsoFormat
        {
            get
            {
                // A bound whose UTC ticks are zero counts as an open end and shows the Unlimited
                // text; any other bound is formatted by ToIsoString.
                return (RequestedRangeStart.ToUniversalTime().Ticks != 0)
                    ? RequestedRangeStart.ToIsoString()
                    : Properties.Resources.Unlimited;
            }
        }

        public string RangeToIsoFormat
        {
            get
            {
                return (RequestedRangeStop.ToUniversalTime().Ticks != 0)
                    ? RequestedRangeStop.ToIsoString()
                    : Properties.Resources.Unlimited;
            }
        }

        /// <summary>
        /// Uses the same open-end test as the ISO properties, but formats with ToGuiString.
        /// </summary>
        public string RangeFromGuiFormat
        {
            get
            {
                return (RequestedRangeStart.ToUniversalTime().Ticks != 0)
                    ? RequestedRangeStart.ToGuiString(false)
                    : Properties.Resources.Unlimited;
            }
        }

        public string RangeToGuiFormat
        {
            get
            {
                return (RequestedRangeStop.ToUniversalTime().Ticks != 0)
                    ? RequestedRangeStop.ToGuiString(false)
                    : Properties.Resources.Unlimited;
            }
        }

        /// <summary>
        /// Joins the two bounds as "from &gt; to", e.g. "Unlimited &gt; " followed by the formatted
        /// stop when the start is open.
        /// </summary>
        public string RangeIsoFormat { get { return string.Format("{0} > {1}", RangeFromIsoFormat, RangeToIsoFormat); } }

        /// <summary>
        /// ToLocalTime returns a Local-kind stamp unchanged and converts one of another kind as if
        /// it were UTC.
        /// </summary>
        public DateTime LocalStamp { get { return Stamp.ToLocalTime(); } }

        public override string ToString()
        {
            // Session, request type, status and message, each on its own line ending in \n;
            // subclasses append their lines after the final newline.
            return $"{Properties.Resources.OpcSession}: {SessionId}\n{string.Format("{0}: {1}\n", Properties.Resources.OpcRequestType, RequestType)}{string.Format("{0}: {1}\n", Properties.Resources.OpcStatusCode, StatusCode)}{Properties.Resources.OpcMessage}: {Message}\n";
        }

        public virtual string ToLogFileString()
        {
            // Unlike ToString, this starts with the owner rather than the session, indents every
            // later line with a tab, and adds the range and the node. The doubled braces in the
            // interpolated format leave {0} and {1} for string.Format to fill.
            return $"{Properties.Resources.OpcUser}: {SessionOwner}\n{string.Format($"\t{{0}}: {{1}}\n", Properties.Resources.OpcRequestType, RequestType)}\t{Properties.Resources.OpctRange}: {RangeIsoFormat}\n\t{Properties.Resources.OpcNode}: {NodeId}\n{string.Format("\t{0}: {1}\n", Properties.Resources.OpcStatusCode, StatusCode)}\t{Properties.Resources.OpcMessage}: {Message}\n";
        }
    }

    /// <summary>
    /// Raw history read record that adds the cap on values per node and whether bounds are
    /// returned.
    /// </summary>
    [DataContract]
    public class OpcHistoryRawRequestLogMessage : OpcRequestLogMessage
    {
        public OpcHistoryRawRequestLogMessage(
            string sessionId,
            string sessionOwner,
            string nodeId,
            DateTime requestedRangeStart,
            DateTime requestedRangeStop,
            string message,
            OpcRequestStatusCode statusCode,
            bool returnBounds,
            long maxValuesPerNode)
            : base(
                OpcRequestType.HistoryRaw,
                sessionId,
                sessionOwner,
                nodeId,
                requestedRangeStart,
                requestedRangeStop,
                message,
                statusCode)
        {
            MaxValuesPerNode = maxValuesPerNode;
            ReturnBounds = returnBounds;
        }

        [DataMember]
        public long MaxValuesPerNode { get; set; }

        [DataMember]
        public bool ReturnBounds { get; set; }

        public override string ToString()
        {
            // A cap of 0 is shown as the Unlimited text, e.g. 0 prints that text while 1000 prints
            // "1000".
            string maxValues = MaxValuesPerNode == 0 ? Properties.Resources.Unlimited : MaxValuesPerNode.ToString();
            // The last line has no trailing newline, while the log file form ends with one.
            return base.ToString() + $"{Properties.Resources.OpcMaxValuesPerNode}: {maxValues}\n{string.Format("{0}: {1}", Properties.Resources.OpcReturnBounds, ReturnBounds)}";
        }

        public override string ToLogFileString()
        {
            string maxValues = MaxValuesPerNode == 0 ? Properties.Resources.Unlimited : MaxValuesPerNode.ToString();
            //format is a little bit different to keep clear visibility
            return base.ToLogFileString() + $"\t{Properties.Resources.OpcMaxValuesPerNode}: {maxValues}\n{string.Format("\t{0}: {1}\n", Properties.Resources.OpcReturnBounds, ReturnBounds)}";
        }
    }

    /// <summary>
    /// Processed history read record that adds the processing interval, the aggregation mode and
    /// the data quality options.
    /// </summary>
    [DataContract]
    public class OpcHistoryProceedRequestLogMessage : OpcRequestLogMessage
    {
        public OpcHistoryProceedRequestLogMessage(
            string sessionId,
            string sessionOwner,
            string nodeId,
            DateTime requestedRangeStart,
            DateTime requestedRangeStop,
            double processingInterval,
            bool useServerCapabilitiesDefaults,
            bool treatUncertainAsBad,
            byte percentDataBad,
            byte percentDataGood,
            bool useSlopedExtrapolation,
            string aggregationMode,
            string message,
            OpcRequestStatusCode statusCode)
            : base(
                OpcRequestType.HistoryProceed,
                sessionId,
                sessionOwner,
                nodeId,
                requestedRangeStart,
                requestedRangeStop,
                message,
                statusCode)
        {
            ProcessingInterval = processingInterval;
            UseServerCapabilitiesDefaults = useServerCapabilitiesDefaults;
            TreatUncertainAsBad = treatUncertainAsBad;
            PercentDataBad = percentDataBad;
            PercentDataGood = percentDataGood;
            UseSlopedExtrapolation = useSlopedExtrapolation;
            AggregationMode = aggregationMode;
        }

        [DataMember]
        public double ProcessingInterval { get; set; }

        [DataMember]
        public bool UseServerCapabilitiesDefaults { get; set; }

        [DataMember]
        public bool TreatUncertainAsBad { get; set; }

        [DataMember]
        public byte PercentDataBad { get; set; }

        [DataMember]
        public byte PercentDataGood { get; set; }

        [DataMember]
        public bool UseSlopedExtrapolation { get; set; }

        /// <summary>
        /// Although this property is private, DataMember still makes the serializer include it;
        /// outside the class it shows only through the two string methods.
        /// </summary>
        [DataMember]
        string AggregationMode { get; set; }

        public override string ToString()
        {
            // These lines end with \r\n while the base lines end with \n, and the final line has
            // no terminator.
            return base.ToString() + $"{Properties.Resources.OpcAggregationMode}: {AggregationMode}\r\n{string.Format("{0}: {1}\r\n", Properties.Resources.OpcProcessingInterval, ProcessingInterval)}{string.Format("{0}: {1}\r\n", Properties.Resources.OpcUseCapabilities, UseServerCapabilitiesDefaults)}{string.Format("{0}: {1}\r\n", Properties.Resources.OpcUncertainAsBad, TreatUncertainAsBad)}{string.Format("{0}: {1}\r\n", Properties.Resources.OpcPercentBad, PercentDataBad)}{string.Format("{0}: {1}\r\n", Properties.Resources.OpcPercentGood, PercentDataGood)}{string.Format("{0}: {1}", Properties.Resources.OpcUseSlopedExtrapolation, UseSlopedExtrapolation)}";
        }

        public override string ToLogFileString()
        {
            //format is a little bit different to keep clear visibility
            return base.ToLogFileString() + $"\t{Properties.Resources.OpcAggregationMode}: {AggregationMode}\r\n{string.Format("\t{0}: {1}\r\n", Properties.Resources.OpcProcessingInterval, ProcessingInterval)}{string.Format("\t{0}: {1}\r\n", Properties.Resources.OpcUseCapabilities, UseServerCapabilitiesDefaults)}{string.Format("\t{0}: {1}\r\n", Properties.Resources.OpcUncertainAsBad, TreatUncertainAsBad)}{string.Format("\t{0}: {1}\r\n", Properties.Resources.OpcPercentBad, PercentDataBad)}{string.Format("\t{0}: {1}\r\n", Properties.Resources.OpcPercentGood, PercentDataGood)}{string.Format("\t{0}: {1}", Properties.Resources.OpcUseSlopedExtrapolation, UseSlopedExtrapolation)}";
        }
    }

    /// <summary>
    /// At-time history read record. It keeps only the count of requested times, and the time range
    /// is their span.
    /// </summary>
    [DataContract]
    public class OpcHistoryAtTimeRequestLogMessage : OpcRequestLogMessage
    {
        /// <summary>
        /// The base range is the earliest and the latest requested time. Min and Max throw on an
        /// empty list, so at least one time must be given, e.g. three times yield a range from the
        /// earliest to the latest and a count of 3.
        /// </summary>
        public OpcHistoryAtTimeRequestLogMessage(
            string sessionId,
            string sessionOwner,
            string nodeId,
            System.Collections.Generic.List<DateTime> requestedTimes,
            string message,
            OpcRequestStatusCode statusCode)
            : base(
                OpcRequestType.HistoryAtTime,
                sessionId,
                sessionOwner,
                nodeId,
                requestedTimes.Min(),
                requestedTimes.Max(),
                message,
                statusCode)
        {
            RequestedTimesCount = requestedTimes.Count;
        }

        [DataMember]
        public int RequestedTimesCount { get; set; }

        public override string ToString()
        {
            // The resource text serves as the format string, with the count as its only argument.
            return base.ToString() + string.Format(Properties.Resources.OpcReqTimes, RequestedTimesCount);
        }

        public override string ToLogFileString()
        {
            return base.ToLogFileString() + string.Format(Properties.Resources.OpcReqTimes, RequestedTimesCount);
        }
    }

    /// <summary>
    /// Server event record, stamped with the local time when it is created and Info unless another
    /// code is given.
    /// </summary>
    [DataContract]
    public class OpcServerLogMessage
    {
        public enum ServerStatusCode
        {
            Info,
            Warning,
            Failed
        };

        public OpcServerLogMessage(string message, ServerStatusCode statusCode = ServerStatusCode.Info)
        {
            Stamp = DateTime.Now;
            Message = message;
            StatusCode = statusCode;
        }

        [DataMember]
        public DateTime Stamp { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public ServerStatusCode StatusCode { get; set; }
    }
}
