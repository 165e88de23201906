using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// A user known to the HD server; users sort by name, ignoring case.
	/// </summary>
	[DataContract]
	[KnownType(typeof(PdaClientUser))]
	[KnownType(typeof(PdaClientADUser))]
	[KnownType(typeof(PdaClientADFinalUser))]
	public class HdUser : IComparable<HdUser>
	{
		[DataMember]
		private string userName;

		public HdUser(string userName)
		{
			this.userName = userName;
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		/// <summary>
		/// The name under which the server stores the user.
		/// </summary>
		public virtual string GetEncodedName()
		{
			return userName;
		}

		public virtual int CompareTo(HdUser other)
		{
			if (other == null)
				return 1;
			return string.Compare(userName, other.userName, StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return userName;
		}
	}
}
