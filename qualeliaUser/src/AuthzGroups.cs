/*
 * Reads a principal's group SIDs through the Windows Authz API; ADConnection uses this when a
 * directory search finds no principal. GetGroupSids creates a resource manager without auditing,
 * builds a client context from the binary SID, asks it for its groups and converts each SID to
 * text. Buffer, context and manager are freed in nested finally blocks, in reverse order of
 * creation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace qualelia.User
{
	internal static class AuthzGroups
	{
		[DllImport("authz.dll", SetLastError = true)]
		private static extern bool AuthzInitializeResourceManager(int flags, IntPtr accessCheck, IntPtr computeDynamicGroups, IntPtr freeDynamicGroups, string name, out IntPtr rm);

		[DllImport("authz.dll", SetLastError = true)]
		private static extern bool AuthzInitializeContextFromSid(int flags, byte[] userSid, IntPtr rm, IntPtr expiration, AuthzGroups.LUID identifier, IntPtr dynamicGroupArgs, out IntPtr context);

		[DllImport("authz.dll", SetLastError = true)]
		private static extern bool AuthzGetInformationFromContext(IntPtr context, int infoClass, int bufferSize, out int sizeRequired, IntPtr buffer);

		[DllImport("authz.dll")]
		private static extern bool AuthzFreeContext(IntPtr context);

		[DllImport("authz.dll")]
		private static extern bool AuthzFreeResourceManager(IntPtr rm);

		public static List<string> GetGroupSids(string sid)
		{
			SecurityIdentifier securityIdentifier = new SecurityIdentifier(sid);
			byte[] array = new byte[securityIdentifier.BinaryLength];
			securityIdentifier.GetBinaryForm(array, 0);
			IntPtr resourceManager;
			if (!AuthzGroups.AuthzInitializeResourceManager(1, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, null, out resourceManager))
			{
				throw new Win32Exception();
			}
			List<string> result;
			try
			{
				IntPtr context;
				if (!AuthzGroups.AuthzInitializeContextFromSid(0, array, resourceManager, IntPtr.Zero, default(AuthzGroups.LUID), IntPtr.Zero, out context))
				{
					throw new Win32Exception();
				}
				List<string> list;
				try
				{
					int sizeRequired;
					// This first call passes no buffer and serves only to learn the required size
					// in bytes.
					AuthzGroups.AuthzGetInformationFromContext(context, 2, 0, out sizeRequired, IntPtr.Zero);
					IntPtr buffer = Marshal.AllocHGlobal(sizeRequired);
					try
					{
						int sizeReturned;
						if (!AuthzGroups.AuthzGetInformationFromContext(context, 2, sizeRequired, out sizeReturned, buffer))
						{
							throw new Win32Exception();
						}
						// The buffer holds a TOKEN_GROUPS structure: a 32-bit count followed by
						// SID_AND_ATTRIBUTES entries.
						int groupCount = Marshal.ReadInt32(buffer);
						List<string> groups = new List<string>(groupCount);
						for (int i = 0; i < groupCount; i++)
						{
							// Entries start one pointer size in, past the count and padding, and
							// each is a SID pointer plus attributes padded to two pointers; on
							// 64-bit, entry 2 starts at 8 + 2 * 16 = 40.
							IntPtr entry = buffer + IntPtr.Size + i * 2 * IntPtr.Size;
							IntPtr sidPointer = Marshal.ReadIntPtr(entry);
							// Each string is built while the buffer is still allocated, before the
							// finally below frees it.
							groups.Add(new SecurityIdentifier(sidPointer).ToString());
						}
						list = groups;
					}
					finally
					{
						Marshal.FreeHGlobal(buffer);
					}
				}
				finally
				{
					AuthzGroups.AuthzFreeContext(context);
				}
				result = list;
			}
			finally
			{
				AuthzGroups.AuthzFreeResourceManager(resourceManager);
			}
			return result;
		}

		private const int AUTHZ_RM_FLAG_NO_AUDIT = 1;

		private const int AuthzContextInfoGroupsSids = 2;

		private struct LUID
		{
			public uint Low;

			public int High;
		}
	}
}
