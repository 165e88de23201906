/*
 * Holds the Y-axis display settings of a graph and round-trips them through XML text. SaveToString
 * writes them with SaveToXml inside an AxisY element, and LoadFromString parses that text, finds
 * the first AxisY element and hands it to LoadFromXml with outerTag false. Clone uses this
 * round-trip, so a field that SaveToXml or LoadFromXml leaves out is not copied. Enum settings are
 * stored as their integer values.
 */
using System.IO;
using System.Xml;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Responsible for saving and loading graph config from Xml texts
    /// </summary>
    public class GraphConfig
    {
        public class AxisY
        {
            public AxisY()
            {
                Scale = ScaleMode.Auto;
                Notation = NotationMode.Auto;
                ManualMax = 10200;
                ManualMin = -10200;
                LayoutMajorStep = 1000;
            }

            public ScaleMode Scale;
            public NotationMode Notation;
            public bool Flipped;
            public bool ShowUnit;
            public bool Logarithmic;
            public double ManualMin;
            public double ManualMax;
            public bool UseLayout;
            public double LayoutStart;
            public double LayoutMajorStep;
            public int LayoutMinorNr;
            public bool LayoutMinorLines;

            /// <summary>
            /// Copies the object by serializing it to text and parsing it back, so the copy is
            /// independent of the source.
            /// </summary>
            public AxisY Clone()
            {
                return LoadFromString(SaveToString());
            }

            /// <summary>
            /// When Scale, Notation and the four flags are all at their defaults, the result is an
            /// empty string whatever the numeric fields hold, and LoadFromString turns empty text
            /// back into a new default AxisY.
            /// </summary>
            public string SaveToString()
            {
                //shortcut if everything is default
                if (Scale == ScaleMode.Auto && Notation == NotationMode.Auto
                    && Flipped == false && ShowUnit == false && Logarithmic == false && UseLayout == false)
                    return "";

                XmlWriterSettings settings = new XmlWriterSettings();
                // Fragment conformance lets the writer produce a bare AxisY element instead of a
                // full document.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                using (StringWriter textBuffer = new StringWriter())
                {
                    using (XmlWriter xmlOut = XmlWriter.Create(textBuffer, settings))
                    {
                        SaveToXml(xmlOut, true);
                        // The writer buffers its output, so without Flush the StringWriter could
                        // still hold incomplete text when it is read.
                        xmlOut.Flush();
                        return textBuffer.ToString();
                    }
                }
            }

            /// <summary>
            /// With outerTag false the elements are written straight into whatever element the
            /// caller has open.
            /// </summary>
            public void SaveToXml(XmlWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("AxisY");
                // Enums are stored as integers, so reordering ScaleMode or NotationMode changes
                // how saved settings load; for example, Auto is saved as 1.
                XmlHelper.AddElement(xmlOut, "Scale", (int)Scale);
                XmlHelper.AddElement(xmlOut, "Notation", (int)Notation);
                XmlHelper.AddElement(xmlOut, "Flipped", Flipped);
                XmlHelper.AddElement(xmlOut, "ShowUnit", ShowUnit);
                XmlHelper.AddElement(xmlOut, "Logarithmic", Logarithmic);
                XmlHelper.AddElement(xmlOut, "ManualMin", ManualMin);
                XmlHelper.AddElement(xmlOut, "ManualMax", ManualMax);

                XmlHelper.AddElement(xmlOut, "UseLayout", UseLayout);
                XmlHelper.AddElement(xmlOut, "LayoutStart", LayoutStart);
                XmlHelper.AddElement(xmlOut, "LayoutMajorStep", LayoutMajorStep);
                XmlHelper.AddElement(xmlOut, "LayoutMinorNr", LayoutMinorNr);
                XmlHelper.AddElement(xmlOut, "LayoutMinorLines", LayoutMinorLines);
                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            public static AxisY LoadFromString(string txt)
            {
                if (string.IsNullOrEmpty(txt))
                    return new AxisY();
                // Malformed text is caught and yields a default AxisY. Text that parses but has no
                // AxisY element passes null to LoadFromXml, which then returns null.
                try
                {
                    using (StringReader textReader = new StringReader(txt))
                    {
                        XmlDocument xmlIn = new XmlDocument();
                        xmlIn.Load(textReader);
                        return LoadFromXml(xmlIn.SelectSingleNode("descendant::AxisY"), false);
                    }
                }
                catch
                { }
                return new AxisY();
            }

            /// <summary>
            /// Returns null when the node is null, or when outerTag is true and the node has no
            /// AxisY child. Each read passes the constructor's value as its fallback.
            /// </summary>
            public static AxisY LoadFromXml(XmlNode xmlIn, bool outerTag)
            {
                AxisY retval = new AxisY();
                if (outerTag)
                    xmlIn = xmlIn["AxisY"];
                if (xmlIn == null)
                    return null;
                retval.Scale = (ScaleMode)XmlHelper.LoadElementInt(xmlIn, "Scale", (int)retval.Scale);
                retval.Notation = (NotationMode)XmlHelper.LoadElementInt(xmlIn, "Notation", (int)retval.Notation);
                retval.Flipped = XmlHelper.LoadElementBool(xmlIn, "Flipped", retval.Flipped);
                retval.ShowUnit = XmlHelper.LoadElementBool(xmlIn, "ShowUnit", retval.ShowUnit);
                retval.Logarithmic = XmlHelper.LoadElementBool(xmlIn, "Logarithmic", retval.Logarithmic);
                retval.ManualMin = XmlHelper.LoadElementDouble(xmlIn, "ManualMin", retval.ManualMin);
                retval.ManualMax = XmlHelper.LoadElementDouble(xmlIn, "ManualMax", retval.ManualMax);

                retval.UseLayout = XmlHelper.LoadElementBool(xmlIn, "UseLayout", retval.UseLayout);
                retval.LayoutStart = XmlHelper.LoadElementDouble(xmlIn, "LayoutStart", retval.LayoutStart);
                retval.LayoutMajorStep = XmlHelper.LoadElementDouble(xmlIn, "LayoutMajorStep", retval.LayoutMajorStep);
                retval.LayoutMinorNr = XmlHelper.LoadElementInt(xmlIn, "LayoutMinorNr", retval.LayoutMinorNr);
                retval.LayoutMinorLines = XmlHelper.LoadElementBool(xmlIn, "LayoutMinorLines", retval.LayoutMinorLines);

                return retval;
            }

        }

        /// <summary>
        /// Y axis scale modes
        /// </summary>
        public enum ScaleMode
        {
            /// <summary>
            /// Use manual max and min
            /// </summary>
            Manual,
            /// <summary>
            /// Automatically increase and decrease min/max as needed 
            /// </summary>
            Auto,
            /// <summary>
            /// DynamicAuto shares Auto's value 1, so the numbering continues with
            /// DynamicAutoIncrease at 2 and VisualRange at 3.
            /// </summary>
            DynamicAuto = Auto,  // alias
            /// <summary>
            /// Automatiacvlly increase but not decrease min/max
            /// </summary>
            DynamicAutoIncrease,
            /// <summary>
            /// Use visual range for Min and visual range + visual span for max
            /// </summary>
            VisualRange
        }

        /// <summary>
        /// Notation styles
        /// </summary>
        public enum NotationMode
        {
            /// <summary>
            /// The values are fixed because saved settings store these integers.
            /// </summary>
            Auto = 0,
            Scientific = 1,
            Standard = 2
        }

    }
}
