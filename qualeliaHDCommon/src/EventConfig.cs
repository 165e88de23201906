/*
 * Holds a store's event signal configuration and moves it between its data contract form and XML.
 * The XML form carries only the store name and the signals, each in its own EventSignal element
 * under an EventSignals element. The version field travels only through the data contract. The
 * static helpers treat a per-signal info field named EventConfigVersion as the configuration
 * version: SetConfigVersions stamps that field for servers older than version 1, and
 * GetConfigVersion reads back the highest value found.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Serialization;
namespace qualelia.HD.Common
{
    /// <summary>
    /// Event configuration of a store.
    /// </summary>
    [DataContract]
    public class EventConfig : IEquatable<EventConfig>
    {
        public const int EventConfigVersion = 0;
        [DataMember]
        public string StoreName;

        [DataMember]
        public List<EventWriterSignal> Signals;
        #region IHdEvents Members
        /// <summary>
        /// The constructor sets this from EventConfigVersion. A copy received through the data
        /// contract keeps the value it was sent with, because DataContractSerializer does not run
        /// constructors.
        /// </summary>
        [DataMember]
        private int version;
        public int KnownConfigVersion
        {
            get { return version; }
        }
        #endregion

        public EventConfig(string storeName)
        {
            version = EventConfigVersion;
            StoreName = storeName;
            Signals = new List<EventWriterSignal>();
        }

        public bool Equals(EventConfig other)
        {
            // The cheap checks come first. A null other, a different store name or a different
            // signal count returns false before any sorting happens.
            if ((other == null) || (StoreName != other.StoreName) || (Signals.Count != other.Signals.Count))
                return false;

            // Both lists are sorted by Id in place. Equality therefore ignores the order of the
            // signals, but both configs stay reordered afterwards.
            Signals.Sort(delegate(EventWriterSignal x, EventWriterSignal y)
            { return x.Id.CompareTo(y.Id); });
            other.Signals.Sort(delegate(EventWriterSignal x, EventWriterSignal y)
            { return x.Id.CompareTo(y.Id); });
            for (int i = 0; i < Signals.Count; ++i)
            {
                if (!Signals[i].Equals(other.Signals[i] as HdWriterSignal))
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Save the config to an XML stream
        /// </summary>
        /// <param name="xmlOut">The xmlstream</param>
        public void SaveToXml(XmlTextWriter xmlOut)
        {
            Common.XmlHelper.AddElement(xmlOut, "StoreName", StoreName);
            xmlOut.WriteStartElement("EventSignals");
            foreach (EventWriterSignal sig in Signals)
            {
                xmlOut.WriteStartElement("EventSignal");
                sig.SaveToXml(xmlOut);
                xmlOut.WriteEndElement();
            }
            xmlOut.WriteEndElement();
        }

        /// <summary>
        /// Load the config from an XML stream
        /// </summary>
        /// <param name="xmlIn">The xml stream</param>
        /// <returns>The event config</returns>
        public static EventConfig LoadFromXml(XmlNode xmlIn)
        {
            EventConfig config = new EventConfig(Common.XmlHelper.LoadElementString(xmlIn, "StoreName", ""));
            // Without an EventSignals element the config keeps the empty list from the
            // constructor.
            XmlNode node = xmlIn["EventSignals"];
            if (node != null)
            {
                List<EventWriterSignal> signals = new List<EventWriterSignal>();
                foreach (XmlNode child in node.SelectNodes("EventSignal"))
                    signals.Add(EventWriterSignal.LoadFromXml(child));
                config.Signals = signals;
            }
            return config;
        }
        /// <summary>
        /// Only a serverVersion below 1 changes anything: each signal then gets its
        /// EventConfigVersion field set to "0". A null config or a null signal list is left
        /// untouched.
        /// </summary>
        public static void SetConfigVersions(EventConfig config, int serverVersion)
        {
            if (config?.Signals == null) return;
            foreach (EventWriterSignal signal in config.Signals)
            {
                if (serverVersion < 1)
                    signal.TrySetInfoField("EventConfigVersion", 0, "0");
            }
        }

        public static int GetConfigVersion(EventConfig config)
        {
            if (config?.Signals == null) return 0;
            // The maximum starts at 0 and only rises. Signals with no field, a non-numeric value
            // or a negative value never lower it, so fields "0", "2" and one missing field give 2.
            int maxVersion = 0;
            foreach (EventWriterSignal signal in config.Signals)
            {
                string str;
                if (signal.TryGetInfoField("EventConfigVersion", 0, out str))
                {
                    int iVal;
                    if (int.TryParse(str, out iVal))
                    {
                        if (iVal > maxVersion)
                            maxVersion = iVal;
                    }
                }
            }
            return maxVersion;
        }
    }
}
