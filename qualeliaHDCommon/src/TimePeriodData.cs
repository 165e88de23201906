/*
 * Defines serializable reader responses for time periods. The base response holds one ordered
 * chunk of periods, plus a store name, a configuration name, a completion flag, error text and a
 * total count. The derived response carries a collection of info fields instead of periods. It
 * always hands the base an empty period list, so its payload lives only in that collection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{

    [DataContract]
    public class TimePeriodInfoFieldResponse : TimePeriodRequestResponse
    {
        [DataMember]
        public TimePeriodInfoFieldCollection timePeriodInfoFieldCollection;

        /// <summary>
        /// Data starts as a new empty list, so it is non-null but empty unless a caller assigns it
        /// later.
        /// </summary>
        public TimePeriodInfoFieldResponse(int requestId, TimePeriodInfoFieldCollection timePeriodInfoFieldCollection, string storeName, string timePeriodConfigName, int order = 0, bool final = false, string error = "", int totalCount = 0)
            : base(requestId, new List<TimePeriod>(), storeName, timePeriodConfigName, order, final, error, totalCount)
        {
            this.timePeriodInfoFieldCollection = timePeriodInfoFieldCollection;
        }

        public TimePeriodInfoFieldCollection TimePeriodInfoFieldCollection
        {
            get { return timePeriodInfoFieldCollection; }
            set { timePeriodInfoFieldCollection = value; }
        }
    }

    [DataContract]
    public class TimePeriodRequestResponse : HdReaderResponse, IOrdered
    {
        [DataMember]
        public int order;
        [DataMember]
        public List<TimePeriod> data;
        [DataMember]
        private bool final = false;
        [DataMember]
        private string timePeriodName;
        [DataMember]
        private string storeName;
        [DataMember]
        private string error;
        [DataMember]
        public int TotalCount;

        /// <summary>
        /// error defaults to an empty string rather than null, so a response built without an error
        /// reports "" from Error.
        /// </summary>
        public TimePeriodRequestResponse(int requestId, List<TimePeriod> data, string storeName, string timePeriodConfigName, int order = 0, bool final = false, string error = "", int totalCount = 0)
            : base(requestId)
        {
            this.order = order;
            this.data = data;
            this.final = final;
            this.storeName = storeName;
            this.timePeriodName = timePeriodConfigName;
            this.error = error;
            this.TotalCount = totalCount;
        }
        /// <summary>
        /// Only the 4 bytes of the order value are counted; periods, names, error and TotalCount
        /// are ignored, so the result stays 4 however much data is carried.
        /// </summary>
        public override int ByteSize
        {
            get
            {
                return 4; // order  
            }
        }
        /// <summary>
        /// Returns just the stored flag; a non-empty Error does not make it true.
        /// </summary>
        public bool Final
        {
            get
            {
                return final;
            }
            set
            {
                final = value;
            }
        }
        public string StoreName
        {
            get
            {
                return storeName;
            }
            set
            {
                storeName = value;
            }
        }
        public string TimePeriodConfigName
        {
            get
            {
                return timePeriodName;
            }
            set
            {
                timePeriodName = value;
            }
        }
        /// <summary>
        /// Has no setter, so the error text is fixed once constructed.
        /// </summary>
        public string Error
        {
            get
            {
                return error;
            }
        }
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }
        public List<TimePeriod> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
    }
}
