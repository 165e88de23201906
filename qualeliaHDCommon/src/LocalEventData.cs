/*
 * Describes a locally defined signal by id and store name, with lists of name and channel pairs
 * for numeric and text values and an optional tag. SaveToXml writes a LocalSignal element and
 * LoadFromXml reads one back. After loading, the tag is the raw Tag element, which SaveToXml then
 * writes out unchanged, so a load and save round trip keeps it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace qualelia.HD.Common
{
	public class LocalEventData
	{
		public readonly string Id;
		public readonly string StoreName;
		/// <summary>
		/// Item1 is the field name and Item2 the channel, matching the Name and Channel elements
		/// written to XML.
		/// </summary>
		public List<System.Tuple<string, string>> NumericChannels = new List<System.Tuple<string, string>>();
		public List<System.Tuple<string, string>> TextChannels = new List<System.Tuple<string, string>>();
		public System.ICloneable Tag;
		public bool Active { get; set; }
		public bool IsAutomaticallyGenerated { get; set; }

		public LocalEventData(string id, string storeName)
		{
			Id = id;
			StoreName = storeName;
		}

		/// <summary>
		/// The channel lists are shared by reference, so adding a channel to either object adds it
		/// to both. Tag is cloned, and its clone must itself be ICloneable or the cast throws.
		/// IsAutomaticallyGenerated is not copied and stays false.
		/// </summary>
		public LocalEventData(string id, LocalEventData other)
		{
			Id = id;
			StoreName = other.StoreName;
			NumericChannels = other.NumericChannels;
			TextChannels = other.TextChannels;
			Tag = (System.ICloneable)other.Tag?.Clone();
			Active = other.Active;
		}

		public void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			xmlOut.WriteStartElement("LocalSignal");
			// Written before any child element because XmlWriter accepts attributes only ahead of
			// an element's content; it is left out when false, which LoadFromXml reads back as
			// false.
			if (IsAutomaticallyGenerated)
				XmlHelper.WriteAttribute(xmlOut, "AutoGen", IsAutomaticallyGenerated);
			XmlHelper.AddElement(xmlOut, "Id", Id);
			XmlHelper.AddElement(xmlOut, "StoreName", StoreName);
			XmlHelper.AddElement(xmlOut, "Active", Active);
			xmlOut.WriteStartElement("FloatFields");
			foreach (System.Tuple<string, string> fl in NumericChannels)
			{
				xmlOut.WriteStartElement("FloatField");
				XmlHelper.AddElement(xmlOut, "Name", fl.Item1);
				XmlHelper.AddElement(xmlOut, "Channel", fl.Item2);
				xmlOut.WriteEndElement();
			}
			xmlOut.WriteEndElement();
			xmlOut.WriteStartElement("TextFields");
			foreach (System.Tuple<string, string> tx in TextChannels)
			{
				xmlOut.WriteStartElement("TextField");
				XmlHelper.AddElement(xmlOut, "Name", tx.Item1);
				XmlHelper.AddElement(xmlOut, "Channel", tx.Item2);
				xmlOut.WriteEndElement();
			}
			xmlOut.WriteEndElement();
			// A tag that implements IXmlSerializable gets a Tag wrapper element. An XmlNode, as
			// produced by LoadFromXml, already is the Tag element, so its OuterXml is written as
			// is. A tag of any other type is not written.
			var serializable = Tag as System.Xml.Serialization.IXmlSerializable;
			if (serializable != null)
			{
				xmlOut.WriteStartElement("Tag");
				serializable.WriteXml(xmlOut);
				xmlOut.WriteEndElement();
			}
			else if (Tag is XmlNode node)
				xmlOut.WriteRaw(node.OuterXml);
			xmlOut.WriteEndElement();
		}

		/// <summary>
		/// xmlIn must be the LocalSignal element itself, since the AutoGen attribute and the
		/// children are read directly on it. A missing Id or StoreName becomes "" and a missing
		/// Active becomes false.
		/// </summary>
		public static LocalEventData LoadFromXml(XmlNode xmlIn)
		{
			var name = XmlHelper.LoadElementString(xmlIn, "StoreName", "");
			var ls = new LocalEventData(XmlHelper.LoadElementString(xmlIn, "Id", ""), name);
			ls.Active = XmlHelper.LoadElementBool(xmlIn, "Active", false);
			ls.IsAutomaticallyGenerated = XmlHelper.LoadAttributeBool(xmlIn, "AutoGen", false);
			// Without a FloatFields element, the empty list from the field initializer is kept;
			// with one, the list is replaced even when no FloatField entries are found.
			XmlNode floats = xmlIn["FloatFields"];
			if (floats != null)
			{
				var list = new List<System.Tuple<string, string>>();
				foreach (XmlNode node in floats.SelectNodes("FloatField"))
				{
					var name2 = XmlHelper.LoadElementString(node, "Name", "");
					var c = XmlHelper.LoadElementString(node, "Channel", "");
					list.Add(System.Tuple.Create(name2, c));
				}
				ls.NumericChannels = list;
			}
			XmlNode text = xmlIn["TextFields"];
			if (text != null)
			{
				var list = new List<System.Tuple<string, string>>();
				foreach (XmlNode node in text.SelectNodes("TextField"))
				{
					var name2 = XmlHelper.LoadElementString(node, "Name", "");
					var c = XmlHelper.LoadElementString(node, "Channel", "");
					list.Add(System.Tuple.Create(name2, c));
				}
				ls.TextChannels = list;
			}
			// Null when there is no Tag child.
			ls.Tag = xmlIn["Tag"];

			return ls;
		}
	}
}
