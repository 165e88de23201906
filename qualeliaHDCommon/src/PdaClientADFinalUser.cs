using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// A directory user as the server resolved it at its login: its account and the names of the
	/// directory groups it belongs to (MemberOf), whose rights it holds too.
	/// </summary>
	[DataContract]
	public class PdaClientADFinalUser : PdaClientADUser
	{
		[DataMember]
		public List<string> MemberOf;

		public PdaClientADFinalUser(string domain, string name, string sid, List<string> memberOf)
			: base(domain, name, sid, false)
		{
			MemberOf = memberOf;
		}
	}
}
