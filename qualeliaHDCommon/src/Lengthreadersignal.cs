/*
 * Describes a length-based signal whose logical type is supplied at construction and whose
 * location comes from its "ML" info string, split at the first dot into a numeric id and a name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class LengthReaderSignal : HdReaderSignal
    {
        [DataMember]
        private LogicalType type;

        [DataMember]
        private HdSegmentText text;

        public LengthReaderSignal(string id, LogicalType type, HdSegmentText text,
            bool active, bool lastConfigured, bool attached)
            : base(id, active, lastConfigured, attached)
        {
            this.type = type;
            this.text = text;
        }

        /// <summary>
        /// Runs after deserialization, so a deserialized signal always has -1 in all three id
        /// numbers, whatever the payload held.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.IdModuleNr = -1;
            this.IdSignalNr = -1;
            this.IdSubSignalNr = -1;
        }

        public static readonly string[] KnownInfoKeys = { "ML" };

        public override LogicalType Type
        {
            get
            {
                return this.type;
            }
        }

        public override HdSegmentText Text
        {
            get
            {
                return this.text;
            }
        }

        public string Location
        {
            get
            {
                // Requires an "ML" entry with at least one value; a null first value becomes an
                // empty string.
                return this.GetInfoStrings("ML")[0] ?? "";
            }
        }

        public int ModPos
        {
            get
            {
                List<int> intFields = this.GetInfoInts("MODPOS");
                if (intFields is { Count: > 0 })
                    return intFields[0];
                return -1;
            }
        }

        /// <summary>
        /// Any failure, including a missing ML entry or a location with no dot, is caught and gives
        /// -1; for example, "7.Line" gives 7.
        /// </summary>
        public Int32 LocationId
        {
            get
            {
                int locationId;
                try
                {
                    var locationFull = Location;
                    int p = locationFull.IndexOf('.');
                    locationId = Int32.Parse(locationFull.Substring(0, p));
                }
                catch
                {
                    locationId = -1;
                }
                return locationId;
            }
        }

        /// <summary>
        /// Returns the trimmed text after the first dot, the whole trimmed string when there is no
        /// dot, and null if reading the location fails.
        /// </summary>
        public string LocationName
        {
            get
            {
                string location;
                try
                {
                    var locationFull = Location;
                    int p = locationFull.IndexOf('.');
                    location = locationFull.Substring(p + 1).Trim();
                }
                catch
                {
                    location = null;
                }
                return location;
            }
        }
    }
}
