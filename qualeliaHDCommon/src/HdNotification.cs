/*
 * Declares a notification message with a typed kind, an optional target user type and user names,
 * and untyped payload lists of ints, longs, floats, doubles and strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	[DataContract]
	public class HdNotificationType : Enumeration
	{
		/// <summary>
		/// With the constructor private, the explicit int cast and the static fields are the only
		/// ways to get an instance; the cast accepts any number, including ones with no named
		/// field.
		/// </summary>
		private HdNotificationType(int index) => this.index = index;

		public static explicit operator HdNotificationType(int index) => new HdNotificationType(index);

		public static HdNotificationType LayoutChanged = new HdNotificationType(0);

		public static HdNotificationType IntermediateOverflow = new HdNotificationType(2);
	}

	[DataContract]
	public class HdNotification
	{
		[DataMember]
		public String Source;

		[DataMember]
		public HdUserType UserType;

		[DataMember]
		public List<String> UserNames;

		[DataMember]
		public HdNotificationType NotificationType;

		[DataMember]
		public List<int> Ints;

		[DataMember]
		public List<long> Longs;

		[DataMember]
		public List<float> Floats;

		[DataMember]
		public List<Double> Doubles;

		[DataMember]
		public List<String> Strings;

		public HdNotification(HdNotificationType notificationType)
			: this(null, null, notificationType)
		{
		}

		public HdNotification(HdUserType userType, HdNotificationType notificationType)
			: this(userType, null, notificationType)
		{
		}

		/// <summary>
		/// Source starts as null, and the payload lists stay null until the sender fills them.
		/// </summary>
		public HdNotification(HdUserType userType, List<String> userNames,
			HdNotificationType notificationType)
		{
			this.Source = null;
			this.UserType = userType;
			this.UserNames = userNames;
			this.NotificationType = notificationType;
		}
	}
}
