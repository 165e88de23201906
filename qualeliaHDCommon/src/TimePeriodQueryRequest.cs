/*
 * Requests time periods that match a multi-store query, and cancels an earlier time period request
 * by id. The request mode and sort order are kept as ints in the data contract and cast back by
 * properties, so the serialized form carries their numeric values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class TimePeriodQueryRequest : HdReaderRequest
    {
        [DataMember]
        public MultiHdQuery Query;
        [DataMember]
        public int MaxResults;
        [DataMember]
        public int Mode;
        [DataMember]
        private int sortOrder;
        [DataMember]
        private List<string> infoFieldsFilter;
        [DataMember]
        private bool excludeAttached;
        [DataMember]
        public bool OnlyInfoFields;
        [DataMember]
        public bool QueryTotalCount;


        /// <summary>
        /// This shorter overload forwards all arguments with excludeAttached set to false.
        /// </summary>
        public TimePeriodQueryRequest(int requestId, RequestMode mode, MultiHdQuery query, int maxResults, List<string> infoFieldsFilter, HdSortOrder sortOrder, bool onlyInfoFields = false, bool queryTotalCount = false):
            this(requestId, mode, query, maxResults, infoFieldsFilter, sortOrder, false, onlyInfoFields, queryTotalCount)
        {
        }


        // no deep copy of arguments is made
        public TimePeriodQueryRequest(int requestId, RequestMode mode, MultiHdQuery query, int maxResults, List<string> infoFieldsFilter, HdSortOrder sortOrder, bool excludeAttached, bool onlyInfoFields = false, bool queryTotalCount = false):
            base(requestId)
        {
            MaxResults = maxResults;
            Mode = (int) mode;
            Query = query;
            SortOrder = sortOrder;
            InfoFieldsFilter = infoFieldsFilter;
            this.excludeAttached = excludeAttached;
            OnlyInfoFields = onlyInfoFields;
            QueryTotalCount = queryTotalCount;
        }


        public RequestMode RequestMode
        {
            // Casts the stored int back to the enum; a value with no matching RequestMode member
            // still casts without error.
            get { return (RequestMode)Mode; }
        }


        public HdSortOrder SortOrder
        {
            get { return (HdSortOrder) sortOrder; }
            // Stores the enum's numeric value, which is what gets serialized.
            set { sortOrder = (int) value; }
        }


        public List<string> InfoFieldsFilter
        {
            get { return infoFieldsFilter; }
            set { infoFieldsFilter = value; }
        }


        public bool ExcludeAttached
        {
            get { return excludeAttached; }
        }
    }


    [DataContract]
    public class TimePeriodCancelRequest : TimePeriodRequest
    {
        [DataMember]
        public int CancelId;


        /// <summary>
        /// Uses the protected base constructor, so StoreName, TimePeriodConfigName and Range stay
        /// unset and MaxResults and Mode stay 0. Only CancelId identifies the target request.
        /// </summary>
        public TimePeriodCancelRequest(int requestId, int cancelId) :
            base(requestId)
        {
            CancelId = cancelId;
        }
    }
}
