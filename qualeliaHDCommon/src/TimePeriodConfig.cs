using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using qualelia.SqlDialect.Configuration;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Serialized by DataContract and also written to XML by hand, so a new persisted field has to
	/// be added to the constructors, the copy constructor, IsSame, LoadFromXml and SaveToXml.
	/// </summary>
	[DataContract]
	public class TimePeriodConfig
    {
		/// <summary>
		/// id, needed for sql server's need to save with different names and autocreate if a time period store already exists
		/// </summary>
		[DataMember]
		private Guid id;

		/// <summary>
		/// unique identifier
		/// </summary>
		public Guid Id
		{
			get { return id; }
			set { id = value; }
		}
		
		/// <summary>
		/// Corresponds to the enabled state of the store, as well as the temp disabled state
		/// </summary>
		[DataMember]
		private int disabledState;

		/// <summary>
		/// Enable state of time period store
		/// </summary>
		public StoreEnabledState EnabledState
		{
			// The stored int is cast straight to the enum with no range check, so an unknown value
			// read from XML or a contract comes back as an undefined StoreEnabledState.
			get { return (StoreEnabledState) disabledState; }
			set { disabledState = (int) value; }
		}

		/// <summary>
		/// Only the Enabled state counts as enabled; TemporarilyDisabled and any other value make
		/// Disabled true.
		/// </summary>
		public bool Enabled => EnabledState == StoreEnabledState.Enabled;

		public bool Disabled => !Enabled;

		/// <summary>
		/// Name of the store, but is actually the name of the tables for the time period store.
		/// </summary>
		[DataMember]
		public string Name;

		/// <summary>
		///     Signal IDs which the time period store searches - may be NULL
		/// </summary>
		[DataMember]
		public List<string> signalIds;

		/// <summary>
		///     Signal IDs which the time period store searches - may be NULL
		/// </summary>
		public List<string> SignalIds
		{
			get { return signalIds; }
			set { signalIds = value; }
		}

		/// <summary>
		/// Mode of the signal ids
		/// </summary>
		[DataMember]
		public int signalIdMode;

		/// <summary>
		/// Mode of the signal ids
		/// </summary>
		public HdTreeMode SignalIdMode
		{
			get { return (HdTreeMode) signalIdMode; }
			set { signalIdMode = (int) value; }
		}

		/// <summary>
		///     Id of the SQL connection configuration.
		/// </summary>
		[DataMember]
		public int SqlConfigurationId;

		/// <summary>
		/// Is SQL DB external or contained within sqlite files
		/// </summary>
		[DataMember]
		public bool ExternalDB;

		/// <summary>
		/// string describing the db type of the store, including version
		/// </summary>
		[DataMember]
		public string DBType;

		/// <summary>
		///     Table Name of the time period store
		/// </summary>
		[DataMember]
		public string TimePeriodTableName;

		/// <summary>
		///     Comment for user.
		/// </summary>
		[DataMember]
		public string Comment;

		/// <summary>
		/// Unit for TimeInDays
		/// </summary>
		[DataMember]
		public TimeSpanUnit TimeUnit;


		/// <summary>
		///     Cleanup empty time periods
		/// </summary>
		[DataMember]
		public bool CleanupEmpty = false;

		/// <summary>
		/// Time limit of the store in days
		/// </summary>
		[DataMember]
		public int TimeInDays;

		/// <summary>
		/// Indicates if the store should inherit the time limit from the Main Store.
		/// </summary>
		[DataMember]
		public bool UseParentStoreTimeLimit;

		/// <summary>
		/// suffix added to TimePeriodTableName in time period store to generate table name for the Meta Data.
		/// </summary>
		public static string MetaDataTableSuffix => "_Meta";
		/// <summary>
		/// Table name for Meta Data
		/// </summary>
		public string MetaDataTableName => TimePeriodTableName + MetaDataTableSuffix;

		/// <summary>
		/// TimeInDays expressed in the units specified
		/// </summary>
		public int TimeInUnits
		{
			get
			{
				// The getter uses integer division for weeks and rounding for months and years, so
				// values can be lost: 10 days in Weeks reads as 1, and 45 days in Months reads as
				// 1 (45 / 30.5 = 1.48).
				var unitDays = TimeInDays;
				if (TimeUnit == TimeSpanUnit.Weeks)
					unitDays = unitDays / 7;
				else if (TimeUnit == TimeSpanUnit.Months)
					unitDays = Convert.ToInt32(unitDays / 30.5);
				else if (TimeUnit == TimeSpanUnit.Years)
					unitDays = Convert.ToInt32(unitDays / 365.25);
				return unitDays;
			}
			// Setting and then reading need not give the same value: 3 Months stores
			// Convert.ToInt32(91.5) = 92 days (round half to even), which reads back as 3.
			set
			{
				// If TimeUnit matches none of the four units, the value is ignored and TimeInDays
				// is left as it was.
				if(TimeUnit == TimeSpanUnit.Days)
					TimeInDays = value;
				else if (TimeUnit == TimeSpanUnit.Weeks)
					TimeInDays = value * 7;
				else if (TimeUnit == TimeSpanUnit.Months)
					TimeInDays = Convert.ToInt32(value * 30.5);
				else if (TimeUnit == TimeSpanUnit.Years)
					TimeInDays = Convert.ToInt32(value * 365.25);
			}
		}

		/// <summary>
		/// gets the path for the timeperiod store internalDB files.
		/// </summary>
		/// <param name="storePath">root dir path for the main HD Segments store</param>
		/// <returns></returns>
		public static string GetInternalDbDirectoryPath(string storePath)
		{
			return Path.Combine(storePath, "TimePeriod");
		}

		/// <summary>
		/// gets the file path based on the store path and the time period table name.
		/// </summary>
		/// <param name="storePath">root dir path for the main HD Segments store</param>
		/// <returns></returns>
		public string GetInternalDbFilePath(string storePath)
		{
			return Path.Combine(GetInternalDbDirectoryPath(storePath), TimePeriodTableName + ".sqlite");
		}

		/// <summary>
		/// Chains to the default constructor so the id, defaults and time limit are set, then uses
		/// the name as the table name too.
		/// </summary>
		public TimePeriodConfig(string name)
			: this()
		{
			Name = name;
			TimePeriodTableName = name;
			SignalIds = null;
			SignalIdMode = HdTreeMode.SignalIDs;
		}
		/// <summary>
		/// sqlConfiguration must not be null, because its ConnectionConfigId is read. Comment and
		/// CleanupEmpty keep their field initializer values because this constructor does not chain
		/// to the default one.
		/// </summary>
		public TimePeriodConfig(Guid id, string name, int disabled, ISqlDialectConfiguration sqlConfiguration,
			bool externalDB, string dbType, string timePeriodTableName, int cleanupDays, TimeSpanUnit timeUnit,
			bool useParentStoreTimeLimit)
		{
			this.id = id;
			Name = name;
			disabledState = disabled;
			SqlConfigurationId = sqlConfiguration.ConnectionConfigId;
			ExternalDB = externalDB;
			DBType = dbType;
			TimePeriodTableName = timePeriodTableName;
			TimeInDays = cleanupDays;
			TimeUnit = timeUnit;
			UseParentStoreTimeLimit = useParentStoreTimeLimit;
			SignalIds = null;
			SignalIdMode = HdTreeMode.SignalIDs;
		}

		public TimePeriodConfig()
		{ 
            // Each new config gets a fresh id; the copy constructor and LoadFromXml overwrite it
            // when they have one.
            id = Guid.NewGuid();
			disabledState = (int)StoreEnabledState.Enabled;
			Name = string.Empty;
			Comment = string.Empty;
			SqlConfigurationId = -1;
			ExternalDB = false;
			DBType = null;
			TimePeriodTableName = string.Empty;
            TimeInDays = StorageConfig.DefaultTimeInDays;
            TimeUnit = StorageConfig.DefaultTimeUnit;
			UseParentStoreTimeLimit = true;
			CleanupEmpty = false;
			SignalIds = null;
			SignalIdMode = HdTreeMode.SignalIDs;
		}
		/// <summary>
		/// A null copy gives a default config with a new id. SignalIds is shared by reference, so
		/// changing the list through one config also changes the other.
		/// </summary>
		public TimePeriodConfig(TimePeriodConfig copy) : this()
		{
			if (copy != null)
			{
				id = copy.id;
				disabledState = copy.disabledState;
				Name = copy.Name;
				ExternalDB = copy.ExternalDB;
				SqlConfigurationId = copy.SqlConfigurationId;
				DBType = copy.DBType;
				TimePeriodTableName = copy.TimePeriodTableName;
				UseParentStoreTimeLimit = copy.UseParentStoreTimeLimit;
				Comment = copy.Comment;
				TimeInDays = copy.TimeInDays;
				TimeUnit = copy.TimeUnit;
				CleanupEmpty = copy.CleanupEmpty;
				SignalIdMode = copy.SignalIdMode;
				SignalIds = copy.SignalIds;
			}
		}

		/// <summary>
		/// tells if the time period store is the same as other
		/// </summary>
		/// <param name="other">the other time period store to compare to</param>
		/// <returns>true if time period stores are identical, otherwise false</returns>
		public bool IsSame(TimePeriodConfig other)
		{
			// Guid.Empty on either side acts as a wildcard, so a config without an id can still
			// match on its other fields.
			if (other == null)
				return false;

			//if ids aren't empty, then they must be equal to be the same.
			if (!id.Equals(Guid.Empty) && !other.id.Equals(Guid.Empty) && !id.Equals(other.id))
				return false;
			
			// Comparing SignalIds as Count plus Except means order is ignored, but duplicates can
			// give a false match: [a,a,b] and [a,b,b] compare as the same.
			if (other == null || disabledState != other.disabledState || Name != other.Name ||
			    SqlConfigurationId != other.SqlConfigurationId || ExternalDB != other.ExternalDB || DBType != other.DBType ||
			    TimePeriodTableName != other.TimePeriodTableName || Comment != other.Comment ||
			    TimeInDays != other.TimeInDays || TimeUnit != other.TimeUnit || UseParentStoreTimeLimit != other.UseParentStoreTimeLimit ||
			    CleanupEmpty != other.CleanupEmpty || SignalIdMode != other.SignalIdMode)
				return false;

			// if these are not null, they have to have same mode
			if (SignalIds == null && other.SignalIds != null || SignalIds != null && other.SignalIds == null)
				return false;

			//if references are not same
			if (!ReferenceEquals(SignalIds, other.SignalIds) && (SignalIds.Count != other.SignalIds.Count 
			                                                 || SignalIds.Except(other.SignalIds).Any()))
				return false;

			return true;
		}

		/// <summary>
		/// Loads the time period store from xml
		/// </summary>
		/// <param name="xmlIn"> XmlNode to load from</param>
		/// <param name="outerTag">false if the node does not have an outer tag "TimePeriod"</param>
		public static TimePeriodConfig LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            // Any missing node or element falls back to the defaults of a new config, including a
            // newly generated id.
            var newConfig = new TimePeriodConfig();
            if (xmlIn == null)
                 return newConfig;
            if (outerTag)
            {
                xmlIn = xmlIn["TimePeriod"];
            }
            if (xmlIn == null)
                return newConfig;
            //load the values - if they do not exist then use default settings.

            newConfig.id = new Guid(XmlHelper.LoadElementString(xmlIn, "Id", newConfig.id.ToString()));
            newConfig.disabledState = XmlHelper.LoadElementInt(xmlIn, "Disabled", newConfig.disabledState);

            newConfig.Name = XmlHelper.LoadElementString(xmlIn, "Name", string.Empty);
            newConfig.Comment = XmlHelper.LoadElementString(xmlIn, "Comment", string.Empty);
            newConfig.TimePeriodTableName = XmlHelper.LoadElementString(xmlIn, "Table", string.Empty);
            newConfig.SqlConfigurationId = XmlHelper.LoadElementInt(xmlIn, "SqlConnId", -1);
            newConfig.ExternalDB = XmlHelper.LoadElementBool(xmlIn, "ExternalDb", newConfig.ExternalDB);
            // A missing DBType loads as an empty string, not the constructor's null, so IsSame on
            // such a config can differ from a freshly built one.
            newConfig.DBType = XmlHelper.LoadElementString(xmlIn, "DBType", string.Empty);
            newConfig.CleanupEmpty = XmlHelper.LoadElementBool(xmlIn, "CleanupEmpty", newConfig.CleanupEmpty);
            newConfig.TimeInDays = XmlHelper.LoadElementInt(xmlIn, "TimeInDays", newConfig.TimeInDays);
            newConfig.TimeUnit = (TimeSpanUnit)XmlHelper.LoadElementInt(xmlIn, "TimeUnit", (int)newConfig.TimeUnit);
			// A missing element defaults to false here, although the constructor default is true.
			newConfig.UseParentStoreTimeLimit = XmlHelper.LoadElementBool(xmlIn, "UseParentStoreTimeLimit", false);
            newConfig.signalIdMode = XmlHelper.LoadElementInt(xmlIn, "SigIdMode", newConfig.signalIdMode);
            // SignalIds stays null unless there is at least one Id under Signals, which matches
            // SaveToXml leaving out an empty list. A saved empty list therefore comes back as
            // null.
            XmlNodeList signalIdNodes = xmlIn["Signals"]?.SelectNodes("child::Id");
            if (signalIdNodes != null)
                foreach (XmlNode idNode in signalIdNodes)
                {
                    if (newConfig.SignalIds == null) newConfig.SignalIds = new List<string>();
                    newConfig.SignalIds.Add(idNode.InnerText);
                }
            return newConfig;
        }

        /// <summary>
        /// writes time period store to xml
        /// </summary>
        /// <param name="xmlOut">XMLWriter to use for output</param>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            // outerTag must match the value used by LoadFromXml, or the loader looks for the wrong
            // level of node.
            if (outerTag)
                xmlOut.WriteStartElement("TimePeriod");
            //save the values
            XmlHelper.AddElement(xmlOut, "Id", id.ToString());
            XmlHelper.AddElement(xmlOut, "Disabled", disabledState);

            XmlHelper.AddElement(xmlOut, "Name", Name);
            XmlHelper.AddElement(xmlOut, "Comment", Comment);
            XmlHelper.AddElement(xmlOut, "Table", TimePeriodTableName);
            XmlHelper.AddElement(xmlOut, "DBType", DBType);
            XmlHelper.AddElement(xmlOut, "SqlConnId", SqlConfigurationId);
            XmlHelper.AddElement(xmlOut, "ExternalDb", ExternalDB);
            XmlHelper.AddElement(xmlOut, "TimeInDays", TimeInDays);
            XmlHelper.AddElement(xmlOut, "TimeUnit", (int)TimeUnit);
            XmlHelper.AddElement(xmlOut, "UseParentStoreTimeLimit", UseParentStoreTimeLimit);

            XmlHelper.AddElement(xmlOut, "CleanupEmpty", CleanupEmpty);

            XmlHelper.AddElement(xmlOut, "SigIdMode", signalIdMode);
            if (SignalIds != null && SignalIds.Count > 0)
            {
                xmlOut.WriteStartElement("Signals");
                SignalIds.ForEach(s => XmlHelper.AddElement(xmlOut, "Id", s));
                xmlOut.WriteEndElement(); //close signals tag
            }
            if (outerTag)
                xmlOut.WriteEndElement(); //close TimePeriod
        }
        /// <summary>
        /// tempDisabled indicates that the time period store is temporarily disabled
        /// </summary>
        public bool TempDisabled => disabledState == (int)StoreEnabledState.TemporarilyDisabled;
    }
}
