using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// A message from or about the HD server.
    /// </summary>
    [DataContract]
    public class HdLogEntry : IComparable<HdLogEntry>, IEquatable<HdLogEntry>
    {
        /// <summary>
        /// The type of the log entry.
        /// </summary>
        [DataMember]
        private int type;
        /// <summary>
        /// The stamp for the log entry.
        /// </summary>
        [DataMember]
        private DateTime stamp;
        /// <summary>
        /// The origin of the log entry.
        /// </summary>
        [DataMember]
        private string source;
        /// <summary>
        /// The body of the log entry.
        /// </summary>
        [DataMember]
        private string message;
        /// <summary>
        /// Repeat index for the message; it grows each time the repeat count of a message rises and
        /// breaks ties between equal stamps.
        /// </summary>
        [DataMember]
        private int counter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HdLogEntry(int type, DateTime stamp, string source, string message, int counter)
        {
            this.type = type;
            this.stamp = stamp;
            this.source = source;
            this.message = message;
            this.counter = counter;
        }

        public int Type
        {
            get { return type; }
        }

        public DateTime Stamp
        {
            get { return stamp; }
        }

        public string Source
        {
            get { return source; }
        }

        public string Message
        {
            get { return message; }
        }

        public int Counter
        {
            get { return counter; }
        }

        /// <summary>
        /// Orders by stamp, then by counter; type, source and message do not take part, so two
        /// entries can compare as 0 without being Equal.
        /// </summary>
        public int CompareTo(HdLogEntry other)
        {
            // first, order by time
            int result = stamp.CompareTo(other.stamp);
            if (result == 0)
            {
                // if time is equal, order by the index value
                // (index increases with every new log entry about message repeat count increase)
                return counter.CompareTo(other.counter);
            }
            else
                return result;
        }

        /// <summary>
        /// Equals is not paired with a GetHashCode override, so hashed collections still use
        /// reference identity.
        /// </summary>
        public bool Equals(HdLogEntry other)
        {
            return 
                other != null &&
                other.type == type &&
                other.stamp == stamp &&
                other.source == source &&
                other.message == message &&
                other.counter == counter;
        }
    }
}
