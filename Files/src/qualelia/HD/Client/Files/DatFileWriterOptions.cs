/*
 * Holds DAT file writer options and converts them to and from XML. Save writes one element per
 * option, plus a Field element per DatFileInfoField in hdcfg, optionally wrapped in a
 * DatFileWriterOptions element. Load reads the same element names, so using the same isRootNode
 * for both lets saved options load back. Load starts from constructor defaults, so missing
 * elements keep those values.
 */
using qualelia.HD.Common;
using System.Collections.Generic;
using System.Xml;

namespace qualelia.HD.Client.Files
{
    /// <summary>
    /// DAT file writer options
    /// </summary>
    public class hdcfi
    {
        public Bitrate bc;
        public int bd;
        public bool hdcfc;
        public bool hdcfd;
        public int hdcfe;
        public string hdcff;
        public List<DatFileInfoField> hdcfg;

        public hdcfi()
        {
            bd = 0;
            hdcfc = false;
            bc = Bitrate.Zero;
            hdcfd = false;
            hdcfe = 8190;
            hdcff = "DAT info";
            hdcfg = new List<DatFileInfoField>();
        }


        /// <summary>
        /// Save to XML
        /// </summary>
        /// <param name="writer">XmlWriter to use </param>
        /// <param name="isRootNode">Write the options inside their own root node</param>
        public void Save(XmlWriter writer, bool isRootNode)
        {
            // With isRootNode set, the options go inside their own element, which Load then finds
            // as a child of the node it is given.
            if (isRootNode)
            {
                writer.WriteStartElement("DatFileWriterOptions");
            }

            XmlHelper.AddElement(writer, "DataCap", bc.Bps);
            XmlHelper.AddElement(writer, "ModuleOffset", bd);
            XmlHelper.AddElement(writer, "ImportFields", hdcfd);
            XmlHelper.AddElement(writer, "EraseOverlap", hdcfc);
            XmlHelper.AddElement(writer, "FieldModuleName", hdcff);
            XmlHelper.AddElement(writer, "FieldModuleNumber", hdcfe);

            // Each field becomes a Field element holding Key, ChanNr and ChanName, in list order.
            foreach (DatFileInfoField field in hdcfg)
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
        public static hdcfi Load(XmlNode node, bool isRootNode)
        {
            var result = new hdcfi();

            if (isRootNode)
            {
                // If the element is missing, the default options are returned.
                node = node["DatFileWriterOptions"];
                if (node == null)
                {
                    return result;
                }
            }

            // DataCap is the only element whose fallback is the literal 0 rather than the current
            // default, and its double is narrowed to float for Bitrate.
            result.bc = new Bitrate((float)XmlHelper.LoadElementDouble(node, "DataCap", 0));
            result.bd = XmlHelper.LoadElementInt(node, "ModuleOffset", result.bd);
            result.hdcfd = XmlHelper.LoadElementBool(node, "ImportFields", result.hdcfd);
            result.hdcfc = XmlHelper.LoadElementBool(node, "EraseOverlap", result.hdcfc);
            result.hdcff = XmlHelper.LoadElementString(node, "FieldModuleName", result.hdcff);
            result.hdcfe = XmlHelper.LoadElementInt(node, "FieldModuleNumber", result.hdcfe);

            // The child:: axis selects only direct Field children, so deeper Field elements are
            // ignored. Fields are appended to the constructor's empty list in document order.
            foreach (XmlNode nodeField in node.SelectNodes("child::Field"))
            {
                var field = new DatFileInfoField();
                field.Key = XmlHelper.LoadElementString(nodeField, "Key", field.Key);
                field.ChannelNumber = XmlHelper.LoadElementInt(nodeField, "ChanNr", field.ChannelNumber);
                field.ChannelName = XmlHelper.LoadElementString(nodeField, "ChanName", field.ChannelName);
                result.hdcfg.Add(field);
            }

            return result;
        }
    }
}
