/*
 * Carries one validation result: a severity type, a text, an overwrite flag, an indention level
 * and a UTC creation stamp. Level maps the severity onto the logging library's levels. Equality
 * and hashing use type, text, overwrite and indention but not the stamp.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	[Serializable]
    [DataContract]
	public class HdValidationMessage : IEquatable<HdValidationMessage>
	{
		[DataMember] private HdValidationType type;

        [DataMember] private string text;

        [DataMember] private bool overwrite;

        [DataMember] private short indention;

        [DataMember] private DateTime stamp;

		#region Static

		/// <summary>
		/// Both Ignore overloads have empty bodies, so calling them has no effect on the message.
		/// </summary>
		public static void Ignore(HdValidationMessage message)
		{
		}

		public static void Ignore(HdValidationMessage[] messages)
		{
		}

		#endregion

		#region C'tor

		public HdValidationMessage(HdValidationType type, string text)
			: this(type, text, false, 0)
		{
		}

		public HdValidationMessage(HdValidationType type, string text, bool overwrite, short indention)
		{
			this.type = type;
			// A null text is stored as an empty string, so a newly built message never holds null
			// text.
			this.text = text == null ? "" : text;
			this.overwrite = overwrite;
			this.indention = indention;
			// The stamp is taken in UTC at construction; StampLocal converts it for display.
			this.stamp = DateTime.UtcNow;
		}

		#endregion

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public HdValidationType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Gets the corresponding qualeliaLogger log level.
		/// </summary>
		public qualelia.Logging.Level Level
		{
			get
			{
				switch (type)
				{
					case HdValidationType.Debug:
						return qualelia.Logging.Level.Debug;
					case HdValidationType.Info:
						return qualelia.Logging.Level.Info;
					case HdValidationType.Error:
						// Error maps to the Exception level, and any type not listed here yields
						// None.
						return qualelia.Logging.Level.Exception;
					case HdValidationType.Warning:
						return qualelia.Logging.Level.Warning;
					default:
						return qualelia.Logging.Level.None;
				}
			}
		}

		/// <summary>
		/// Gets or sets the message text.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Gets or sets the overwrite property.
		/// </summary>
		public bool Overwrite
		{
			get { return overwrite; }
			set { overwrite = value; }
		}

		/// <summary>
		/// Gets or sets the indention property, this will create an indented list.
		/// </summary>
		public short Indention
		{
			get { return indention; }
			set { indention = value; }
		}

		/// <summary>
		/// Gets or sets the time stamp.
		/// </summary>
		public DateTime Stamp
		{
			get { return stamp; }
			set { stamp = value; }
		}

		/// <summary>
		/// Gets the local time for <see cref="Stamp"/>.
		/// </summary>
		public DateTime StampLocal
		{
			get { return stamp.ToLocalTime(); }
		}

		#region IEquatable

		public override bool Equals(object obj)
		{
			return this.Equals(obj as HdValidationMessage);
		}

		public bool Equals(HdValidationMessage other)
		{
			// The stamp is left out, so two messages with the same content created at different
			// times are equal.
			return (object)other != null && other.text == this.text && other.type == this.type && other.overwrite == this.overwrite && other.indention == this.indention;
		}

		public static bool operator ==(HdValidationMessage a, HdValidationMessage b)
		{
			if ((object)a == null)
				return (object)b == null;
			return a.Equals(b);
		}

		public static bool operator !=(HdValidationMessage a, HdValidationMessage b)
		{
			// This repeats the == logic inline: two nulls are equal, and a null never equals an
			// instance.
			return !((object)a == null ? (object)b == null : a.Equals(b));
		}

		public override int GetHashCode()
		{
			// Uses FNV-style combining over the same four fields Equals compares. It starts from
			// the offset basis times the prime, then xors in each field's hash and multiplies by
			// the prime.
			return ((((unchecked((int)2166136261 * 16777619)) ^ (text == null ? 0 : text.GetHashCode())) * 16777619 ^ type.GetHashCode()) * 16777619 ^ overwrite.GetHashCode()) * 16777619 ^ indention.GetHashCode();
		}

		#endregion
	}
}
