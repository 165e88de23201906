using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.Mail.Common
{
	/// <summary>
	/// An SMTP account messages are sent from: the sender shown in the From line, the server, and
	/// the login (none when the user name is empty). Kept in XML with the user name and password
	/// stored through an IMailEncryptor.
	/// </summary>
	[DataContract]
	[Serializable]
	public class EmailAccountSettings
	{
		public EmailAccountSettings(string name)
		{
			Name = name;
			GUID = Guid.NewGuid();
		}

		[DataMember] public string Name { get; set; }
		[DataMember] public Guid GUID { get; set; }
		[DataMember] public bool Enabled { get; set; } = true;
		[DataMember] public string FullName { get; set; } = string.Empty;
		[DataMember] public string EmailAddress { get; set; } = string.Empty;
		[DataMember] public string SmtpServer { get; set; } = string.Empty;
		[DataMember] public int Port { get; set; } = 25;
		[DataMember] public string UserName { get; set; } = string.Empty;
		[DataMember] public string Password { get; set; } = string.Empty;

		public override string ToString()
		{
			return Name;
		}

		public void SaveToXml(XmlNode node, IMailEncryptor encryptor)
		{
			MailXml.Add(node, "Name", Name);
			MailXml.Add(node, "GUID", GUID);
			MailXml.Add(node, "Enabled", Enabled);
			MailXml.Add(node, "FullName", FullName);
			MailXml.Add(node, "EmailAddress", EmailAddress);
			MailXml.Add(node, "SmtpServer", SmtpServer);
			MailXml.Add(node, "Port", Port);
			encryptor.AddElementUserCrypted(node, "UserName", UserName);
			MailXml.Add(node, "Password", encryptor.Encrypt(Password));
		}

		/// <summary>
		/// A missing element leaves that setting as it is.
		/// </summary>
		public void LoadFromXml(XmlNode node, IMailEncryptor encryptor)
		{
			Name = MailXml.Get(node, "Name", Name);
			GUID = Guid.Parse(MailXml.Get(node, "GUID", GUID.ToString()));
			Enabled = bool.Parse(MailXml.Get(node, "Enabled", Enabled.ToString()));
			FullName = MailXml.Get(node, "FullName", FullName);
			EmailAddress = MailXml.Get(node, "EmailAddress", EmailAddress);
			SmtpServer = MailXml.Get(node, "SmtpServer", SmtpServer);
			Port = int.Parse(MailXml.Get(node, "Port", Port.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
			UserName = encryptor.LoadElementUserCrypted(node, "UserName", UserName);
			string password = MailXml.Get(node, "Password", null);
			if (password != null)
				Password = encryptor.Decrypt(password);
		}
	}
}
