/*
 * Carries one batch of detected events for a reader request, along with ordering, completion and
 * error state, and estimates its own transfer size. Both constructors start with order -1, no
 * error, error code 0 and not final. Callers then set Order, Final, Error and ErrorCode as results
 * arrive. One constructor tags the response with a subset id and leaves events null. The other
 * attaches an event list and sets the subset id to -1.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
    /// <summary>
    /// Class with data for a detected event.
    /// </summary>
    [DataContract]
    public class EventResponse : HdReaderResponse, IOrdered
    {
        [DataMember]
        private int subsetId;
        [DataMember]
        private int order;
        [DataMember]
        private bool final;
        [DataMember]
        private string error;
        [DataMember]
        private int errorCode;

        [DataMember]
        private List<EventReaderData> events;

        /// <summary>
        /// Runs before members are read during data contract deserialization, where constructors
        /// are not called. A stream without an order value therefore yields -1 rather than 0.
        /// </summary>
        [OnDeserializing]
        void setDefaultCountryRegion(StreamingContext c)
        {
            order = -1;
        }

        public EventResponse(int requestId, int subsetId) : base(requestId)
        {
            this.subsetId = subsetId;

            order = -1;
            error = null;
            errorCode = 0;
            events = null;
            final = false;
        }


        public EventResponse(int requestId, List<EventReaderData> events) : base(requestId)
        {
            subsetId = -1;

            order = -1;
            error = null;
            errorCode = 0;
            final = false;

            this.events = events;
        }


        public int SubsetId
        {
            get
            {
                return subsetId;
            }
        }

        public List<EventReaderData> Events
        {
            get
            {
                return events;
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

        public bool Final
        {
            get
            {
                // A non-empty error also makes the response final: with final false and error
                // "timeout", Final returns true. An empty error string does not count.
                return (final || (error != null && error.Length > 0));
            }

            set
            {
                final = value;
            }
        }

        public string Error
        {
            get
            {
                return error;
            }

            set
            {
                error = value;
            }
        }

        public int ErrorCode
        {
            get
            {
                return errorCode;
            }

            set
            {
                errorCode = value;
            }
        }

        public override int ByteSize
        {
            get
            {
                // The 13 fixed bytes are three ints (subsetId, order, errorCode at 4 each) plus 1
                // for the bool, added to the error string's calculated size. Null entries in
                // events are skipped.
                int bytes = 13 + ByteSizeCalulator.Calculate(error); // subsetId, order, final, error, errorCode
                if (events != null)
                {
                    foreach (var ev in events)
                    {
                        if (ev != null)
                        {
                            bytes += ev.ByteSize;
                        }
                    }
                }
                return bytes;
            }
        }
    }
}
