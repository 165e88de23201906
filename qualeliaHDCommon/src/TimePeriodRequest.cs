/*
 * Requests the time periods of one configuration in a store over a time range, with a result limit
 * and a mode stored as its int value.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class TimePeriodRequest : HdReaderRequest
    {
        [DataMember]
        public string StoreName;
        [DataMember]
        public string TimePeriodConfigName;
        [DataMember]
        public TimeRangeUtc Range;
        [DataMember]
        public int MaxResults;
        [DataMember]
        public int Mode;


        public TimePeriodRequest(int requestId, string storeName, string timePeriodConfigName, RequestMode mode, TimeRangeUtc range, int maxResults) :
            base(requestId)
        {
            Range = range;
            StoreName = storeName;
            TimePeriodConfigName = timePeriodConfigName;
            MaxResults = maxResults;
            Mode = (int)mode;
        }


        /// <summary>
        /// Leaves every member at its default, for derived requests that set only their own fields.
        /// </summary>
        protected TimePeriodRequest(int requestId) :
            base(requestId)
        {
        }


        public RequestMode RequestMode
        {
            get
            {
                return (RequestMode)Mode;
            }
        }
    }
}
