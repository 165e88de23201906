using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// A user of the HD client programs, as the server keeps it.
	/// </summary>
	[DataContract]
	[KnownType(typeof(PdaClientADUser))]
	public class PdaClientUser : HdUser
	{
		public PdaClientUser(string userName)
			: base(userName)
		{
		}
	}
}
