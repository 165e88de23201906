using qualelia.HD.Common;
using System.Collections.Generic;
using System.Xml;

namespace qualelia.HD.Client.Files
{
    /// <summary>
    /// DAT file writer options
    /// </summary>
    public class DatFileWriterOptions
    {
        public Bitrate DataCap;
        public int ModuleOffset;
        public bool EraseOverlap;
        public bool ImportFieldsFromSourceData;
        public int FieldModuleNumber;
        public string FieldModuleName;
        public List<DatFileInfoField> FieldsToRead;

        public DatFileWriterOptions()
        {
            ModuleOffset = 0;
            EraseOverlap = false;
            DataCap = Bitrate.Zero;
            ImportFieldsFromSourceData = false;
            // This default module number and name are used when imported info fields need a target
            // module.
            FieldModuleNumber = 8190;
            FieldModuleName = "DAT info";
            FieldsToRead = new List<DatFileInfoField>();
        }


        /// <summary>
        /// Save to XML
        /// </summary>
        /// <param name="writer">XmlWriter to use </param>
        /// <param name="isRootNode">Write the options inside their own root node</param>
        public void Save(XmlWriter writer, bool isRootNode)
        {
            if (isRootNode)
            {
                // The element names here must match those read in Load. ImportFieldsFromSourceData
                // is stored as "ImportFields", and the channel fields as "ChanNr" and "ChanName".
                writer.WriteStartElement("DatFileWriterOptions");
            }

            XmlHelper.AddElement(writer, "DataCap", DataCap.Bps);
            XmlHelper.AddElement(writer, "ModuleOffset", ModuleOffset);
            XmlHelper.AddElement(writer, "ImportFields", ImportFieldsFromSourceData);
            XmlHelper.AddElement(writer, "EraseOverlap", EraseOverlap);
            XmlHelper.AddElement(writer, "FieldModuleName", FieldModuleName);
            XmlHelper.AddElement(writer, "FieldModuleNumber", FieldModuleNumber);

            // Fields are written as repeated Field elements directly under the options node, with
            // no wrapper list element.
            foreach (DatFileInfoField field in FieldsToRead)
            {
                writer.WriteStartElement("Field");
                XmlHelper.AddElement(writer, "Key", field.Key);
                XmlHelper.AddElement(writer, "ChanNr", field.ChannelNumber);
                XmlHelper.AddElement(writer, "ChanName", field.ChannelName);
                writer.WriteEndElement();
            }

            if (isRootNode)
            {
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads DAT file writer options from an XML node
        /// </summary>
        /// <param name="node">Xml node</param>
        /// <param name="isRootNode">It is a root node or a child of an other node</param>
        /// <returns>Returns the loaded options</returns>
        public static DatFileWriterOptions Load(XmlNode node, bool isRootNode)
        {
            var result = new DatFileWriterOptions();

            if (isRootNode)
            {
                // If the element is missing, node becomes null, and the loads below then depend on
                // XmlHelper's handling of null.
                node = node["DatFileWriterOptions"];
            }

            // DataCap is saved in bits per second and reloaded through float, so very large values
            // can lose precision.
            result.DataCap = new Bitrate((float)XmlHelper.LoadElementDouble(node, "DataCap", 0));
            result.ModuleOffset = XmlHelper.LoadElementInt(node, "ModuleOffset", result.ModuleOffset);
            result.ImportFieldsFromSourceData = XmlHelper.LoadElementBool(node, "ImportFields", result.ImportFieldsFromSourceData);
            result.EraseOverlap = XmlHelper.LoadElementBool(node, "EraseOverlap", result.EraseOverlap);
            result.FieldModuleName = XmlHelper.LoadElementString(node, "FieldModuleName", result.FieldModuleName);
            result.FieldModuleNumber = XmlHelper.LoadElementInt(node, "FieldModuleNumber", result.FieldModuleNumber);

            // Only direct Field children are read, which matches the flat layout Save writes.
            foreach (XmlNode nodeField in node.SelectNodes("child::Field"))
            {
                var field = new DatFileInfoField();
                field.Key = XmlHelper.LoadElementString(nodeField, "Key", field.Key);
                field.ChannelNumber = XmlHelper.LoadElementInt(nodeField, "ChanNr", field.ChannelNumber);
                field.ChannelName = XmlHelper.LoadElementString(nodeField, "ChanName", field.ChannelName);
                result.FieldsToRead.Add(field);
            }

            return result;
        }
    }
}
