/*
 * Describes a long-valued setting: a name, a current and a default value, optional bounds and a
 * display suffix. It travels as a data contract and is written to XML as a Property element that
 * holds only the name and value. The group and description texts are not stored; each read looks
 * them up in the resource table by the stored resource names. Equality and hashing both use the
 * resolved group text plus the name, so the two agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

using qualelia.HD.Common.Status.Properties;

namespace qualelia.HD.Common.Status
{
	[DataContract, Serializable]
	public class OpcProperty
	{
		public OpcProperty(long value)
		{
			Value = value;
		}

		public OpcProperty() { }

		public OpcProperty(string name, long defaultValue, string suffix = "")
		{
			Name = name;
			DefaultValue = defaultValue;
			Value = defaultValue;
			Suffix = suffix;
			EditableByDefault = false;
		}

		/// <summary>
		/// Only this form with bounds marks the property editable by default; the other forms leave
		/// MinValue and MaxValue at 0.
		/// </summary>
		public OpcProperty(string name, long defaultValue, long minValue, long maxValue, string suffix = "")
			: this(name, defaultValue, suffix)
		{
			MinValue = minValue;
			MaxValue = maxValue;
			EditableByDefault = true;
		}

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string GroupResourceName { get; set; }

		[DataMember]
		public string DescriptionResourceNamePrefix { get; set; }

		[DataMember]
		public long Value { get; set; }

		[DataMember]
		public long DefaultValue { get; set; }

		[DataMember]
		public string Suffix { get; set; }

		[DataMember]
		public bool EditableByDefault { get; set; }

		[DataMember]
		public long MinValue { get; set; }

		[DataMember]
		public long MaxValue { get; set; }

		public string Description
		{
			get
			{
				if (string.IsNullOrEmpty(DescriptionResourceNamePrefix) || string.IsNullOrEmpty(Name)) return "";
				// The lookup key is the prefix followed by the name, e.g. prefix "Desc" and name
				// "Timeout" look up "DescTimeout"; a key with no entry gives an empty string.
				return Resources.ResourceManager.GetString(DescriptionResourceNamePrefix + Name) ?? "";
			}
		}

		public string Group
		{
			get
			{
				if (string.IsNullOrEmpty(GroupResourceName)) return "";
				return Resources.ResourceManager.GetString(GroupResourceName) ?? "";
			}
		}

		public override bool Equals(object obj)
		{
			OpcProperty other = obj as OpcProperty;

			return other != null ?
				   Group.Equals(other.Group) && Name.Equals(other.Name) :
				   base.Equals(obj);
		}

		public override int GetHashCode()
		{
			var hashCode = -1015398513;
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Group);
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
			return hashCode;
		}

		public void SaveToXml(XmlWriter xmlOut)
		{
			xmlOut.WriteStartElement("Property");
			XmlHelper.AddElement(xmlOut, "Name", Name);
			XmlHelper.AddElement(xmlOut, "Value", Value);
			xmlOut.WriteEndElement();
		}

		/// <summary>
		/// Keeps only the digit characters, so "500 ms" becomes "500" and a minus sign is dropped
		/// as well. Blank input, input with no digits, or too many digits for a long all return
		/// previousValue.
		/// </summary>
		public static string RemoveSuffix(string value, string previousValue)
		{
			if (string.IsNullOrWhiteSpace(value)) return previousValue;

			var onlyDigits = new string(value.Where(char.IsDigit).ToArray());
			if (long.TryParse(onlyDigits, out long longValue)) return longValue.ToString();
			return previousValue;
		}
	}
}
