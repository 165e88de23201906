/*
 * Extends the segment request with a measurement location. The text before the first '.' is read
 * as a numeric location id, and the rest is read as the location name.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class LengthSegmentRequest : HdSegmentRequest
    {
        /// <summary>
        /// Measurement location, if signal type is length of measurement. E.g. "1 Hauptsignal\001 vorn" links", with leading measurement number
        /// </summary>
        [DataMember]
        public string Location;

        public LengthSegmentRequest(string storeName, string location, string signalId, TimeRangeUtc range)
            : base(storeName, signalId, range)
        {
            Location = location;
        }

        public LengthSegmentRequest(UncPath storePath, string location, string signalId, TimeRangeUtc range)
            : base(storePath, signalId, range)
        {
            Location = location;
        }

        public int LocationId
        {
            get
            {
                int i = -1;
                // For "12. Front" the dot is at index 2, so "12" is parsed to 12. Without a dot i
                // stays -1. A null Location or a non-numeric prefix lands in the catch and also
                // gives -1.
                try
                {
                    i = Location.IndexOf('.');
                    if (i >= 0)
                        i = int.Parse(Location.Substring(0, i));
                }
                catch
                {
                    i = -1;
                }
                return i;
            }
        }

        public string LocationName
        {
            get
            {
                string s = null;
                try
                {
                    // With no dot, IndexOf returns -1, so Substring(0) yields the whole Location.
                    // For "12. Front" the result is " Front" with its leading space kept. A null
                    // Location gives null through the catch.
                    int i = Location.IndexOf('.');
                    s = Location.Substring(i + 1);
                }
                catch
                {
                    s = null;
                }
                return s;
            }
        }
    }

}
