/*
 * Defines the serializable records for the OPC UA side: a user, a network interface, an endpoint,
 * and the session, subscription and connection-count snapshots used for display. OpcUser and
 * OpcEndpoint write themselves as a named XML element and load back from that element's children,
 * using a fresh instance's values as fallbacks. OpcSession and OpcSubscription take every value in
 * their constructors and render text through localized format strings from Properties.Resources.
 * The two Active classes pair a name or policy with a connection count and compare on all of these
 * members.
 */
using qualelia.HD.Core;
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace qualelia.HD.Common.Status
{
    [Serializable]
    [DataContract]
    public class OpcUser : ICloneable
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Certificate { get; set; }

        /// <summary>
        /// Writes an OpcUser wrapper element; LoadFromXml expects to be handed that element itself,
        /// not its parent.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut)
        {
            xmlOut.WriteStartElement("OpcUser");
            XmlHelper.AddElement(xmlOut, "Username", Username);
            XmlHelper.AddElement(xmlOut, "Certificate", Certificate);
            xmlOut.WriteEndElement();
        }

        public static OpcUser LoadFromXml(XmlNode xmlIn)
        {
            var user = new OpcUser();
            // A new OpcUser has a null Username and Certificate, so a missing element falls back
            // to null.
            user.Username = XmlHelper.LoadElementString(xmlIn, "Username", user.Username);
            user.Certificate = XmlHelper.LoadElementString(xmlIn, "Certificate", user.Certificate);
            return user;
        }

        /// <summary>
        /// Makes a shallow field copy, so the two objects share the same string instances.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    [DataContract]
    public class ServerInterface
    {
        [DataMember]
        public string InterfaceName { get; set; }
        [DataMember]
        public System.Collections.Generic.List<string> IpAddresses { get; set; } = new System.Collections.Generic.List<string>();
    }

    [DataContract]
    public class OpcEndpoint : ICloneable
    {
        /// <summary>
        /// The defaults describe a TCP endpoint on localhost port 4840. Url is stored separately
        /// and is not rebuilt when IpAddress or Port changes.
        /// </summary>
        public OpcEndpoint()
        {
            Interface = "All";
            Protocol = "TCP";
            IpAddress = "localhost";
            Port = 4840;
            Url = "opc.tcp://localhost:4840";
        }

        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string Interface { get; set; }
        [DataMember]
        public string IpAddress { get; set; }
        [DataMember]
        public int Port { get; set; }
        [DataMember]
        public string Protocol { get; set; }


        public void SaveToXml(XmlWriter xmlOut)
        {
            xmlOut.WriteStartElement("OpcEndpoint");
            XmlHelper.AddElement(xmlOut, "Url", Url);
            XmlHelper.AddElement(xmlOut, "Interface", Interface);
            XmlHelper.AddElement(xmlOut, "IpAddress", IpAddress);
            XmlHelper.AddElement(xmlOut, "Port", Port);
            XmlHelper.AddElement(xmlOut, "Protocol", Protocol);
            xmlOut.WriteEndElement();
        }

        /// <summary>
        /// Each element falls back to the constructor default, so an empty OpcEndpoint element
        /// yields the localhost 4840 endpoint.
        /// </summary>
        public static OpcEndpoint LoadFromXml(XmlNode xmlIn)
        {
            var endpoint = new OpcEndpoint();
            endpoint.Url = XmlHelper.LoadElementString(xmlIn, "Url", endpoint.Url);
            endpoint.Interface = XmlHelper.LoadElementString(xmlIn, "Interface", endpoint.Interface);
            endpoint.IpAddress = XmlHelper.LoadElementString(xmlIn, "IpAddress", endpoint.IpAddress);
            endpoint.Port = XmlHelper.LoadElementInt(xmlIn, "Port", endpoint.Port);
            endpoint.Protocol = XmlHelper.LoadElementString(xmlIn, "Protocol", endpoint.Protocol);
            return endpoint;
        }

        /// <summary>
        /// Makes a shallow copy, as in OpcUser; all members are strings or an int.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    [DataContract]
    public class OpcSession
    {
        /// <summary>
        /// There is no parameterless constructor, so every value is supplied here.
        /// </summary>
        public OpcSession(string sessionId, DateTime creationTime, string applicationUri, string applicationCertificate, string userName, string logonPolicy, string securityPolicy, string securityMode, string endpointUrl, double sessionTimeout, bool active)
        {
            SessionId = sessionId;
            CreationTime = creationTime;
            ApplicationUri = applicationUri;
            ApplicationCertificate = applicationCertificate;
            UserName = userName;
            LogonPolicy = logonPolicy;
            SecurityPolicy = securityPolicy;
            SecurityMode = securityMode;
            EndpointUrl = endpointUrl;
            SessionTimeout = sessionTimeout;
            Active = active;
        }

        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public DateTime CreationTime { get; set; }
        [DataMember]
        public string ApplicationUri { get; set; }
        /// <summary>
        /// Not public, but still carried by the data contract because DataMember applies to
        /// non-public members. The same holds for EndpointUrl and SessionTimeout. Outside the
        /// class, these three values are visible only through DetailedInfo.
        /// </summary>
        [DataMember]
        string ApplicationCertificate { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string LogonPolicy { get; set; }
        [DataMember]
        public string SecurityPolicy { get; set; }
        [DataMember]
        public string SecurityMode { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        string EndpointUrl { get; set; }
        [DataMember]
        double SessionTimeout { get; set; }

        public string ActiveYesNo
        {
            get
            {
                return Active ? Properties.Resources.Yes : Properties.Resources.No;
            }
        }

        /// <summary>
        /// Builds one line per value with AppendLine, so the text ends in a line break. The Active
        /// line uses the same Yes/No resources as ActiveYesNo.
        /// </summary>
        public string DetailedInfo
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendLine(string.Format(Properties.Resources.OpcSessionId, SessionId));
                sb.AppendLine(string.Format(Properties.Resources.OpcCreateTime, CreationTimeFormatted));
                sb.AppendLine(string.Format(Properties.Resources.OpcClientUri, ApplicationUri));
                sb.AppendLine(string.Format(Properties.Resources.OpcClientCertificate, ApplicationCertificate));
                sb.AppendLine(string.Format(Properties.Resources.OpcLogonPolicyWithUserName, LogonPolicy, UserName));
                sb.AppendLine(string.Format(Properties.Resources.OpcSecurityPolicyWithMode, SecurityPolicy, SecurityMode));
                sb.AppendLine(string.Format(Properties.Resources.OpcClientEndpoint, EndpointUrl));
                sb.AppendLine(string.Format(Properties.Resources.OpcSessionTimeout, SessionTimeout));
                if (Active)
                    sb.AppendLine(string.Format(Properties.Resources.OpcSessionActive, Properties.Resources.Yes));
                else
                    sb.AppendLine(string.Format(Properties.Resources.OpcSessionActive, Properties.Resources.No));
                return sb.ToString();
            }
        }

        public string CreationTimeFormatted
        {
            get
            {
                return Extensions.ToGuiString(CreationTime, false);
            }
        }
    }

    [DataContract]
    public class OpcSubscription
    {
        public OpcSubscription(uint subscriptionId, byte priority, double publishingInterval, uint maxKeepAliveCount, uint maxLifetimeCount, uint maxNotificationsPerPublish, bool publishingEnabled, uint monitoredItemCount, string sessionId, string userName)
        {
            SubscriptionId = subscriptionId;
            Priority = priority;
            PublishingInterval = publishingInterval;
            MaxKeepAliveCount = maxKeepAliveCount;
            MaxLifetimeCount = maxLifetimeCount;
            MaxNotificationsPerPublish = maxNotificationsPerPublish;
            PublishingEnabled = publishingEnabled;
            MonitoredItemCount = monitoredItemCount;
            SessionId = sessionId;
            UserName = userName;
        }
        [DataMember]
        public uint SubscriptionId { get; set; }
        [DataMember]
        public double PublishingInterval { get; set; }
        [DataMember]
        public uint MonitoredItemCount { get; set; }
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public byte Priority { get; set; }
        [DataMember]
        public uint MaxKeepAliveCount { get; set; }
        [DataMember]
        public uint MaxLifetimeCount { get; set; }
        [DataMember]
        public uint MaxNotificationsPerPublish { get; set; }
        [DataMember]
        public bool PublishingEnabled { get; set; }

        /// <summary>
        /// Shows five of the ten values: publishing flag, priority, keep-alive count, lifetime
        /// count and notifications per publish. The ids, interval, item count, session and user are
        /// left out. Each line ends with \n rather than Environment.NewLine.
        /// </summary>
        public string DetailedInfo
        {
            get
            {
                return string.Format(Properties.Resources.OpcSubsPublishingEnabled, PublishingEnabled) + "\n" +
                    string.Format(Properties.Resources.OpcSubsPriority, Priority) + "\n" +
                    string.Format(Properties.Resources.OpcSubsKeepAliveCount, MaxKeepAliveCount) + "\n" +
                    string.Format(Properties.Resources.OpcSubsLifetimeCount, MaxLifetimeCount) + "\n" +
                    string.Format(Properties.Resources.OpcSubsNotificationsPerPublish, MaxNotificationsPerPublish) + "\n";
            }
        }

        /// <summary>
        /// Builds the same five lines as DetailedInfo, but each is indented by a tab, giving
        /// "\t&lt;line&gt;\n\t&lt;line&gt;\n...".
        /// </summary>
        public string ToLogFileString()
        {
            return "\t" + string.Format(Properties.Resources.OpcSubsPublishingEnabled, PublishingEnabled) + "\n\t" +
                    string.Format(Properties.Resources.OpcSubsPriority, Priority) + "\n\t" +
                    string.Format(Properties.Resources.OpcSubsKeepAliveCount, MaxKeepAliveCount) + "\n\t" +
                    string.Format(Properties.Resources.OpcSubsLifetimeCount, MaxLifetimeCount) + "\n\t" +
                    string.Format(Properties.Resources.OpcSubsNotificationsPerPublish, MaxNotificationsPerPublish) + "\n";
        }
    }

    [DataContract]
    public class OpcActiveLogonMode
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int ActiveConnections { get; set; }
        /// <summary>
        /// Overloads rather than overrides object.Equals, so List.Contains, dictionaries and ==
        /// still compare references; only direct calls use this member check. A null other throws
        /// NullReferenceException.
        /// </summary>
        public bool Equals(OpcActiveLogonMode other)
        {
            return other.ActiveConnections == ActiveConnections && other.Name == Name;
        }
    }

    [DataContract]
    public class OpcActiveSecurityMode
    {
        [DataMember]
        public string Policy { get; set; }
        [DataMember]
        public string Mode { get; set; }
        [DataMember]
        public int ActiveConnections { get; set; }

        /// <summary>
        /// Uses the same overload pattern as OpcActiveLogonMode.Equals: policy, mode and connection
        /// count must all match.
        /// </summary>
        public bool Equals(OpcActiveSecurityMode other)
        {
            return other.ActiveConnections == ActiveConnections && other.Policy == Policy && other.Mode == Mode;
        }
    }
}
