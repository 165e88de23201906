/*
 * Describes a time-period writer: the target store, a period name, metadata entries each with a
 * schema action, credentials, an origin and an offline flag, all held in DataMember fields. The
 * password is kept Base64-encoded and decoded only when Password is read. CompareMetaDataList
 * decides from an old and a new metadata list whether a new schema has to be built.
 */
using qualelia.HD.Core;
using qualelia.SqlDialect.Tables;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class TimePeriodWriterConfig
    {
        [DataMember]
        private string timePeriodName;
        [DataMember]
        private List<TimePeriodWriterMetaData> metaData;
        [DataMember]
        private HdStoreId storeId;
        [DataMember]
        private string username;
        [DataMember]
        private string encodedPassword;
        [DataMember]
        private bool offline;
        [DataMember]
        private HdWriterOrigin origin;

        /// <summary>
        /// Offline defaults to true here, while the constructor overloads of the dynamic-event
        /// configs default it to false.
        /// </summary>
        public TimePeriodWriterConfig(HdStoreId storeId, string timePeriodName, List<TimePeriodWriterMetaData> metaData, HdWriterOrigin origin, bool offline = true)
        {
            this.storeId = storeId;
            this.metaData = metaData;
            this.timePeriodName = timePeriodName;
            this.origin = origin;
            this.offline = offline;
        }

        public TimePeriodWriterConfig(TimePeriodWriterConfig other)
        {
            this.storeId = other.StoreId;
            // The metadata list is shared with other, not copied, so changes to it show in both
            // configs.
            this.metaData = other.MetaData;
            this.timePeriodName = other.TimePeriodName;
            this.origin = other.Origin;
            this.username = other.Username;
            this.encodedPassword = other.EncodedPassword;
            this.offline = other.offline;
        }

        public string TimePeriodName => timePeriodName;

        public List<TimePeriodWriterMetaData> MetaData => metaData;

        /// <summary>
        /// Throws NullReferenceException when storeId is null.
        /// </summary>
        public string StoreName => storeId.StoreName;
        public HdStoreId StoreId => storeId;


        public string Username
        {
            // Null is read and stored as an empty string.
            get => username ?? string.Empty;
            set => username = value ?? string.Empty;
        }

        /// <summary>
        /// Left out of JSON so the decoded password is not written; EncodedPassword carries the
        /// stored form instead.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            get => NonObfuscatedSecurity.Base64Decode(encodedPassword) ?? string.Empty;
            set => encodedPassword = NonObfuscatedSecurity.Base64Encode(value) ?? string.Empty;
        }

        public string EncodedPassword
        {
            get => encodedPassword;
            set => encodedPassword = value ?? string.Empty;
        }

        public HdWriterOrigin Origin
        {
            get { return origin; }
            set { origin = value; }
        }
        public bool Offline { get => offline; set => offline = value; }

        /// <summary>
        /// Compares two Lists of TimePeriodWriteConfig entries.
        /// Compairson is true when a new schema must be build.
        /// </summary>
        /// <param name="oldMetaDatalist">The old List.</param>
        /// <param name="newMetaDatalist">The new List.</param>
        /// <returns>true if its a new Schema, false if not.</returns>
        public static bool CompareMetaDataList(List<TimePeriodWriterMetaData> oldMetaDatalist, List<TimePeriodWriterMetaData> newMetaDatalist)
        {
            // More new entries than old always calls for a new schema.
            if (newMetaDatalist.Count > oldMetaDatalist.Count)
                return true;
            foreach (var newMetaData in newMetaDatalist)
            {
               // Matches by InfoColumnName, taking the first old entry found. With old {A, B}, new
               // {A, C} returns true because C has no match, while new {A} alone returns false
               // when A is unchanged, so removing entries alone never asks for a new schema.
               var oldMetaData = oldMetaDatalist.Find(oldMeta => oldMeta.MetaData.InfoColumnName == newMetaData.MetaData.InfoColumnName);
               if (oldMetaData == null || !oldMetaData.IsSame(newMetaData))
                    return true;
            }
            return false;
        }
    }
}
