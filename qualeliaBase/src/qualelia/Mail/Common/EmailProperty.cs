using System;

namespace qualelia.Mail.Common
{
	/// <summary>
	/// The parts of a message that may hold "[NAME]" field placeholders; the values number the
	/// per-part placeholder lists of a message.
	/// </summary>
	public enum EmailProperty
	{
		To,
		Cc,
		Bcc,
		Subject,
		Body,
		HtmlBody,
		Attachment
	}

	/// <summary>
	/// One placeholder found in a message part: where it starts and its bracketed text. Orders by
	/// position, so a sorted list follows the text.
	/// </summary>
	public class EmailField : IComparable<EmailField>
	{
		public EmailField(int position, string field)
		{
			Position = position;
			Field = field;
		}

		public int Position { get; }

		public string Field { get; }

		public int CompareTo(EmailField other)
		{
			return Position.CompareTo(other.Position);
		}
	}
}
