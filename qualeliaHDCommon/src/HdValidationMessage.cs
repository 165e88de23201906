using System;
using System.Runtime.Serialization;
using qualelia.Logging;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Instance of a verification message with type, text, date to be reported while performing document reading.
	/// </summary>
	[Serializable]
	[DataContract]
	public class HdValidationMessage : IEquatable<HdValidationMessage>
	{
		[DataMember] private HdValidationType type;
		[DataMember] private string text;
		[DataMember] private bool overwrite;
		[DataMember] private short indention;
		[DataMember] private DateTime stamp;


		/// <summary>static method for outside clients to ignore messages</summary>
		public static void Ignore(HdValidationMessage message)
		{ }

		/// <summary>static method for outside clients to ignore messages</summary>
        public static void Ignore(HdValidationMessage[] messages)
		{ }

		/// <summary>Initializes a new validation message.</summary>
		public HdValidationMessage(HdValidationType type, string text)
			: this(type, text, false, 0)
		{
		}

		/// <summary>Initializes a new validation message.</summary>
		public HdValidationMessage(HdValidationType type, string text, bool overwrite, short indention)
		{
			this.type = type;
			// Null text is stored as empty, so Text is non-null after construction. The setter can
			// still assign null.
			this.text = text ?? "";
			this.overwrite = overwrite;
			this.indention = indention;
			// Stamp is taken in UTC at construction, and StampLocal converts it.
			this.stamp = DateTime.UtcNow;
		}


		/// <summary>Gets or sets the type of the error.</summary>
		public HdValidationType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>Gets or sets the type as log Level.</summary>
		public Level Level
		{
			get
			{
				// Error maps to Level.Exception. Any type not listed here maps to Level.None.
				switch (type)
				{
					case HdValidationType.Debug:
						return Level.Debug;
					case HdValidationType.Info:
						return Level.Info;
					case HdValidationType.Error:
						return Level.Exception;
					case HdValidationType.Warning:
						return Level.Warning;
				}

				return Level.None;
			}
		}

		/// <summary>Gets or sets the text of the comment message.</summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>Gets or sets the text of the overwrite flag.</summary>
		public bool Overwrite
		{
			get { return overwrite; }
			set { overwrite = value; }
		}

		/// <summary>Gets or sets the indention of text.</summary>
		public short Indention
		{
			get { return indention; }
			set { indention = value; }
		}

		/// <summary>Gets or sets the exact time of the creation of this instance.</summary>
		public DateTime Stamp
		{
			get { return stamp; }
			set { stamp = value; }
		}

		/// <summary>Gets or sets the localized exact time of the creation of this instance.</summary>
		public DateTime StampLocal
		{
			get { return stamp.ToLocalTime(); }
		}

		/// <summary>Determines whether this instance is equal to another instance.</summary>
		/// <remarks>Note the <see cref="stamp"/> member is ignored.</remarks>
		/// <param name="obj"></param>
		/// <returns><see langword="true"/> if yes; otherwise, <see langword="false"/>.</returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as HdValidationMessage);
		}

		/// <summary>Determines whether this instance is equal to another instance.</summary>
		/// <param name="other"></param>
		/// <returns><see langword="true"/> if yes; otherwise, <see langword="false"/>.</returns>
		public bool Equals(HdValidationMessage other)
		{
			// Stamp is left out, so messages with the same content raised at different times
			// compare equal. other != null goes through the overloaded operator, which calls back
			// into Equals(null) once before answering.
			return other != null 
				&& other.text == text
				&& other.type == type
				&& other.overwrite == overwrite
				&& other.indention == indention;
		}

		/// <summary>Determines whether two instances are equal or both are null.</summary>
		public static bool operator ==(HdValidationMessage a, HdValidationMessage b)
		{
			// The casts to object make the null tests plain reference checks. Comparing a with
			// null directly would call this operator again.
			object aObj = a;
			object bObj = b;
			if (aObj != null)
				return a.Equals(b);
			return bObj == null;
		}

		/// <summary>Determines whether two instances are not equal or only one is null.</summary>
		public static bool operator !=(HdValidationMessage a, HdValidationMessage b)
		{
			object aObj = a;
			object bObj = b;
			if (aObj != null)
				return !a.Equals(b);
			return bObj != null;
		}

		/// <summary>Returns a hash code for this instance.</summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Uses FNV-1 style mixing (offset basis 2166136261, prime 16777619) over the same four
			// fields as Equals, so equal messages hash alike.
			int hash = unchecked((int) 2166136261);
			unchecked
			{
				hash = (hash*16777619) ^ (text == null ? 0 : text.GetHashCode());
				hash = (hash*16777619) ^ (type.GetHashCode());
				hash = (hash*16777619) ^ (overwrite.GetHashCode());
				hash = (hash*16777619) ^ (indention.GetHashCode());
			}
			return hash;
		}

		/// <summary>
		/// Produce a new message with storename and timeperiod name
		/// </summary>
		public HdValidationMessage WithTp(string storeName, string timePeriodName)
		{
			// Changes this message's Text in place and returns the same instance. Each call adds
			// another prefix, and if either name is null the text stays unchanged.
			if (storeName!=null && timePeriodName!=null)
				this.Text = storeName + "/" + timePeriodName + " " + Text;
			return this;
		}
	}
}
