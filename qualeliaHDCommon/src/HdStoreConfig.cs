using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Configuration of one store of the HD server: its name and type, where it stores its data
	/// (Storage, and an optional TempStorage) and its time period stores.
	/// </summary>
	[DataContract]
	public class HdStoreConfig
	{
		[DataMember]
		public string Name;
		[DataMember]
		public HdStoreType Type;
		[DataMember]
		public StoreEnabledState EnabledState;
		[DataMember]
		public StorageConfig Storage;
		[DataMember]
		public StorageConfig TempStorage;
		[DataMember]
		public TimePeriodConfig[] TimePeriods;
		[DataMember]
		public bool UseUltraTimePeriod;

		public HdStoreConfig(string name, HdStoreType type)
		{
			Name = name;
			Type = type;
			EnabledState = StoreEnabledState.Enabled;
			Storage = new StorageConfig(true);
			TempStorage = new StorageConfig(false, true);
			TimePeriods = new TimePeriodConfig[0];
			UseUltraTimePeriod = false;
		}

		/// <summary>
		/// Deep copy: the storages and time period configurations are copied too.
		/// </summary>
		public HdStoreConfig(HdStoreConfig other)
		{
			Name = other.Name;
			Type = other.Type;
			EnabledState = other.EnabledState;
			Storage = new StorageConfig(other.Storage);
			TempStorage = new StorageConfig(other.TempStorage);
			TimePeriods = other.TimePeriods == null ? null : System.Array.ConvertAll(other.TimePeriods, tp => new TimePeriodConfig(tp));
			UseUltraTimePeriod = other.UseUltraTimePeriod;
		}

		public bool Enabled
		{
			get { return EnabledState == StoreEnabledState.Enabled; }
		}

		/// <summary>
		/// Writes the store as a Store element (or into the current element when outerTag is
		/// false); share credentials only when credentials is set.
		/// </summary>
		public void SaveToXml(XmlWriter xmlOut, bool outerTag, bool credentials)
		{
			if (outerTag)
				xmlOut.WriteStartElement("Store");
			XmlHelper.AddElement(xmlOut, "Name", Name);
			XmlHelper.AddElement(xmlOut, "Type", (int)Type);
			XmlHelper.AddElement(xmlOut, "EnabledState", (int)EnabledState);
			XmlHelper.AddElement(xmlOut, "UseUltraTimePeriod", UseUltraTimePeriod);
			Storage.SaveToXml(xmlOut, "Storage", credentials);
			TempStorage.SaveToXml(xmlOut, "TempStorage", credentials);
			if (TimePeriods != null && TimePeriods.Length > 0)
			{
				xmlOut.WriteStartElement("TimePeriods");
				foreach (TimePeriodConfig tp in TimePeriods)
					tp.SaveToXml(xmlOut, true);
				xmlOut.WriteEndElement();
			}
			if (outerTag)
				xmlOut.WriteEndElement();
		}

		public static HdStoreConfig LoadFromXml(XmlNode xmlIn, bool outerTag, bool credentials)
		{
			if (outerTag)
				xmlIn = xmlIn["Store"];
			HdStoreConfig cfg = new HdStoreConfig(XmlHelper.LoadElementString(xmlIn, "Name", ""),
				(HdStoreType)XmlHelper.LoadElementInt(xmlIn, "Type", 0));
			cfg.EnabledState = (StoreEnabledState)XmlHelper.LoadElementInt(xmlIn, "EnabledState", (int)StoreEnabledState.Enabled);
			cfg.UseUltraTimePeriod = XmlHelper.LoadElementBool(xmlIn, "UseUltraTimePeriod", false);
			cfg.Storage = StorageConfig.LoadFromXml(xmlIn["Storage"], credentials);
			cfg.TempStorage = StorageConfig.LoadFromXml(xmlIn["TempStorage"], credentials);
			var periods = new List<TimePeriodConfig>();
			XmlNode tpNode = xmlIn["TimePeriods"];
			if (tpNode != null)
			{
				foreach (XmlNode node in tpNode.SelectNodes("child::TimePeriod"))
					periods.Add(TimePeriodConfig.LoadFromXml(node, false));
			}
			cfg.TimePeriods = periods.ToArray();
			return cfg;
		}
	}
}
