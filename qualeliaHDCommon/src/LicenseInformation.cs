/*
 * Carries license counts (offline and licensed clients, enabled store kinds) together with the raw
 * license text in a serializable form. The private fields are the data members. The constructor
 * sets only the raw text, so each count stays 0 until its setter is called or deserialization
 * fills it.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class LicenseInformation
    {
        [DataMember]        
        private int offlineClients;
        [DataMember]
        private int licensedClients;
        [DataMember]
        private int enabledHdStores;
        [DataMember]
        private int enabledTpStores;
        [DataMember]
        private int enabledUltraTpStores;
        [DataMember]
        private string licenseContents; // this stores the raw license as it is loaded -> is used for management of the license from HD central

        public LicenseInformation(string licenseContents)
        {
            this.licenseContents = licenseContents;
        }

        public int OfflineClients
        {
            get { return offlineClients; }
            set { offlineClients = value; }
        }

        public int LicensedClients
        {
            get { return licensedClients; }
            set { licensedClients = value; }
        }

        public int EnabledHdStores
        {
            get { return enabledHdStores; }
            set { enabledHdStores = value; }
        }

        public int EnabledTpStores
        {
            get { return enabledTpStores; }
            set { enabledTpStores = value; }
        }

        /// <summary>
        /// Reads and writes the same field as EnabledUltraTpStores below, so the two properties
        /// always return the same value.
        /// </summary>
        public int eenabledUltraTpStores
        {
            get { return enabledUltraTpStores; }
            set { enabledUltraTpStores = value; }
        }

        public int EnabledUltraTpStores
        {
            get { return enabledUltraTpStores; }
            set { enabledUltraTpStores = value; }
        }


        /// <summary>
        /// The setter lets the raw text change independently; the counts above are kept in their
        /// own fields and are not derived from it here.
        /// </summary>
        public string LicenseContents
        {
            get { return licenseContents; }
            set { licenseContents = value; }
        }
    }
}
