using System;
using System.Collections.Generic;
using System.Xml;

namespace qualelia.Mail.Common
{
	/// <summary>
	/// The e-mail configuration the account and message editors work on.
	/// </summary>
	public interface IMailDataSource
	{
		List<EmailAccountSettings> AccountList { get; }

		List<EmailMessageSettings> MessageList { get; }

		List<EmailFieldConfig> Fields { get; }

		Guid DefaultAccount { get; set; }

		string SenderApplicationName { get; }

		EmailAccountSettings GetAccountSettings(Guid guid);
	}

	/// <summary>
	/// How account credentials are stored: the user name through its own element helpers, the
	/// password as an encrypted string.
	/// </summary>
	public interface IMailEncryptor
	{
		void AddElementUserCrypted(XmlNode parent, string key, string value);

		string LoadElementUserCrypted(XmlNode parent, string key, string defaultVal);

		string Encrypt(string value);

		string Decrypt(string encryptedValue);
	}

	/// <summary>
	/// A list of fields that can be dragged or double-clicked into a message.
	/// </summary>
	public interface IEmailFieldsTreeCtrl
	{
		List<EmailFieldConfig> AdditionalFields { get; }

		event EventHandler FieldDoubleClick;
	}

	/// <summary>
	/// Settings are kept as the inner text of child elements; a missing element gives the default.
	/// </summary>
	internal static class MailXml
	{
		public static void Add(XmlNode parent, string key, object value)
		{
			XmlElement element = parent.OwnerDocument.CreateElement(key);
			element.InnerText = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			parent.AppendChild(element);
		}

		public static string Get(XmlNode parent, string key, string defaultVal)
		{
			return parent[key]?.InnerText ?? defaultVal;
		}
	}
}
