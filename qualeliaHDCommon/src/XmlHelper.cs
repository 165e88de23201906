using System;
using System.Globalization;
using System.Xml;
using qualelia.HD.Core;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Writes values as child elements (or attributes) in invariant culture and reads them back.
	/// A missing node, element or attribute gives the default value.
	/// </summary>
	public static class XmlHelper
	{
		public static void AddElement(XmlWriter xmlOut, string name, string value)
		{
			// A null value is written as an empty element, so it reads back as "" rather than as a
			// default.
			xmlOut.WriteElementString(name, value ?? string.Empty);
		}

		public static void AddElement(XmlWriter xmlOut, string name, int value)
		{
			xmlOut.WriteElementString(name, XmlConvert.ToString(value));
		}

		public static void AddElement(XmlWriter xmlOut, string name, long value)
		{
			xmlOut.WriteElementString(name, XmlConvert.ToString(value));
		}

		public static void AddElement(XmlWriter xmlOut, string name, double value)
		{
			// "R" writes enough digits for LoadElementDouble to parse the same value back, e.g.
			// 0.1 is written "0.1".
			xmlOut.WriteElementString(name, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void AddElement(XmlWriter xmlOut, string name, float value)
		{
			xmlOut.WriteElementString(name, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void AddElement(XmlWriter xmlOut, string name, bool value)
		{
			// XmlConvert writes "true" or "false", which ParseBool accepts.
			xmlOut.WriteElementString(name, XmlConvert.ToString(value));
		}

		/// <summary>
		/// Writes the value obfuscated; LoadElementStringCryptedLegacy reads it back.
		/// </summary>
		public static void AddElementCryptedLegacy(XmlWriter xmlOut, string name, string value)
		{
			xmlOut.WriteElementString(name, ObfuscateHelper.Obfuscate(value));
		}

		public static void WriteAttribute(XmlWriter xmlOut, string name, int value)
		{
			xmlOut.WriteAttributeString(name, XmlConvert.ToString(value));
		}

		public static void WriteAttribute(XmlWriter xmlOut, string name, bool value)
		{
			xmlOut.WriteAttributeString(name, XmlConvert.ToString(value));
		}

		private static string ElementText(XmlNode node, string name)
		{
			// The indexer finds the first child element of that name; a null node or an absent
			// child gives null.
			return node?[name]?.InnerText;
		}

		public static string LoadElementString(XmlNode node, string name, string defaultValue = "")
		{
			return ElementText(node, name) ?? defaultValue;
		}

		public static string LoadElementStringCryptedLegacy(XmlNode node, string name, string defaultValue)
		{
			string text = ElementText(node, name);
			return text == null ? defaultValue : ObfuscateHelper.Deobfuscate(text);
		}

		public static int LoadElementInt(XmlNode node, string name, int defaultValue = 0)
		{
			string text = ElementText(node, name);
			// Invariant parsing with NumberStyles.Integer allows surrounding blanks and a sign,
			// but "1,000", "12.5" and values beyond the int range, such as "3000000000", all give
			// the default.
			return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
		}

		public static long LoadElementLong(XmlNode node, string name, long defaultValue)
		{
			string text = ElementText(node, name);
			return text != null && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : defaultValue;
		}

		public static double LoadElementDouble(XmlNode node, string name, double defaultValue)
		{
			string text = ElementText(node, name);
			// NumberStyles.Float takes a decimal point and an exponent but no group separators, so
			// "1.5e3" gives 1500 and "1,5" the default.
			return text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
		}

		public static bool LoadElementBool(XmlNode node, string name, bool defaultValue = false)
		{
			return ParseBool(ElementText(node, name), defaultValue);
		}

		public static int LoadAttributeInt(XmlNode node, string name, int defaultValue)
		{
			// A node without attributes or without this one gives null and so the default.
			string text = node?.Attributes?[name]?.Value;
			return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
		}

		public static bool LoadAttributeBool(XmlNode node, string name, bool defaultValue)
		{
			return ParseBool(node?.Attributes?[name]?.Value, defaultValue);
		}

		/// <summary>
		/// Accepts "true"/"false" in any case and "1"/"0".
		/// </summary>
		private static bool ParseBool(string text, bool defaultValue)
		{
			if (text == null)
				return defaultValue;
			// Trimming lets " 1 " count as true. bool.TryParse ignores case, so "TRUE" is true,
			// while "yes" falls back to the default.
			text = text.Trim();
			if (text == "1") return true;
			if (text == "0") return false;
			return bool.TryParse(text, out bool value) ? value : defaultValue;
		}
	}
}
