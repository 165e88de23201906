/*
 * Holds the description of one backup: where its files live (a UNC path with user and password),
 * which store it came from, the cut and raw time ranges, and optionally the full origin store
 * configuration. It travels in two forms: as a data contract, where all eight fields are members,
 * and as XML, where LoadFromXml reads the same element names that SaveToXml writes. SignalCount
 * and Size are not part of the XML form, so an instance built by LoadFromXml keeps both at 0. The
 * origin and outerTag flags passed to a load must match those used for the save.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
    /// <summary>
    ///   Describes progress of an active backup/restore operation.
    /// </summary>
    [DataContract]
    public class BackupInfo
    {
        [DataMember]
        public UncPath Path;
        [DataMember]
        public string StoreName;            // store configuration name
        [DataMember]
        public HdStoreType StoreType;       // store configuration type
        [DataMember]
        public TimeRangeUtc Range;          // cutting time range (if any)
        [DataMember]
        public TimeRangeUtc RangeRaw;       // raw time range (if cutting time range specified)

        [DataMember]
        public HdStoreConfig OriginConfig;  // store configuration
        [DataMember]
        public int SignalCount;
        [DataMember]
        public long Size;                   // bytes of the backup's files

        // constructor
        public BackupInfo()
        {
            StoreName = "";
            // LoadFromXml fills Dir, User and Pass on this existing Path object rather than
            // creating a new one, so the constructor must always set it.
            Path = new UncPath("");
            StoreType = HdStoreType.Time;
            Range = TimeRangeUtc.Invalid;
            RangeRaw = TimeRangeUtc.Invalid;
            // OriginConfig keeps this empty Time-type configuration whenever LoadFromXml is called
            // with origin set to false.
            OriginConfig = new HdStoreConfig("", HdStoreType.Time);
        }

        /// <summary>
        /// Copies each of the eight data members into a fresh instance, one field at a time.
        /// </summary>
        public BackupInfo Clone()
        {
            BackupInfo origin = new BackupInfo();
            origin.Path = this.Path;
            origin.Range = this.Range;
            origin.RangeRaw = this.RangeRaw;
            origin.StoreName = this.StoreName;
            origin.StoreType = this.StoreType;
            origin.OriginConfig = this.OriginConfig;
            origin.SignalCount = this.SignalCount;
            origin.Size = this.Size;
            return origin;
        }

        /// <summary>
        ///   Load object from xml input stream.
        /// </summary>
        /// <returns>A BackupInfo object.</returns>
        public static BackupInfo LoadFromXml(XmlNode xmlIn, bool origin, bool outerTag)
        {
            BackupInfo info = new BackupInfo();
            // With outerTag the fields are read from inside a BackupInfo child element; otherwise
            // xmlIn itself must hold them.
            if (outerTag)
                xmlIn = xmlIn["BackupInfo"];

            // Load basics
            info.StoreName = XmlHelper.LoadElementString(xmlIn, "Store", "");
            // SaveToXml stores the type as its integer value, so this cast restores it; a missing
            // element yields 0.
            info.StoreType = (HdStoreType)XmlHelper.LoadElementInt(xmlIn, "Type", 0);
            info.Path.Dir = XmlHelper.LoadElementString(xmlIn, "Dir", "");
            info.Path.User = XmlHelper.LoadElementString(xmlIn, "User", "");
            info.Path.Pass = XmlHelper.LoadElementString(xmlIn, "Pass", "");

            // A missing Start or Stop falls back to the matching tick value of
            // TimeRangeUtc.Invalid. The raw pair below is read the same way.
            long start = XmlHelper.LoadElementLong(xmlIn, "Start", TimeRangeUtc.Invalid.StartTicks);
            long stop = XmlHelper.LoadElementLong(xmlIn, "Stop", TimeRangeUtc.Invalid.StopTicks);
            info.Range = new TimeRangeUtc(start, stop, true);

            start = XmlHelper.LoadElementLong(xmlIn, "RawStart", TimeRangeUtc.Invalid.StartTicks);
            stop = XmlHelper.LoadElementLong(xmlIn, "RawStop", TimeRangeUtc.Invalid.StopTicks);
            info.RangeRaw = new TimeRangeUtc(start, stop, true);

            if (origin)
            {
                // Origin is the wrapper element that SaveToXml writes around the store
                // configuration when its own origin flag is set.
                XmlElement nodeOrigin = xmlIn["Origin"];
                info.OriginConfig = HdStoreConfig.LoadFromXml(nodeOrigin, true, false);
            }

            return info;
        }

        /// <summary>
        ///   Save backupinfo to xml output stream.
        /// </summary>
        public void SaveToXml(XmlTextWriter xmlOut, bool origin, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("BackupInfo");
            // engine
            XmlHelper.AddElement(xmlOut, "Store", StoreName);
            XmlHelper.AddElement(xmlOut, "Type", (int)StoreType);
            XmlHelper.AddElement(xmlOut, "Dir", Path.Dir);
            XmlHelper.AddElement(xmlOut, "User", Path.User);
            XmlHelper.AddElement(xmlOut, "Pass", Path.Pass);
            XmlHelper.AddElement(xmlOut, "Start", Range.StartTicks);
            XmlHelper.AddElement(xmlOut, "Stop", Range.StopTicks);
            XmlHelper.AddElement(xmlOut, "RawStart", RangeRaw.StartTicks);
            XmlHelper.AddElement(xmlOut, "RawStop", RangeRaw.StopTicks);
            // The origin configuration goes inside its own Origin element so that LoadFromXml can
            // find it by name next to the flat fields.
            if (origin)
            {
                xmlOut.WriteStartElement("Origin");
                OriginConfig.SaveToXml(xmlOut, true, false);
                xmlOut.WriteEndElement();
            }
            if (outerTag)
                xmlOut.WriteEndElement();
        }
    }
}
