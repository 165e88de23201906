/*
 * Holds the SNMP agent's settings: port, on/off flag, community, code page and a single user with
 * authentication and encryption modes. Both classes compare by value over all their fields.
 * SaveToXml and LoadFromXml flatten the user into the same level as the other settings, optionally
 * wrapped in an Snmp element. The user name, password and key go through XmlHelper's CryptedLegacy
 * pair, while every other value is written plainly.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;


namespace qualelia.HD.Common.Status
{
    /// <summary>
    /// The private fields carry the DataMember attributes, so data-contract serialization works on
    /// the fields and the properties only wrap them.
    /// </summary>
    [DataContract]
    public class SnmpUser : IEquatable<SnmpUser>
    {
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
        /// Defaults are empty strings, no encryption and Md5 authentication.
        /// </summary>
        public SnmpUser()
        {
            Name = "";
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

        #region IEquatable<SnmpUser> Members

        /// <summary>
        /// Returns false for null. String fields are compared with ==, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool Equals(SnmpUser other)
        {
            return other != null &&
                authMode == other.authMode &&
                encryptMode == other.encryptMode &&
                encryptKey == other.encryptKey &&
                name == other.name &&
                pass == other.pass;
        }

        #endregion
    }

    [DataContract]
    public class SnmpConfig : IEquatable<SnmpConfig>
    {
        [DataMember]
        public Int32 Port;
        [DataMember]
        public Boolean Enabled;
        [DataMember]
        public string Community;
        [DataMember]
        public int CodePage;
        [DataMember]
        public SnmpUser User;

        public SnmpConfig()
        {
            // Encoding.Default depends on the machine and runtime, so a fresh instance's CodePage
            // can differ between hosts.
            Port = 1614;
            Enabled = false;
            Community = "public";
            User = new SnmpUser();
            CodePage = Encoding.Default.CodePage;
        }

        #region IEquatable<SnmpConfig> Members

        public bool Equals(SnmpConfig cfg)
        {
            // The user is compared by value through SnmpUser.Equals.
            return cfg != null &&
                Port == cfg.Port &&
                Enabled == cfg.Enabled &&
                Community == cfg.Community &&
                CodePage == cfg.CodePage &&
                User.Equals(cfg.User);
        }

        #endregion

        /// <summary>
        /// When outerTag is true, the values are wrapped in an Snmp element; LoadFromXml must be
        /// called with the same flag to find them.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("Snmp");

            XmlHelper.AddElement(xmlOut, "Port", Port);
            XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
            XmlHelper.AddElement(xmlOut, "Community", Community);
            XmlHelper.AddElement(xmlOut, "CodePage", CodePage);
            // Each user field becomes a top-level element: User, Pass and Key are written with the
            // legacy encoding, and Encr and Auth as integers.
            XmlHelper.AddElementCryptedLegacy(xmlOut, "User", User.Name);
            XmlHelper.AddElementCryptedLegacy(xmlOut, "Pass", User.Password);
            XmlHelper.AddElementCryptedLegacy(xmlOut, "Key", User.EncryptKey);
            XmlHelper.AddElement(xmlOut, "Encr", (int)User.EncryptMode);
            XmlHelper.AddElement(xmlOut, "Auth", (int)User.AuthMode);

            if (outerTag)
                xmlOut.WriteEndElement(); // Snmp
        }

        public static SnmpConfig LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            SnmpConfig result = new SnmpConfig();

            if (outerTag)
                xmlIn = xmlIn["Snmp"];

            // When an element is missing, Community falls back to "" rather than the constructor's
            // "public", and CodePage keeps the constructor's machine value.
            result.Port = XmlHelper.LoadElementInt(xmlIn, "Port", 1614);
            result.Enabled = XmlHelper.LoadElementBool(xmlIn, "Enabled", false);
            result.Community = XmlHelper.LoadElementString(xmlIn, "Community", "");
            result.CodePage = XmlHelper.LoadElementInt(xmlIn, "CodePage", result.CodePage);
            result.User.Name = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "User", "");
            result.User.Password = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "Pass", "");
            result.User.EncryptKey = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "Key", "");
            // A missing Encr or Auth element gives the enum member numbered 0, which need not be
            // the constructor's None and Md5 defaults.
            result.User.EncryptMode = (SnmpEncryption)XmlHelper.LoadElementInt(xmlIn, "Encr", 0);
            result.User.AuthMode = (SnmpAuthentication)XmlHelper.LoadElementInt(xmlIn, "Auth", 0);

            return result;
        }
    }
}
