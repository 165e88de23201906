/*
 * Settings for writing DAT data, round-tripped through XML. Save writes one element per setting
 * plus a Field element per info field. Load reads the same names back and keeps the constructor
 * default for any missing element, so the element names in both methods must stay in step.
 */
using System.Collections.Generic;
using System.Xml;
using qualelia.nordaVo;
using qualelia.HD.Common;
using qualelia.HD.Client.Files;

public class DatFileWriterOptions
{
    /// <summary>
    /// These defaults are also what Load keeps when an element is absent (except DataCap).
    /// </summary>
    public DatFileWriterOptions()
    {
        this.m_nModuleOffset = 0;
        this.m_bEraseOverlap = false;
        this.m_nBitrate = Bitrate.Zero;
        this.m_bImportFields = false;
        this.FieldModuleNumber = 8190;
        this.FieldModuleName = @"DAT info";
        this.listInfoFields = new List<DatFileInfoField>();
    }

    //*** class data
    public Bitrate m_nBitrate;
    public int m_nModuleOffset;
    public bool m_bEraseOverlap;
    public bool m_bImportFields;
    public int FieldModuleNumber;
    public string FieldModuleName;

    public List<DatFileInfoField> listInfoFields;


    public void Save(XmlWriter xmlwrit, bool writeTopElement)
    {
        // With writeTopElement false, the elements go into whatever element the caller has open;
        // this matches Load with loadTopElement false.
        if (writeTopElement)
            xmlwrit.WriteStartElement("DatFileWriterOptions");

        // The bitrate is stored as its Bps value, widened to double.
        XmlHelper.AddElement(xmlwrit, "DataCap", (double)this.m_nBitrate.Bps);
        XmlHelper.AddElement(xmlwrit, "ModuleOffset", this.m_nModuleOffset);
        XmlHelper.AddElement(xmlwrit, "ImportFields", this.m_bImportFields);
        XmlHelper.AddElement(xmlwrit, "EraseOverlap", this.m_bEraseOverlap);
        XmlHelper.AddElement(xmlwrit, "FieldModuleName", this.FieldModuleName);
        XmlHelper.AddElement(xmlwrit, "FieldModuleNumber", this.FieldModuleNumber);

        foreach (var field in this.listInfoFields)
        {
            xmlwrit.WriteStartElement("Field");

            XmlHelper.AddElement(xmlwrit, "Key", field.Key);
            XmlHelper.AddElement(xmlwrit, "ChanNr", field.ChannelNumber);
            XmlHelper.AddElement(xmlwrit, "ChanName", field.ChannelName);

            xmlwrit.WriteEndElement();
        }

        if (writeTopElement)
            xmlwrit.WriteEndElement();
    }

    static public DatFileWriterOptions Load(XmlNode loadNode, bool loadTopElement)
    {
        DatFileWriterOptions dfwo = new DatFileWriterOptions();

        // The node must then have a DatFileWriterOptions child; XmlNode's indexer returns null
        // when it has none.
        if (loadTopElement)
            loadNode = loadNode["DatFileWriterOptions"];

        // DataCap falls back to 0.0 rather than to the current bitrate, and is narrowed to float.
        dfwo.m_nBitrate = new Bitrate((float)XmlHelper.LoadElementDouble(loadNode, "DataCap", 0.0));
        dfwo.m_nModuleOffset = XmlHelper.LoadElementInt(loadNode, "ModuleOffset", dfwo.m_nModuleOffset);
        dfwo.m_bImportFields = XmlHelper.LoadElementBool(loadNode, "ImportFields", dfwo.m_bImportFields);
        dfwo.m_bEraseOverlap = XmlHelper.LoadElementBool(loadNode, "EraseOverlap", dfwo.m_bEraseOverlap);
        dfwo.FieldModuleName = XmlHelper.LoadElementString(loadNode, "FieldModuleName", dfwo.FieldModuleName);
        dfwo.FieldModuleNumber = XmlHelper.LoadElementInt(loadNode, "FieldModuleNumber", dfwo.FieldModuleNumber);

        // Each direct Field child adds one entry, in document order; duplicates are kept.
        foreach (XmlNode field in loadNode.SelectNodes("child::Field"))
        {
            var InfoField = new DatFileInfoField();
            InfoField.Key = XmlHelper.LoadElementString(field, "Key", InfoField.Key);
            InfoField.ChannelNumber = XmlHelper.LoadElementInt(field, "ChanNr", InfoField.ChannelNumber);
            InfoField.ChannelName = XmlHelper.LoadElementString(field, "ChanName", InfoField.ChannelName);

            dfwo.listInfoFields.Add(InfoField);
        }



        return dfwo;
    }
}
