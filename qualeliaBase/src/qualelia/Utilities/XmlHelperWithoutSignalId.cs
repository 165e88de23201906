using System;
using System.Xml;

namespace qualelia.Utilities
{
	/// <summary>
	/// Reads and writes plain values of settings files: attributes of a node, or the inner text of
	/// its child elements. A missing value gives the default.
	/// </summary>
	public static class XmlHelperWithoutSignalId
	{
		public static void WriteAttribute(XmlElement elem, string name, string value)
		{
			elem.SetAttribute(name, value);
		}

		/// <summary>
		/// Appends a child element holding the value as its inner text.
		/// </summary>
		public static void AddElement(XmlNode parent, string name, string value)
		{
			XmlElement element = parent.OwnerDocument.CreateElement(name);
			element.InnerText = value ?? string.Empty;
			parent.AppendChild(element);
		}

		public static string LoadAttributeString(XmlNode node, string name, string defaultValue)
		{
			return node?.Attributes?[name]?.Value ?? defaultValue;
		}

		public static bool LoadElementBool(XmlNode node, string name, bool defaultValue)
		{
			return bool.TryParse(node?[name]?.InnerText, out var value) ? value : defaultValue;
		}

		public static int LoadElementInt(XmlNode node, string name, int defaultValue)
		{
			return int.TryParse(node?[name]?.InnerText, out var value) ? value : defaultValue;
		}

		/// <summary>
		/// The element holds the bytes as Base64 text.
		/// </summary>
		public static byte[] LoadElementByteArray(XmlNode node, string name, byte[] defaultValue)
		{
			var text = node?[name]?.InnerText;
			if (string.IsNullOrEmpty(text))
				return defaultValue;
			return Convert.FromBase64String(text);
		}
	}
}
