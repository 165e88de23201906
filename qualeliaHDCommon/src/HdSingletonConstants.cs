using System;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Constants of the webservices that run as one instance for all clients (store, config and
    /// browse service). They keep no session per client, so every call is a session of its own.
    /// </summary>
    public class HdSingletonConstants : HdServiceConstants
    {
        /// <summary>
        /// Constructs a HdSingletonConstants
        /// </summary>
        /// <param name="serverConfig">server configuration</param>
        public HdSingletonConstants(HdServerConfig serverConfig)
        {
            this.serverConfig = serverConfig;
        }

        /// <summary>
        /// Constructs a HdSingletonConstants
        /// </summary>
        /// <param name="port">the port there connection will be on</param>
        public HdSingletonConstants(int port)
        {
            this.port = port;
        }

        /// <summary>
        /// Constructs a HdSingletonConstants
        /// </summary>
        /// <param name="port">the port there connection will be on</param>
        /// <param name="timeOut">timeout of the webservices</param>
        public HdSingletonConstants(int port, TimeSpan timeOut)
        {
            this.port = port;
            this.timeOut = timeOut;
        }

        #region Properties
        /// <summary>
        /// Maximum number of simultaneous WebServices calls at the same time
        /// </summary>
        public override int MaxConcurrentCalls { get { return serverConfig?.maxConcurrentCalls ?? 64; } }

        /// <summary>
        /// Each call is its own session, so there are as many sessions as calls
        /// </summary>
        public override int MaxConcurrentSessions { get { return MaxConcurrentCalls; } }

        /// <summary>
        /// The single instance serves every call
        /// </summary>
        public override int MaxConcurrentInstances { get { return 1; } }

        /// <summary>
        /// Maximum memory used for buffers (1 MB)
        /// </summary>
        public override long MaxBufferPoolSize { get { return 1024 * 1024; } }
        #endregion
    }
}
