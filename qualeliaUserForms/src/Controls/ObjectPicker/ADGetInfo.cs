/*
 * Asks Windows through NetGetJoinInformation whether the local machine is joined to a domain and
 * what its workgroup or domain name is. It frees the returned name buffer, and any failure comes
 * back as false with default outputs instead of an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace qualelia.User.Forms.Controls.ObjectPicker
{
	static class ADGetInfo
	{
		private enum NetJoinStatus 
		{ 
			NetSetupUnknownStatus = 0, 
			NetSetupUnjoined, 
			NetSetupWorkgroupName, 
			NetSetupDomainName 
		} 

		[DllImport("Netapi32.dll", EntryPoint="NetGetJoinInformation", CharSet=CharSet.Unicode, SetLastError=true)]
		private static extern int NetGetJoinInformation( string lpServer, out IntPtr lpNameBuffer, out NetJoinStatus BufferType);
 
		[DllImport("Netapi32.dll", EntryPoint="NetApiBufferFree", SetLastError=true)]
		private static extern  int NetApiBufferFree ( IntPtr buffer);


		public static bool GetJoinInfo(out bool isInDomain, out string joinName)
		{
			try
			{
				NetJoinStatus status = NetJoinStatus.NetSetupUnknownStatus; 
				IntPtr buffer = IntPtr.Zero; 
				int result = NetGetJoinInformation(null, out buffer, out status); 
				// The name buffer is read and released before the result code is checked, so a
				// failed call that still filled it does not leak it.
				if (buffer != IntPtr.Zero)
				{
					joinName = Marshal.PtrToStringAuto(buffer);
					NetApiBufferFree(buffer);
				}
				else
				{
					joinName = null;
				}

				if (result != 0)
				{
					throw new Exception("NetGetJoinInformation call failed"); 
				}

				isInDomain = (status == NetJoinStatus.NetSetupDomainName);
				return true;
			}
			catch (Exception)
			{
				isInDomain = false;
				joinName = null;
				return false;
			}
		}


	}
}
