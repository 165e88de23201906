/*
 * Describes the HD API service: its stored settings with their API keys, and the runtime snapshot
 * of its clients and streams. HdApiConfig writes Host, Port, Enabled, Certificate and an ApiKeys
 * list, in which each key writes its own wrapped ApiKey element. LoadFromXml reads the same shape
 * back. HdApiInfo, HdApiClientInfo and HdApiStreamInfo carry status, with request times kept in
 * UTC and shown in local time.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System;

namespace qualelia.HD.Common.Status
{
    [Serializable]
    [DataContract]
    public class ApiKey
    {
        [DataMember]
        public string UserName;
        [DataMember]
        public string Key;

        public ApiKey()
        {
            UserName = "";
            Key = "";
        }

        public ApiKey(string userName, string key)
        {
            UserName = userName;
            Key = key;
        }

        /// <summary>
        /// With outerTag false, xmlIn must be the ApiKey element itself. Both fields use the legacy
        /// crypted readers, matching SaveToXml, and fall back to empty strings.
        /// </summary>
        public static ApiKey LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            var apiPwd = new ApiKey();
            if (outerTag)
            {
                xmlIn = xmlIn["ApiKey"];
            }
            apiPwd.UserName = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "UserName", "");
            apiPwd.Key = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "Key", "");
            return apiPwd;
        }

        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("ApiKey");

            XmlHelper.AddElementCryptedLegacy(xmlOut, "UserName", this.UserName);
            XmlHelper.AddElementCryptedLegacy(xmlOut, "Key", this.Key);

            if (outerTag)
                xmlOut.WriteEndElement();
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

        public HdApiConfig()
        {
            Host = "0.0.0.0";
            Port = 9003;
            Certificate = "";
            Enabled = false;
            ApiKeys = new List<ApiKey>();
        }

        public static HdApiConfig LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            HdApiConfig config = new HdApiConfig();
            if (outerTag)
            {
                xmlIn = xmlIn["HdApiConfig"];
            }
            config.Host = XmlHelper.LoadElementString(xmlIn, "Host", "");
            config.Port = XmlHelper.LoadElementInt(xmlIn, "Port", 0);
            // XmlConvert.ToBoolean accepts true, false, 1 and 0. The "0" fallback yields false,
            // and any other text throws FormatException.
            config.Enabled = XmlConvert.ToBoolean(XmlHelper.LoadElementString(xmlIn, "Enabled", "0"));
            config.Certificate = XmlHelper.LoadElementString(xmlIn, "Certificate", "");
            // An ApiKeys element is required: if it is absent, the indexer returns null and
            // SelectNodes throws. Entries are loaded with outerTag false because each selected
            // node is already an ApiKey element.
            foreach (XmlNode apiNode in xmlIn["ApiKeys"].SelectNodes("ApiKey"))
            {
                config.ApiKeys.Add(ApiKey.LoadFromXml(apiNode, false));
            }
            return config;
        }

        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("HdApiConfig");
            }
            XmlHelper.AddElement(xmlOut, "Host", Host);
            XmlHelper.AddElement(xmlOut, "Port", Port);
            XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
            XmlHelper.AddElement(xmlOut, "Certificate", Certificate);
            // The ApiKeys wrapper is always written, even for an empty list, and LoadFromXml
            // relies on this.
            xmlOut.WriteStartElement("ApiKeys");
            foreach (ApiKey user in ApiKeys)
            {
                // Each key writes its own ApiKey wrapper, which is the shape LoadFromXml selects.
                user.SaveToXml(xmlOut, true);
            }
            xmlOut.WriteEndElement();
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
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
        public List<HdApiStreamInfo> Streams;
        [DataMember]
        public string Error;
        /// <summary>
        /// Streams is not created here and stays null until it is assigned.
        /// </summary>
        public HdApiInfo()
        {
            Host = "0.0.0.0";
            Port = 9003;
            CertificatePem = "";
            CertificateThumbprint = "";
            Enabled = false;
            Clients = new List<HdApiClientInfo>();
        }

        /// <summary>
        /// Returns the latest RequestDateLocal across Clients, or DateTime.MinValue when Clients is
        /// null or empty. Example: requests at 09:00 and 11:30 local time give 11:30.
        /// </summary>
        public DateTime LastMessageTime
        {
            get
            {
                DateTime lastTime = DateTime.MinValue;
                if (Clients != null)
                {
                    foreach (var apiPing in Clients)
                    {
                        // CompareTo compares ticks only and ignores Kind; every value compared
                        // here is a local time from RequestDateLocal.
                        if (lastTime.CompareTo(apiPing.RequestDateLocal) < 0)
                        {
                            lastTime = apiPing.RequestDateLocal;
                        }
                    }
                }
                return lastTime;
            }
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
        /// ToLocalTime treats an Unspecified Kind as UTC and returns a Local value unchanged.
        /// </summary>
        public DateTime RequestDateLocal
        {
            get 
            {
                return RequestDateUtc.ToLocalTime();
            }
        }


        public HdApiClientInfo()
        {
            Address = "";
            User = "";
            ApiMethod = "";
        }
    }

    [DataContract]
    public class HdApiStreamInfo
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string ApiMethod { get; set; }
        [DataMember]
        public int SigCount { get; set; }
        [DataMember]
        public DateTime RequestDateUtc { get; set; }
        public DateTime RequestDateLocal
        {
            get 
            {
                return RequestDateUtc.ToLocalTime();
            }
        }

        public HdApiStreamInfo()
        {
            Address = "";
            User = "";
            ApiMethod = "";
        }

        /// <summary>
        /// requestTime is stored as given, without converting its Kind, and RequestDateLocal
        /// converts it on read.
        /// </summary>
        public HdApiStreamInfo(string address, string user, string apiMethod, int sigCount, DateTime requestTime)
        {
            Address = address;
            User = user;
            ApiMethod = apiMethod;
            RequestDateUtc = requestTime;
            SigCount = sigCount;
        }
    }
}
