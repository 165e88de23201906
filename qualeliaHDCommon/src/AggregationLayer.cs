/*
 * Holds an aggregation time span as a tick count in Tb, shows it as a readable duration, compares
 * layers only by that count, and writes or reads it as a single "Tb" XML element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class AggregationLayer : IEquatable<AggregationLayer>
    {
        /// <summary>
        /// Tb is read as TimeSpan ticks (100 ns units); equality and hashing use only this value.
        /// </summary>
        [DataMember]
        public long Tb { get; set; }

        public AggregationLayer(long tb)
        {
            Tb = tb;
        }
        public string DisplayString
        {
            get
            {
                var time = TimeSpan.FromTicks(Tb);
                var r = "";
                if (time.Days > 0)
                {
                    r = time.Days.ToString() + " " + Properties.Resources.DurationDays + " ";
                    // If the span is whole days, only the day count is returned. For example, two
                    // days gives "2 " plus the day label, while two days and three hours goes on
                    // to add "03:00:00.000".
                    if (time.Ticks == TimeSpan.FromDays(time.Days).Ticks)//full days => done
                        return r;
                }

                // The hh format only shows hours within a day, so any days come from r; 90 minutes
                // gives "01:30:00.000".
                return r + time.ToString(@"hh\:mm\:ss\.fff");
            }
        }

        public override string ToString()
        {
            return DisplayString;
        }

        public override bool Equals(object obj)
        {
            // The "as" cast turns any other type into null, which compares unequal.
            return Equals(obj as AggregationLayer);
        }

        public bool Equals(AggregationLayer other)
        {
            if (other == null)
                return false;
            return Tb == other.Tb;
        }

        public void SaveToXml(XmlWriter xmlOut)
        {
            XmlHelper.AddElement(xmlOut, "Tb", Tb);
        }

        public static AggregationLayer LoadFromXml(XmlNode xmlIn)
        {
            return new AggregationLayer(XmlHelper.LoadElementLong(xmlIn, "Tb", 0L));
        }

        public override int GetHashCode()
        {
            return Tb.GetHashCode();
        }
    }
}
