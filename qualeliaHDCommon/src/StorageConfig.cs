using System;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Where a store keeps its data and how much: a share path, a size limit in GB and a time limit
	/// in TimeUnit units.
	/// </summary>
	[DataContract]
	public class StorageConfig
	{
		public static readonly int DefaultTimeInDays = 365;
		public static readonly TimeSpanUnit DefaultTimeUnit = TimeSpanUnit.Days;

		[DataMember]
		public bool Enabled;
		[DataMember]
		public bool Temporary;
		[DataMember]
		public UncPath UncPath;
		[DataMember]
		public int SizeGB;
		[DataMember]
		public int TimeInUnits;
		[DataMember]
		public TimeSpanUnit TimeUnit;

		public StorageConfig(bool enabled, bool temporary = false)
		{
			Enabled = enabled;
			Temporary = temporary;
			UncPath = new UncPath("");
			SizeGB = 0;
			TimeInUnits = DefaultTimeInDays;
			TimeUnit = DefaultTimeUnit;
		}

		public StorageConfig(StorageConfig other)
		{
			Enabled = other.Enabled;
			Temporary = other.Temporary;
			UncPath = new UncPath(other.UncPath);
			SizeGB = other.SizeGB;
			TimeInUnits = other.TimeInUnits;
			TimeUnit = other.TimeUnit;
		}

		/// <summary>
		/// The time limit in days; a month counts 30.5 days and a year 365.25, as for time periods.
		/// </summary>
		public int TimeInDays
		{
			get
			{
				if (TimeUnit == TimeSpanUnit.Weeks)
					return TimeInUnits * 7;
				if (TimeUnit == TimeSpanUnit.Months)
					return Convert.ToInt32(TimeInUnits * 30.5);
				if (TimeUnit == TimeSpanUnit.Years)
					return Convert.ToInt32(TimeInUnits * 365.25);
				return TimeInUnits;
			}
		}

		/// <summary>
		/// The share credentials are written (obfuscated) only when credentials is set.
		/// </summary>
		public void SaveToXml(XmlWriter xmlOut, string tag, bool credentials)
		{
			xmlOut.WriteStartElement(tag);
			XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
			XmlHelper.AddElement(xmlOut, "Temporary", Temporary);
			XmlHelper.AddElement(xmlOut, "Dir", UncPath.Dir);
			if (credentials)
			{
				XmlHelper.AddElementCryptedLegacy(xmlOut, "User", UncPath.User);
				XmlHelper.AddElementCryptedLegacy(xmlOut, "Pass", UncPath.Pass);
			}
			XmlHelper.AddElement(xmlOut, "SizeGB", SizeGB);
			XmlHelper.AddElement(xmlOut, "Time", TimeInUnits);
			XmlHelper.AddElement(xmlOut, "TimeUnit", (int)TimeUnit);
			xmlOut.WriteEndElement();
		}

		/// <summary>
		/// A missing node gives a disabled storage with the defaults.
		/// </summary>
		public static StorageConfig LoadFromXml(XmlNode xmlIn, bool credentials)
		{
			StorageConfig cfg = new StorageConfig(XmlHelper.LoadElementBool(xmlIn, "Enabled", false), XmlHelper.LoadElementBool(xmlIn, "Temporary", false));
			cfg.UncPath = new UncPath(XmlHelper.LoadElementString(xmlIn, "Dir", ""),
				credentials ? XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "User", "") : "",
				credentials ? XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "Pass", "") : "");
			cfg.SizeGB = XmlHelper.LoadElementInt(xmlIn, "SizeGB", 0);
			cfg.TimeInUnits = XmlHelper.LoadElementInt(xmlIn, "Time", DefaultTimeInDays);
			cfg.TimeUnit = (TimeSpanUnit)XmlHelper.LoadElementInt(xmlIn, "TimeUnit", (int)DefaultTimeUnit);
			return cfg;
		}
	}
}
