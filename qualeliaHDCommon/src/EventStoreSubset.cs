/*
 * Describes a subset of an event store by store name, optional event ids and optional info field
 * filters, and compares two such subsets without regard to element order. The constructor copies
 * both sequences into new lists and keeps null as null. SignalIds exposes the same list object as
 * EventIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
    [DataContract]
    public class EventStoreSubset : IEquatable<EventStoreSubset>
    {
        [DataMember]
        public string StoreName;
        [DataMember]
        public List<string> EventIds;
        [DataMember]
        public List<InfoFieldFilter> Filters;


        public EventStoreSubset(string storeName, IEnumerable<string> eventIds, IEnumerable<InfoFieldFilter> filters)
        {
            StoreName = storeName;
            EventIds = eventIds == null ? null : new List<string>(eventIds);
            Filters = filters == null ? null : new List<InfoFieldFilter>(filters);
        }


        public List<string> SignalIds => EventIds;

        public bool Equals(EventStoreSubset other)
        {
            if (other == null || StoreName != other.StoreName)
            {
                return false;
            }

            // Event ids are compared only when at least one side has them, so both null counts as
            // a match. Equal counts plus membership decide the result, so duplicates are not
            // tallied: [a, a, b] equals [a, b, b].
            if (EventIds != null || other.EventIds != null)
            {
                if (EventIds == null || other.EventIds == null)
                {
                    return false;
                }

                if (EventIds.Count != other.EventIds.Count)
                {
                    return false;
                }

                var eventIdSet = new HashSet<string>(EventIds);
                foreach (var eventId in other.EventIds)
                {
                    if (!eventIdSet.Contains(eventId))
                    {
                        return false;
                    }
                }
            }

            if (Filters == null && other.Filters == null)
            {
                return true;
            }

            if (Filters == null || other.Filters == null)
            {
                return false;
            }

            if (Filters.Count != other.Filters.Count)
            {
                return false;
            }

            // Filters are matched with List.Contains, so matching follows InfoFieldFilter's
            // equality, and their order does not matter.
            foreach (var filter in other.Filters)
            {
                if (!Filters.Contains(filter))
                {
                    return false;
                }
            }
            
            return true;
        }
    }
}
