/*
 * Holds an OPC server's settings: on/off flags, the accepted logon methods, six security policies,
 * the endpoints, users, server certificate, selected node ids and named integer preferences.
 * Validate checks its rules in a fixed order and throws at the first one broken, with a message
 * from the resource strings, or returns true. SaveToXml and LoadFromXml write and read an
 * OpcConfig element whose child names must agree between the two methods. Clone builds a deep copy
 * by cloning each endpoint, user and policy and copying the collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using qualelia.HD.Common.Status.Properties;

namespace qualelia.HD.Common.Status
{
    [Serializable]
    [DataContract]
    public class OpcConfig : ICloneable
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public bool PublishEverything;

        [DataMember]
        public bool AuthenticationAnonymous;

        [DataMember]
        public bool AuthenticationHdUser;

        [DataMember]
        public bool AuthenticationCertificate;

        /// <summary>
        /// Saved to XML as its integer value, so renumbering HdTreeMode changes the meaning of
        /// files already written.
        /// </summary>
        [DataMember]
        public HdTreeMode HdNodesSelectionMode;

        /// <summary>
        /// Named integer settings; in the code shown only "NodeIdVersion" is read, by
        /// GetNodeIdLegacyVersion.
        /// </summary>
        [DataMember]
        public Dictionary<string, long> IntegerPreferences = new Dictionary<string, long>();

        [DataMember]
        public string Certificate = "";

        [DataMember]
        public List<OpcEndpoint> Endpoints = new List<OpcEndpoint>();

        [DataMember]
        public List<OpcUser> OpcUsers = new List<OpcUser>();

        /// <summary>
        /// Each policy is switched on separately; Validate requires at least one of the six to be
        /// enabled.
        /// </summary>
        [DataMember]
        public SecurityPolicy PolicyNone = new SecurityPolicy();

        [DataMember]
        public SecurityPolicy PolicyBasic128Rsa15 = new SecurityPolicy();

        [DataMember]
        public SecurityPolicy PolicyBasic256 = new SecurityPolicy();

        [DataMember]
        public SecurityPolicy PolicyAes128_Sha256_RsaOaep = new SecurityPolicy();

        [DataMember]
        public SecurityPolicy PolicyBasic256Sha256 = new SecurityPolicy();

        [DataMember]
        public SecurityPolicy PolicyAes256_Sha256_RsaPss = new SecurityPolicy();

        /// <summary>
        /// Node id strings, written to XML as NodeId elements inside Nodes.
        /// </summary>
        [DataMember]
        public List<string> Nodes = new List<string>();

        public OpcConfig()
        {
        }

        public bool Validate()
        {
            // At least one logon method must be accepted.
            if (!AuthenticationAnonymous && !AuthenticationHdUser && !AuthenticationCertificate)
            {
                throw new Exception(Resources.OpcLogonPolicyRequired);
            }

            // PolicyNone has to stay first in this list, because RemoveAt(0) below drops it to
            // leave only the secured policies.
            List<SecurityPolicy> policies = new List<SecurityPolicy>
            {
                PolicyNone,
                PolicyBasic128Rsa15,
                PolicyBasic256,
                PolicyBasic256Sha256,
                PolicyAes256_Sha256_RsaPss,
                PolicyAes128_Sha256_RsaOaep
            };

            // Fails when all six policies are disabled.
            if (!policies.Where(x => x.Enabled).Any())
            {
                throw new Exception(Resources.OpcSecurityPolicyRequired);
            }

            // The None policy, when enabled, may only use mode None.
            if (PolicyNone.Enabled && PolicyNone.Mode != SecurityPolicy.SecurityMode.None)
            {
                throw new Exception(Resources.OpcNoneModeInvalid);
            }

            // From here on the list holds the five secured policies, and the HTTPS check below
            // also uses this reduced list.
            policies.RemoveAt(0);
            // An enabled secured policy set to mode None is rejected, for the same reason as the
            // check on PolicyNone above.
            if (policies.Any(x => x.Enabled && x.Mode == SecurityPolicy.SecurityMode.None))
            {
                throw new Exception(Resources.OpcNoneModeInvalid);
            }

            if (Endpoints == null || !Endpoints.Any())
            {
                throw new Exception(Resources.OpcEndpointRequired);
            }

            // The protocol is compared exactly with "HTTPS". Such an endpoint needs an enabled
            // secured policy that encrypts; a policy that only signs does not satisfy it.
            if (Endpoints.Exists(x => x.Protocol == "HTTPS"))
            {
                if (!policies.Any(x => x.Enabled && (x.Mode == SecurityPolicy.SecurityMode.SignEncrypt
                    || x.Mode == SecurityPolicy.SecurityMode.SignSignEncrypt)))
                {
                    throw new Exception(Resources.OpcHttpsRequiresSecurity);
                }
            }

            // Ports must be distinct across all endpoints, whatever their protocol: two endpoints
            // on the same port throw at the second one.
            HashSet<int> uniqueCheck = new HashSet<int>();
            foreach (OpcEndpoint endpoint in Endpoints)
            {
                if (!uniqueCheck.Add(endpoint.Port))
                {
                    throw new Exception(Resources.OpcEndpointUnique);
                }
            }

            if (String.IsNullOrEmpty(Certificate))
            {
                throw new Exception(Resources.OpcCertificateRequired);
            }

            HashSet<string> opcUserUniqueCheck = new HashSet<string>();
            foreach (OpcUser user in OpcUsers)
            {
                // Users without a certificate are skipped; any certificate string seen twice
                // throws. The comparison is the default ordinal, case-sensitive string comparison.
                if (!string.IsNullOrEmpty(user.Certificate) && !opcUserUniqueCheck.Add(user.Certificate))
                {
                    throw new Exception(Resources.OpcUserCertificateUnique);
                }
            }

            return true;
        }

        /// <summary>
        /// The wrapper elements Endpoints, OpcUsers, Nodes and Preferences are written even when
        /// empty, because LoadFromXml looks them up and calls SelectNodes on them without a null
        /// check.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut)
        {
            xmlOut.WriteStartElement("OpcConfig");
            XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
            XmlHelper.AddElement(xmlOut, "PublishEverything", PublishEverything);
            XmlHelper.AddElement(xmlOut, "Certificate", Certificate);

            xmlOut.WriteStartElement("Endpoints");
            foreach (OpcEndpoint endpoint in Endpoints)
            {
                endpoint.SaveToXml(xmlOut);
            }
            xmlOut.WriteEndElement(); // </Endpoints>

            XmlHelper.AddElement(xmlOut, "AuthenticationAnonymous", AuthenticationAnonymous);
            XmlHelper.AddElement(xmlOut, "AuthenticationHdUser", AuthenticationHdUser);
            XmlHelper.AddElement(xmlOut, "AuthenticationCertificate", AuthenticationCertificate);

            xmlOut.WriteStartElement("OpcUsers");
            foreach (OpcUser user in OpcUsers)
            {
                user.SaveToXml(xmlOut);
            }
            xmlOut.WriteEndElement(); // </OpcUsers>

            //Policies
            PolicyNone.SaveToXml(xmlOut, "PolicyNone");
            PolicyBasic128Rsa15.SaveToXml(xmlOut, "PolicyBasic128Rsa15");
            PolicyBasic256.SaveToXml(xmlOut, "PolicyBasic256");
            PolicyBasic256Sha256.SaveToXml(xmlOut, "PolicyBasic256Sha256");
            PolicyAes256_Sha256_RsaPss.SaveToXml(xmlOut, "PolicyAes256_Sha256_RsaPss");
            PolicyAes128_Sha256_RsaOaep.SaveToXml(xmlOut, "PolicyAes128_Sha256_RsaOaep");

            XmlHelper.AddElement(xmlOut, "HdNodesSelectionMode", (int)HdNodesSelectionMode);
            xmlOut.WriteStartElement("Nodes");
            foreach (string node in Nodes)
            {
                XmlHelper.AddElement(xmlOut, "NodeId", node);
            }
            xmlOut.WriteEndElement(); // Nodes

            xmlOut.WriteStartElement("Preferences");
            // Each pair becomes a Preference element holding Name and Value children.
            foreach (var prefkv in IntegerPreferences)
            {
                xmlOut.WriteStartElement("Preference");
                XmlHelper.AddElement(xmlOut, "Name", prefkv.Key);
                XmlHelper.AddElement(xmlOut, "Value", prefkv.Value);
                xmlOut.WriteEndElement();
            }
            xmlOut.WriteEndElement(); // Preferences

            xmlOut.WriteEndElement(); // OpcConfig
        }

        /// <summary>
        /// Takes the parent node and steps into its OpcConfig child. The defaults passed for simple
        /// values are the new object's own field values, false and "".
        /// </summary>
        public static OpcConfig LoadFromXml(XmlNode xmlConfig)
        {
            OpcConfig result = new OpcConfig();
            xmlConfig = xmlConfig["OpcConfig"];

            result.Enabled = XmlHelper.LoadElementBool(xmlConfig, "Enabled", result.Enabled);
            result.PublishEverything = XmlHelper.LoadElementBool(xmlConfig, "PublishEverything", result.PublishEverything);
            result.Certificate = XmlHelper.LoadElementString(xmlConfig, "Certificate", result.Certificate);
            // If the Endpoints element is absent, the indexer returns null and SelectNodes throws;
            // the same holds for OpcUsers, Nodes and Preferences.
            foreach (XmlNode endpointNode in xmlConfig["Endpoints"].SelectNodes("OpcEndpoint"))
            {
                result.Endpoints.Add(OpcEndpoint.LoadFromXml(endpointNode));
            }
            result.AuthenticationAnonymous = XmlHelper.LoadElementBool(xmlConfig, "AuthenticationAnonymous", result.AuthenticationAnonymous);
            result.AuthenticationHdUser = XmlHelper.LoadElementBool(xmlConfig, "AuthenticationHdUser", result.AuthenticationHdUser);
            result.AuthenticationCertificate = XmlHelper.LoadElementBool(xmlConfig, "AuthenticationCertificate", result.AuthenticationCertificate);
            foreach (XmlNode userNode in xmlConfig["OpcUsers"].SelectNodes("OpcUser"))
            {
                result.OpcUsers.Add(OpcUser.LoadFromXml(userNode));
            }

            // Each policy object from the constructor is replaced by a freshly loaded one.
            result.PolicyNone = SecurityPolicy.LoadFromXml(xmlConfig["PolicyNone"]);
            result.PolicyBasic128Rsa15 = SecurityPolicy.LoadFromXml(xmlConfig["PolicyBasic128Rsa15"]);
            result.PolicyBasic256 = SecurityPolicy.LoadFromXml(xmlConfig["PolicyBasic256"]);
            result.PolicyBasic256Sha256 = SecurityPolicy.LoadFromXml(xmlConfig["PolicyBasic256Sha256"]);
            result.PolicyAes256_Sha256_RsaPss = SecurityPolicy.LoadFromXml(xmlConfig["PolicyAes256_Sha256_RsaPss"]);
            result.PolicyAes128_Sha256_RsaOaep = SecurityPolicy.LoadFromXml(xmlConfig["PolicyAes128_Sha256_RsaOaep"]);
            result.HdNodesSelectionMode = (HdTreeMode)XmlHelper.LoadElementInt(xmlConfig, "HdNodesSelectionMode", (int)result.HdNodesSelectionMode);
            foreach (XmlNode nodeNode in xmlConfig["Nodes"].SelectNodes("NodeId"))
            {
                result.Nodes.Add(nodeNode.InnerText);
            }
            foreach (XmlNode prefNode in xmlConfig["Preferences"].SelectNodes("Preference"))
            {
                // A repeated name overwrites the earlier entry, so the last one wins. A missing
                // Name gives the key "" and a missing Value gives 0.
                result.IntegerPreferences[XmlHelper.LoadElementString(prefNode, "Name", "")] = XmlHelper.LoadElementLong(prefNode, "Value", 0);
            }

            return result;
        }

        /// <summary>
        /// The dictionary and node list are copied into new instances, so changes to the clone do
        /// not reach this object. Certificate is shared, which is harmless because strings cannot
        /// be changed.
        /// </summary>
        public object Clone()
        {
            OpcConfig result = new OpcConfig()
            {
                IntegerPreferences = new Dictionary<string, long>(IntegerPreferences),
                Enabled = Enabled,
                PublishEverything = PublishEverything,
                Certificate = Certificate,
                AuthenticationAnonymous = AuthenticationAnonymous,
                AuthenticationHdUser = AuthenticationHdUser,
                AuthenticationCertificate = AuthenticationCertificate,
                HdNodesSelectionMode = HdNodesSelectionMode,
                Nodes = new List<string>(Nodes)
            };

            // result.Endpoints starts as the empty list from the field initializer, so adding
            // clones here produces a separate copy.
            foreach (OpcEndpoint endpoint in Endpoints)
            {
                result.Endpoints.Add((OpcEndpoint)endpoint.Clone());
            }

            foreach (OpcUser user in OpcUsers)
            {
                result.OpcUsers.Add((OpcUser)user.Clone());
            }

            result.PolicyNone = (SecurityPolicy)PolicyNone.Clone();
            result.PolicyBasic128Rsa15 = (SecurityPolicy)PolicyBasic128Rsa15.Clone();
            result.PolicyBasic256 = (SecurityPolicy)PolicyBasic256.Clone();
            result.PolicyAes128_Sha256_RsaOaep = (SecurityPolicy)PolicyAes128_Sha256_RsaOaep.Clone();
            result.PolicyBasic256Sha256 = (SecurityPolicy)PolicyBasic256Sha256.Clone();
            result.PolicyAes256_Sha256_RsaPss = (SecurityPolicy)PolicyAes256_Sha256_RsaPss.Clone();

            return result;
        }

        /// <summary>
        /// Reads the "NodeIdVersion" preference; if it is not set, 0 is returned.
        /// </summary>
        /// <returns>The value of the NodeId version</returns>
        public long GetNodeIdLegacyVersion()
        {
            long version;
            return (IntegerPreferences.TryGetValue("NodeIdVersion", out version)) ? version : 0L;
        }

        /// <summary>
        /// An on/off flag plus a mode for one OPC security policy. MemberwiseClone is enough for a
        /// full copy because both fields are value types.
        /// </summary>
        [Serializable]
        [DataContract]
        public class SecurityPolicy : ICloneable
        {
            /// <summary>
            /// SignAndEncrypt and All share their numeric values with SignEncrypt and
            /// SignSignEncrypt. The names are therefore interchangeable in comparisons and in the
            /// integer saved to XML.
            /// </summary>
            public enum SecurityMode
            {
                None,
                Sign,
                SignEncrypt,
                SignSignEncrypt,
                // the names the status program uses for the same modes
                SignAndEncrypt = SignEncrypt,
                All = SignSignEncrypt,
            }

            [DataMember]
            public bool Enabled;

            [DataMember]
            public SecurityMode Mode;

            /// <summary>
            /// For example, an enabled policy in mode Sign gives "Enabled; Mode: Sign".
            /// </summary>
            public override string ToString()
            {
                string enabled = (this.Enabled) ? "Enabled" : "Disabled";
                return $"{enabled}; Mode: {Mode}";
            }

            public void SaveToXml(XmlWriter xmlOut, string name)
            {
                xmlOut.WriteStartElement(name);
                XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
                // Stored as an integer from 0 to 3, the same number LoadFromXml casts back.
                XmlHelper.AddElement(xmlOut, "Mode", (int)Mode);
                xmlOut.WriteEndElement();
            }

            public static SecurityPolicy LoadFromXml(XmlNode xmlIn)
            {
                SecurityPolicy result = new SecurityPolicy();
                result.Enabled = XmlHelper.LoadElementBool(xmlIn, "Enabled", result.Enabled);
                // The defaults passed are the new object's values, false and 0, which is None.
                result.Mode = (SecurityMode)XmlHelper.LoadElementInt(xmlIn, "Mode", (int)result.Mode);
                return result;
            }

            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }
    }
}
