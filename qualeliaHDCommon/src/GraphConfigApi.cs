/*
 * Defines serializable records for an API endpoint: a configuration with host, port, certificate
 * and user keys, and a status record with certificate details, per-client request activity and an
 * error text.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace qualelia.HD.Common
{
	[Serializable]
	[DataContract]
    public class ApiKey
    {
        [DataMember]
        public string UserName;

        [DataMember]
        public string Key;

        /// <summary>
        /// The parameterless constructor sets both strings to empty rather than null.
        /// </summary>
        public ApiKey() {
            UserName = "";
            Key = "";
        }

        public ApiKey(string userName, string key) {
            UserName = userName;
            Key = key;
        }
    }
	[Serializable]
	[DataContract]
    public class HdApiConfig
    {
        [DataMember]
        public string Host;

        [DataMember]
        public int Port;

        [DataMember]
        public bool Enabled;

        [DataMember]
        public string Certificate;

        [DataMember]
        public List<ApiKey> ApiKeys;

        /// <summary>
        /// Defaults are the all-interfaces host, port 9003, disabled, an empty certificate and an
        /// empty key list. A DataContractSerializer does not run constructors, so members missing
        /// from its input stay null or zero instead.
        /// </summary>
        public HdApiConfig() {
            Host = "0.0.0.0";
            Port = 9003;
            Certificate = "";
            Enabled = false;
            ApiKeys = new List<ApiKey>();
        }
    }

	[DataContract]
    public class HdApiInfo
    {
		[DataMember]
		public string Host;

		[DataMember]
		public int Port;

		[DataMember]
		public bool Enabled;

		[DataMember]
		public string CertificateThumbprint;

		[DataMember]
		public string CertificatePem;

		[DataMember]
		public List<HdApiClientInfo> Clients;

		[DataMember]
		public string Error;

		public HdApiInfo() {
			Host = "0.0.0.0";
			Port = 9003;
			CertificatePem = "";
			CertificateThumbprint = "";
			Enabled = false;
			Clients = new List<HdApiClientInfo>();
		}
    }

	[DataContract]
	public class HdApiClientInfo
	{
		[DataMember]
		public string Address { get; set; }

		[DataMember]
		public string User { get; set; }

		[DataMember]
		public string ApiMethod { get; set; }

		[DataMember]
		public long Count { get; set; }

		[DataMember]
		public DateTime RequestDateUtc { get; set; }

		/// <summary>
		/// Not a data member, so it is computed on the receiving side; ToLocalTime treats a value
		/// of Unspecified kind as UTC.
		/// </summary>
		public DateTime RequestDateLocal
		{
			get => RequestDateUtc.ToLocalTime();
		}

		public HdApiClientInfo() {
			Address = "";
			User = "";
			ApiMethod = "";
		}
	}
}
