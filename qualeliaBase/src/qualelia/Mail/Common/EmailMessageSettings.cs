using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.Mail.Common
{
	/// <summary>
	/// One alert message: which trigger sends it through which account, its address, subject,
	/// body and attachment texts (which may hold "[FIELD]" placeholders; addresses and attachment
	/// paths are separated by semicolons), and how long a failed send is retried.
	/// </summary>
	[DataContract]
	[Serializable]
	public class EmailMessageSettings
	{
		[DataMember] public bool Enabled { get; set; } = true;
		[DataMember] public Guid AccountID { get; set; }
		[DataMember] public string Trigger { get; set; } = string.Empty;
		[DataMember] public string ToField { get; set; } = string.Empty;
		[DataMember] public string CcField { get; set; } = string.Empty;
		[DataMember] public string BccField { get; set; } = string.Empty;
		[DataMember] public string Subject { get; set; } = string.Empty;
		[DataMember] public string Body { get; set; } = string.Empty;
		[DataMember] public string HtmlBody { get; set; } = string.Empty;
		[DataMember] public string Attachment { get; set; } = string.Empty;

		[DataMember] public int DeadTime { get; set; }

		/// <summary>
		/// A retried message gets the retry note in front of its subject.
		/// </summary>
		[DataMember] public bool MarkDelayed { get; set; } = true;

		[DataMember] public TimeSpan RetryPeriod { get; set; } = TimeSpan.FromMinutes(5);
		[DataMember] public TimeSpan TotalRetryTime { get; set; } = TimeSpan.FromMinutes(30);

		public EmailMessageSettings Clone()
		{
			return (EmailMessageSettings)MemberwiseClone();
		}

		public override string ToString()
		{
			return Subject;
		}

		public void SaveToXml(XmlNode node)
		{
			MailXml.Add(node, "Enabled", Enabled);
			MailXml.Add(node, "AccountID", AccountID);
			MailXml.Add(node, "Trigger", Trigger);
			MailXml.Add(node, "To", ToField);
			MailXml.Add(node, "Cc", CcField);
			MailXml.Add(node, "Bcc", BccField);
			MailXml.Add(node, "Subject", Subject);
			MailXml.Add(node, "Body", Body);
			MailXml.Add(node, "HtmlBody", HtmlBody);
			MailXml.Add(node, "Attachment", Attachment);
			MailXml.Add(node, "DeadTime", DeadTime);
			MailXml.Add(node, "MarkDelayed", MarkDelayed);
			MailXml.Add(node, "RetryPeriod", RetryPeriod);
			MailXml.Add(node, "TotalRetryTime", TotalRetryTime);
		}

		/// <summary>
		/// A missing element leaves that setting as it is.
		/// </summary>
		public void LoadFromXml(XmlNode node)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			Enabled = bool.Parse(MailXml.Get(node, "Enabled", Enabled.ToString()));
			AccountID = Guid.Parse(MailXml.Get(node, "AccountID", AccountID.ToString()));
			Trigger = MailXml.Get(node, "Trigger", Trigger);
			ToField = MailXml.Get(node, "To", ToField);
			CcField = MailXml.Get(node, "Cc", CcField);
			BccField = MailXml.Get(node, "Bcc", BccField);
			Subject = MailXml.Get(node, "Subject", Subject);
			Body = MailXml.Get(node, "Body", Body);
			HtmlBody = MailXml.Get(node, "HtmlBody", HtmlBody);
			Attachment = MailXml.Get(node, "Attachment", Attachment);
			DeadTime = int.Parse(MailXml.Get(node, "DeadTime", DeadTime.ToString(inv)), inv);
			MarkDelayed = bool.Parse(MailXml.Get(node, "MarkDelayed", MarkDelayed.ToString()));
			RetryPeriod = TimeSpan.Parse(MailXml.Get(node, "RetryPeriod", RetryPeriod.ToString()), inv);
			TotalRetryTime = TimeSpan.Parse(MailXml.Get(node, "TotalRetryTime", TotalRetryTime.ToString()), inv);
		}
	}
}
