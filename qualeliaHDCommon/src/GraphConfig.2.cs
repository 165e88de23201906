/*
 * Holds the display settings for a graph's Y axis and turns them into and out of XML. SaveToString
 * writes an AxisY element as a fragment through SaveToXml, and LoadFromString parses it back
 * through LoadFromXml, so Clone is a round trip through text. Elements missing from the input fall
 * back to the constructor defaults, and text that fails to parse yields a default axis.
 */
using System.IO;
using System.Xml;

namespace qualelia.HD.Common
{
	public class GraphConfig
	{
		public GraphConfig()
		{
		}

		public enum ScaleMode
		{
			Manual = 0,
			Auto = 1,
			/// <summary>
			/// Alias of Auto with the same value 1, so saved XML cannot tell the two apart.
			/// </summary>
			DynamicAuto = Auto,
			DynamicAutoIncrease = 2,
			VisualRange = 3
		}

		public enum NotationMode
		{
			Auto = 0,
			Scientific,
			Standard
		}

		public class AxisY
		{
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
			/// Scale and Notation start at Auto, the manual range at plus and minus 10200 and the
			/// layout major step at 1000; every other field keeps its zero or false default.
			/// </summary>
			public AxisY()
			{
				Scale = ScaleMode.Auto;
				Notation = NotationMode.Auto;
				ManualMax = 10200;
				ManualMin = -10200;

                LayoutMajorStep = 1000;
			}

            /// <summary>
            /// Copies by saving to text and loading back, so a field that SaveToXml does not write
            /// or LoadFromXml does not read comes back with its constructor default.
            /// </summary>
            public AxisY Clone()
            {
                return LoadFromString(SaveToString());
            }

            public string SaveToString()
            {
                // When these six fields hold their defaults the result is an empty string, which
                // LoadFromString turns into a new default axis; ManualMin, ManualMax and the
                // Layout numbers are not checked here, so in that case they are not saved.
                if (Scale == ScaleMode.Auto && Notation == NotationMode.Auto && !Flipped && !ShowUnit && !Logarithmic && !UseLayout)
                    return "";
                
                XmlWriterSettings settings = new XmlWriterSettings();
                // Fragment conformance lets the writer emit a bare element without an XML
                // declaration.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter xmlTextWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        SaveToXml(xmlTextWriter, true);
                        // Flushing pushes buffered output into the StringWriter before its text is
                        // read.
                        xmlTextWriter.Flush();
                        return stringWriter.ToString();
                    }
                }
            }

			public void SaveToXml(XmlWriter xmlOut, bool outerTag)
			{
				// With outerTag false the caller supplies the enclosing element and only the child
				// elements are written; enums are stored as their integer values.
				if (outerTag)
				{
					xmlOut.WriteStartElement("AxisY");
				}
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
				{
					xmlOut.WriteEndElement();
				}
			}

			public static AxisY LoadFromString(string txt)
			{
                // default is used if not set
                if (string.IsNullOrEmpty(txt))
                    return new AxisY();
                
                try
                {
                    using (StringReader stringReader = new StringReader(txt))
                    {
                        XmlDocument dom = new XmlDocument();
                        dom.Load(stringReader);
                        // Takes the first AxisY element anywhere in the document, which is already
                        // the axis node, hence outerTag false; if there is none the call returns
                        // null rather than a default axis.
                        return LoadFromXml(dom.SelectSingleNode("descendant::AxisY"), false);
                    }
                }
                catch { }

                // Reached when the text is not well-formed XML or loading throws; every such
                // exception is swallowed.
                return new AxisY();
            }

			public static AxisY LoadFromXml(XmlNode xmlIn, bool outerTag)
			{
				AxisY newAxisY = new AxisY();

				if (outerTag)
				{
					// With outerTag true the AxisY element is looked up among the direct children
					// of xmlIn.
					xmlIn = xmlIn["AxisY"];
				}

                if (xmlIn == null)
                    return null;

                // Each value passes the constructor default as the fallback argument; an integer
                // outside the enum's named values is kept as is by the cast.
                newAxisY.Scale = (ScaleMode)XmlHelper.LoadElementInt(xmlIn, "Scale", (int)newAxisY.Scale);
                newAxisY.Notation = (NotationMode)XmlHelper.LoadElementInt(xmlIn, "Notation", (int)newAxisY.Notation);
                newAxisY.Flipped = XmlHelper.LoadElementBool(xmlIn, "Flipped", newAxisY.Flipped);
                newAxisY.ShowUnit = XmlHelper.LoadElementBool(xmlIn, "ShowUnit", newAxisY.ShowUnit);
                newAxisY.Logarithmic = XmlHelper.LoadElementBool(xmlIn, "Logarithmic", newAxisY.Logarithmic);

                newAxisY.ManualMin = XmlHelper.LoadElementDouble(xmlIn, "ManualMin", newAxisY.ManualMin);
                newAxisY.ManualMax = XmlHelper.LoadElementDouble(xmlIn, "ManualMax", newAxisY.ManualMax);

                newAxisY.UseLayout = XmlHelper.LoadElementBool(xmlIn, "UseLayout", newAxisY.UseLayout);
                newAxisY.LayoutStart = XmlHelper.LoadElementDouble(xmlIn, "LayoutStart", newAxisY.LayoutStart);
                newAxisY.LayoutMajorStep = XmlHelper.LoadElementDouble(xmlIn, "LayoutMajorStep", newAxisY.LayoutMajorStep);
                newAxisY.LayoutMinorNr = XmlHelper.LoadElementInt(xmlIn, "LayoutMinorNr", newAxisY.LayoutMinorNr);
                newAxisY.LayoutMinorLines = XmlHelper.LoadElementBool(xmlIn, "LayoutMinorLines", newAxisY.LayoutMinorLines);

                return newAxisY;
			}
		}
	}
}
