/*
 * Holds the SNMP agent settings and writes them to XML and back. SnmpConfig keeps the port,
 * enabled flag, community, code page and one SnmpUser with credentials and security modes.
 * SnmpClientInfo, SnmpValue and SnmpInfo are data contracts for reporting the agent's state and
 * its clients.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace qualelia.HD.Common
{
    [DataContract]
    public class SnmpUser : IEquatable<SnmpUser>
    {
        /// <summary>
        /// The private fields carry the DataMember attributes, so the serialized names are the
        /// field names, not the property names.
        /// </summary>
        [DataMember]
        private string name;

        [DataMember]
        private string pass;

        [DataMember]
        private string encryptKey;

        [DataMember]
        private SnmpEncryption encryptMode;

        [DataMember]
        private SnmpAuthentication authMode;

        /// <summary>
        /// A new user has empty strings, no encryption and Md5 authentication.
        /// </summary>
        public SnmpUser()
        {
            name = "";
            Password = "";
            EncryptKey = "";
            EncryptMode = SnmpEncryption.None;
            AuthMode = SnmpAuthentication.Md5;
        }

        public string Name { get => name; set => name = value; }
        public string Password { get => pass; set => pass = value; }
        public string EncryptKey { get => encryptKey; set => encryptKey = value; }
        public SnmpEncryption EncryptMode { get => encryptMode; set => encryptMode = value; }
        public SnmpAuthentication AuthMode { get => authMode; set => authMode = value; }

        public bool Equals(SnmpUser other)
        {
            // Equal only when all five fields match; strings compare by value, so two freshly
            // constructed users are equal.
            return other != null
                && this.authMode == other.authMode
                && this.encryptMode == other.encryptMode
                && this.encryptKey == other.encryptKey
                && this.name == other.name
                && this.pass == other.pass;
        }
    }

    [DataContract]
    public class SnmpConfig : IEquatable<SnmpConfig>
    {
        [DataMember]
        public int Port;

        [DataMember]
        public bool Enabled;

        [DataMember]
        public string Community;

        [DataMember]
        public int CodePage;

        [DataMember]
        public SnmpUser User;

        public SnmpConfig()
        {
            // Defaults: port 1614, disabled, community "public", an empty user, and the code page
            // of Encoding.Default.
            Port = 1614;
            Enabled = false;
            Community = "public";
            User = new SnmpUser();
            CodePage = Encoding.Default.CodePage;
        }

        public bool Equals(SnmpConfig cfg)
        {
            // The user is compared through SnmpUser.Equals, so two configs are equal only when
            // their credentials match too.
            return cfg != null && Port == cfg.Port && Enabled == cfg.Enabled && Community == cfg.Community && CodePage == cfg.CodePage && User.Equals(cfg.User);
        }

        public void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("Snmp");

            XmlHelper.AddElement(xmlOut, "Port", Port);
            XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
            XmlHelper.AddElement(xmlOut, "Community", Community);
            XmlHelper.AddElement(xmlOut, "CodePage", CodePage);

            // User fields are written flat inside the Snmp element, not in a nested user element,
            // and LoadFromXml reads them back the same way.
            XmlHelper.AddElement(xmlOut, "User", User.Name);
            XmlHelper.AddElement(xmlOut, "Pass", User.Password);
            XmlHelper.AddElement(xmlOut, "Key", User.EncryptKey);
            XmlHelper.AddElement(xmlOut, "Encr", (int)User.EncryptMode);
            XmlHelper.AddElement(xmlOut, "Auth", (int)User.AuthMode);

            if (outerTag) xmlOut.WriteEndElement();
        }

        public static SnmpConfig LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            // Starting from a new config gives CodePage its default before the file is read, so
            // that default can serve as the fallback below.
            SnmpConfig rsl = new SnmpConfig();
            if (outerTag)
                xmlIn = xmlIn["Snmp"];
            // Port falls back to 1614 and CodePage to the default when their elements are missing;
            // the other fields take whatever XmlHelper returns for a missing element.
            rsl.Port = XmlHelper.LoadElementInt(xmlIn, "Port", 1614);
            rsl.Enabled = XmlHelper.LoadElementBool(xmlIn, "Enabled");
            rsl.Community = XmlHelper.LoadElementString(xmlIn, "Community");
            rsl.CodePage = XmlHelper.LoadElementInt(xmlIn, "CodePage", rsl.CodePage);

            rsl.User.Name = XmlHelper.LoadElementString(xmlIn, "User");
            rsl.User.Password = XmlHelper.LoadElementString(xmlIn, "Pass");
            rsl.User.EncryptKey = XmlHelper.LoadElementString(xmlIn, "Key");
            // The modes are stored as integers and cast back without range checks.
            rsl.User.EncryptMode = (SnmpEncryption)XmlHelper.LoadElementInt(xmlIn, "Encr");
            rsl.User.AuthMode = (SnmpAuthentication)XmlHelper.LoadElementInt(xmlIn, "Auth");

            return rsl;
        }
    }

    [DataContract]
    public class SnmpClientInfo
    {
        [DataMember]
        private string address;

        [DataMember]
        private string version;

        [DataMember]
        private uint messageCount;

        [DataMember]
        private DateTime lastMessageDate;

        public string Address { get => address; set => address = value; }
        public string Version { get => version; set => version = value; }
        public uint MessageCount { get => messageCount; set => messageCount = value; }
        public DateTime LastMessageDate { get => lastMessageDate; set => lastMessageDate = value; }
    }

    [DataContract]
    public class SnmpValue
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string Description;

        [DataMember]
        public string Type;

        [DataMember]
        public string Value;
    }

    [DataContract]
    public class SnmpInfo
    {
        [DataMember]
        public string Port;

        [DataMember]
        public bool Enabled;

        [DataMember]
        public string Error;

        [DataMember]
        public byte[] EngineID;

        [DataMember]
        public List<SnmpClientInfo> Clients;
    }
}
