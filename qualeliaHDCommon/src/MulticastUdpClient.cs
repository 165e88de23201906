/*
 * Creates a UDP client bound to the first free port in an optional range, and sets it up to send
 * multicast through a chosen local interface with a given time to live.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

#pragma warning disable CA1031 // Do not catch general exception types
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable CA2202 // Do not dispose objects multiple times

namespace qualelia.HD.Common
{
	internal class MulticastUdpClient : UdpClient
	{
		/// <summary>
		/// The range ends may come in either order, so (5010, 5000) tries 5000 through 5010 and
		/// skips any port whose bind throws. A null range or a range with no free port gives a
		/// client made with the parameterless constructor.
		/// </summary>
		public static MulticastUdpClient Create(Tuple<int, int> portRange)
		{
			if (portRange != null)
			{
				int firstPort = Math.Min(portRange.Item1, portRange.Item2);
				int lastPort = Math.Max(portRange.Item1, portRange.Item2);

				MulticastUdpClient client;

				for (int i = firstPort; i <= lastPort; ++i)
				{
					try
					{
						client = new MulticastUdpClient(i);
					}
					catch
					{
						continue;
					}
					return client;
				}
			}

			return new MulticastUdpClient();
		}

		public MulticastUdpClient()
		{ }

		public MulticastUdpClient(int port)
			 : base(port)
		{ }

		public void SetMulticastInterface(IPAddress addr, int ttl)
		{
			// A 64 KiB receive buffer.
			Client.ReceiveBufferSize = 65536;
			Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, addr.GetAddressBytes());
			Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, ttl);
		}
	}
}
