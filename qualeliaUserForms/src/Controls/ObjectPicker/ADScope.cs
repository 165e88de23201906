using System;

namespace qualelia.User.Forms.Controls.ObjectPicker
{
	/// <summary>
	/// Where the object picker looks for directory objects, and which kinds it offers.
	/// </summary>
	public static class ADScope
	{
		[Flags]
		public enum Scope
		{
			TargetComputerJoinedDomain = 1,
			TargetComputerEnterpriseDomain = 2,
			GlobalCatalog = 4
		}

		[Flags]
		public enum ObjectType
		{
			Users = 1,
			Groups = 2
		}
	}
}
