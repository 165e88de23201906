using System.Runtime.Serialization;
using System.Xml;
using qualelia.HD.Common;

// NOTE - pieces that describe a backup target, removal strategy, etc
// should be in hdCommon for easy access and storage.

namespace qualelia.HD.Common
{
    /// <summary>
    /// Describes a single backup target.
    /// </summary>
    [DataContract]
    public class BackupAttachment
    {
        [DataMember]
        public BackupInfo Backup;
        [DataMember]
        public string Destination;
        [DataMember]
        public bool DestinationEnabled;

        // Private default constructor.
        private BackupAttachment()
        {
            // Only used by LoadFromXml, which overwrites Backup and Destination.
            Destination = "";
            Backup = new BackupInfo();
            DestinationEnabled = false;
        }

        /// <summary>
        ///   Create an attachment out of the completed backup object.
        /// </summary>
        /// <param name="backup">Backup to attach.</param>
        public BackupAttachment(BackupInfo backup, HdStoreConfig cfgDest)
        {
            // Only the destination's name and enabled flag are kept, not the config object itself.
            this.Backup = backup;
            this.Destination = cfgDest.Name;            
            this.DestinationEnabled = cfgDest.Enabled;
        }

        /// <summary>
        ///   Load backup attachment from XML.
        /// </summary>
        public static BackupAttachment LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            BackupAttachment attach = new BackupAttachment();
            if (outerTag)
                xmlIn = xmlIn["Attachment"];

            // Backup fields are read from the same element level as Destination, with no nested
            // BackupInfo element and no origin config.
            attach.Backup = BackupInfo.LoadFromXml(xmlIn, false, false);
            // DestinationEnabled is not stored in XML, so a loaded attachment always has it false.
            attach.Destination = XmlHelper.LoadElementString(xmlIn, "Destination", "");
            return attach;
        }

        /// <summary>
        ///   Save backup attachment to XML.
        /// </summary>
        public void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("Attachment");
            // Same flat layout as LoadFromXml: origin and outer tag are both off.
            Backup.SaveToXml(xmlOut, false, false);
            XmlHelper.AddElement(xmlOut, "Destination", Destination);
            if (outerTag)
                xmlOut.WriteEndElement();
        }
    }
}
