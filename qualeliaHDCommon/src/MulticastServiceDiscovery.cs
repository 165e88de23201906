using System;
using System.Net;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Receives the services found by a multicast search.
    /// </summary>
    public interface IMulticastServiceDiscovered
    {
        /// <summary>
        /// HostResponse describes one answering server; this may be called once per server that
        /// answers.
        /// </summary>
        void ServiceDiscovered(MulticastServiceLocator.HostResponse host);
    }

    /// <summary>
    /// Connection data shared by a service server and client for multicast discovery.
    /// </summary>
    public interface IMulticastSettings
    {
        /// <summary>
        /// Server and client must share the same ServiceId, group and port, or the search finds
        /// nothing.
        /// </summary>
        Guid ServiceId { get; }

        IPAddress GroupAddress { get; }

        int ServerPort { get; }
    }
}
