/*
 * Models the mail settings and mail status records exchanged by the HD status layer. HdEmailConfig
 * keeps the account, message and field lists and writes or reads them as XML. It hands a fresh
 * HdMailEncryptor to each account's save and load so the account code can route its protected
 * values through it. HdEmailTestResult, HdEmailInfo and HdMessageInfo are data-contract carriers
 * for a mail test outcome and per-message state, with only small conversions such as the log level
 * and the send time.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using qualelia.HD.Core;
using qualelia.Mail.Common;
using qualelia.Logging;
using System.Runtime.Serialization;

public static class emailFields
{
    /// <summary>
    /// A fixed key, returned as the same literal on every read; the property has no setter.
    /// </summary>
    public static string TriggerMessage { get { return "TRIG_MSG"; } }
}


namespace qualelia.HD.Common.Status
{
    /// <summary>
    /// Adapter that the account serializer calls for its protected values. Encrypt and Decrypt
    /// forward to a paired helper, while the two element methods write and read the value as plain
    /// element text.
    /// </summary>
    public class HdMailEncryptor : IMailEncryptor
    {
        public void AddElementUserCrypted(XmlNode parent, string key, string defaultVal)
        {
            // Writes the value unchanged with XmlHelperWithoutSignalId. LoadElementUserCrypted
            // reads it back with XmlHelper.LoadElementString, so the two stay in step because both
            // use plain text.
            qualelia.Utilities.XmlHelperWithoutSignalId.AddElement(parent, key, defaultVal);
        }

        public string Decrypt(string encryptedValue)
        {
            return ObfuscateHelper.Deobfuscate(encryptedValue);
        }

        public string Encrypt(string value)
        {
            return ObfuscateHelper.Obfuscate(value);
        }

        public string LoadElementUserCrypted(XmlNode parent, string key, string defaultVal)
        {
            return XmlHelper.LoadElementString(parent, key, defaultVal);
        }
    }

    [DataContract]
    [Serializable]
    public class HdEmailConfig : IMailDataSource
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public List<EmailAccountSettings> accountList;
        [DataMember]
        public List<EmailMessageSettings> messageList;
        [DataMember]
        public List<EmailFieldConfig> fields;
        /// <summary>
        /// A protected field rather than an auto-property, so LoadFromXml can pass it straight to
        /// Guid.TryParse as an out argument.
        /// </summary>
        [DataMember]
        protected Guid defaultAccount;

        public HdEmailConfig()
        {
            accountList = new List<EmailAccountSettings>();
            messageList = new List<EmailMessageSettings>();
            fields = new List<EmailFieldConfig>();
        }

        /// <summary>
        /// Has no setter, so callers fill the existing list; LoadFromXml relies on this when it
        /// adds parsed accounts.
        /// </summary>
        public List<EmailAccountSettings> AccountList
        {
            get { return accountList; }
        }
        public List<EmailMessageSettings> MessageList
        {
            get { return messageList; }
            set { messageList = value; }
        }

        public Guid DefaultAccount
        {
            get { return defaultAccount; }
            set { defaultAccount = value; }
        }

        public List<EmailFieldConfig> Fields
        {
            get { return fields; }
        }

        public string SenderApplicationName
        {
            get { return "qualeliaHD"; }
        }

        /// <summary>
        /// Scans the list in order, so with duplicate GUIDs the first match wins. A GUID that no
        /// account carries, including Guid.Empty, yields null.
        /// </summary>
        public EmailAccountSettings GetAccountSettings(Guid guid)
        {
            for (int i = 0; i < accountList.Count; i++)
            {
                if (accountList[i].GUID == guid)
                    return accountList[i];
            }
            return null;
        }

        /// <summary>
        /// Writes Enabled and DefaultAccount, then one Account element per account and one Message
        /// element per message; Fields is not written. With outerTag false, the caller must already
        /// have an element open to hold these children.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Email");
            }
            // A scratch document used only as a node factory: each account or message is built in
            // a detached element, then copied to the writer with WriteTo.
            XmlDocument xmlDoc = new XmlDocument();
            XmlHelper.AddElement(xmlOut, "Enabled", Enabled);
            XmlHelper.AddElement(xmlOut, "DefaultAccount", defaultAccount.ToString());

            foreach (EmailAccountSettings account in accountList)
            {
                XmlNode node = xmlDoc.CreateElement("Account");
                // A new HdMailEncryptor is made per account; it holds no state, so one per call
                // behaves the same as a shared one.
                account.SaveToXml(node, new HdMailEncryptor());
                node.WriteTo(xmlOut);
            }

            foreach (EmailMessageSettings message in messageList)
            {
                XmlNode node = xmlDoc.CreateElement("Message");
                message.SaveToXml(node);
                node.WriteTo(xmlOut);
            }

            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the layout that SaveToXml writes, with accounts and messages picked out by their
        /// child element names.
        /// </summary>
        public static HdEmailConfig LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            HdEmailConfig config = new HdEmailConfig();
            if (outerTag)
            {
                // With outerTag true the Email child is required; if it is missing, the indexer
                // yields null and the later calls on xmlIn fail.
                xmlIn = xmlIn["Email"];
            }
            // Passes true as the fallback for Enabled, whereas a new HdEmailConfig starts with
            // Enabled false.
            config.Enabled = XmlHelper.LoadElementBool(xmlIn, "Enabled", true);
            foreach (XmlNode node in xmlIn.SelectNodes("Account"))
            {
                // Built with an empty string argument, then filled from the node.
                var account = new EmailAccountSettings(string.Empty);
                account.LoadFromXml(node, new HdMailEncryptor());
                config.AccountList.Add(account);
            }
            foreach (XmlNode node in xmlIn.SelectNodes("Message"))
            {
                var message = new EmailMessageSettings();
                message.LoadFromXml(node);
                config.MessageList.Add(message);
            }

            // A missing or malformed value, for example the "" fallback, fails TryParse and leaves
            // DefaultAccount at Guid.Empty. GetAccountSettings then finds no account unless one
            // carries that GUID.
            if (!Guid.TryParse(XmlHelper.LoadElementString(xmlIn, "DefaultAccount", ""), out config.defaultAccount))
            {
                config.DefaultAccount = Guid.Empty;
            }

            return config;
        }


    }

    [DataContract]
    public class HdEmailTestResult
    {
        [DataMember]
        public bool Finished;
        [DataMember]
        public string Message;
        /// <summary>
        /// Stored as the numeric priority so the data contract carries a plain int. LogLevel
        /// converts it to and from Level through Level.GetLevel.
        /// </summary>
        [DataMember]
        private int priority;

        public HdEmailTestResult()
        {
            Finished = false;
            Message = string.Empty;
            priority = Level.Info.Priority;
        }

        public Level LogLevel
        {
            get { return Level.GetLevel(priority); }
            set { priority = value.Priority; }
        }

    }

    [Serializable]
    [DataContract]
    public class HdEmailInfo
    {
        [DataMember]
        public bool Enabled;
        [DataMember]
        public string Error;
        [DataMember]
        public List<HdMessageInfo> messageInfo;

        public HdEmailInfo()
        {
            Enabled = false;
            Error = "";
            messageInfo = new List<HdMessageInfo>();
        }
    }


    [Serializable]
    [DataContract]
    public class HdMessageInfo
    {

        /// <summary>
        /// TriggerTag is not set here and so starts as null, unlike the other strings.
        /// </summary>
        public HdMessageInfo()
        {
            Subject = String.Empty;
            Trigger = String.Empty;
            Account = String.Empty;
            To = String.Empty;
            LastSent = DateTime.MinValue;
            Active = false;
        }
        [DataMember]
        public string subject;
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        [DataMember]
        public string trigger;
        public string Trigger
        {
            get { return trigger; }
            set { trigger = value; }
        }
        [DataMember]
        public string triggerTag;
        public string TriggerTag
        {
            get { return triggerTag; }
            set { triggerTag = value; }
        }
        [DataMember]
        public string account;
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        [DataMember]
        public string to;
        public string To
        {
            get { return to; }
            set { to = value; }
        }
        /// <summary>
        /// Stored as raw ticks. The setter keeps only Ticks and drops the Kind, and the getter
        /// always labels the result UTC. A local time set here therefore reads back as the same
        /// clock value marked UTC. The MinValue default is 0 ticks.
        /// </summary>
        [DataMember]
        public long lastSent;
        public DateTime LastSent
        {
            get { return new DateTime(lastSent, DateTimeKind.Utc); }
            set { lastSent = value.Ticks; }
        }
        [DataMember]
        public bool active;
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
    }
}
