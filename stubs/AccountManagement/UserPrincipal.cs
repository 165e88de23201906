// Stand-in for System.DirectoryServices.AccountManagement (ContextType, Principal, UserPrincipal.Current),
// which Mono does not ship: the current user is the local account the process runs as.
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
	public enum ContextType
	{
		Machine = 0,
		Domain = 1,
		ApplicationDirectory = 2
	}

	public abstract class Principal
	{
		public ContextType ContextType { get; protected set; }

		/// <summary>
		/// Null for a local account, which has no directory entry.
		/// </summary>
		public string DistinguishedName { get; protected set; }

		public string SamAccountName { get; protected set; }

		public SecurityIdentifier Sid { get; protected set; }
	}

	public class UserPrincipal : Principal
	{
		[DllImport("libc")]
		private static extern uint getuid();

		/// <summary>
		/// No directory is reachable here, so the user is always a local (machine) account; its SID
		/// is the one given to Unix users (S-1-22-1-uid).
		/// </summary>
		public static UserPrincipal Current
		{
			get
			{
				return new UserPrincipal
				{
					ContextType = ContextType.Machine,
					SamAccountName = Environment.UserName,
					Sid = new SecurityIdentifier("S-1-22-1-" + getuid())
				};
			}
		}
	}
}
