using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSegmentInfo: IEquatable<HdSegmentInfo>
    {
        [DataMember]
        private long id;
        [DataMember]
        private byte level;
        [DataMember]
        private TimeRangeUtc range;

        /// <summary>
        /// Without a level argument, Level is 0.
        /// </summary>
        public HdSegmentInfo(long id, TimeRangeUtc range)
        {
            this.id = id;
            this.range = range;
        }

        public HdSegmentInfo(long id, TimeRangeUtc range, byte level)
        {
            this.id = id;
            this.range = range;
            this.level = level;
        }
        /// <summary>
        /// Unique segment identifier.
        /// The numeric value of the file name 
        /// </summary>
        public long Id
        {
            get { return id; }
        }
        /// <summary>
        /// file name of the segment. THe file name is the value in hex, prefixed with zeroes
        /// </summary>
        public string FileName
        {
            // Upper-case hex, padded to at least 8 digits: 255 gives "000000FF", and longer values
            // keep all their digits.
            get { return id.ToString("X8", CultureInfo.InvariantCulture.NumberFormat); }
        }

        /// <summary>
        /// Zip level, corresponds to the compression level of Bufwriter2 
        /// </summary>
        public byte Level
        {
            get { return level; }
        }

        public TimeRangeUtc Range
        {
            get { return range; }
        }

        public DateTime Start
        {
            get { return range.StartTimeLocal; }
        }

        public DateTime Stop
        {
            get { return range.StopTimeLocal; }
        }

        public override int GetHashCode()
        {
            // The hash uses only the range, while Equals requires both id and range, so equal
            // objects hash alike. Level takes no part in equality.
            return range.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HdSegmentInfo);
        }

        public bool Equals(HdSegmentInfo other)
        {
            return other != null && id.Equals(other.id) && range.Equals(other.range);
        }
    }

}
