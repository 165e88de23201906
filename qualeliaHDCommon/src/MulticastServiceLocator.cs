using System.Net;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Finds the servers of a service by multicast (see IMulticastSettings).
	/// </summary>
	public static class MulticastServiceLocator
	{
		/// <summary>
		/// One server that answered a search: its address and service port.
		/// </summary>
		public class HostResponse
		{
			public IPAddress Address;
			public int Port;
		}
	}
}
