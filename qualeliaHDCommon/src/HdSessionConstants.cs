using System;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Session constants of the webservices
    /// </summary>
    public class HdSessionConstants : HdServiceConstants
    {
        /// <summary>
        /// This value is returned as given through MaxBufferPoolSize, with no range check.
        /// </summary>
        private long maxBufferPoolSize;

        /// <summary>
        /// Constucts a HdSessionConstants
        /// </summary>
        /// <param name="serverConfig">server configuration</param>
        /// <param name="maxBufferPoolSize">max buffer pool size</param>
        public HdSessionConstants(HdServerConfig serverConfig, long maxBufferPoolSize)
        {
            // serverConfig and port are inherited. In the port overloads serverConfig stays null,
            // so MaxConcurrentCalls and MaxConcurrentSessions return 64 and 128, and
            // MaxConcurrentInstances returns 192.
            this.serverConfig = serverConfig;
            this.maxBufferPoolSize = maxBufferPoolSize;
        }

        /// <summary>
        /// Construct a HdSessionConstants
        /// </summary>
        /// <param name="serverConfig">server configuration</param>
        /// <param name="maxBufferPoolSize">max buffer pool size</param>
        /// <param name="timeOut">timeout of the webservices</param>
        public HdSessionConstants(HdServerConfig serverConfig, long maxBufferPoolSize, TimeSpan timeOut)
        {
            this.serverConfig = serverConfig;
            this.maxBufferPoolSize = maxBufferPoolSize;
            // Overloads without a timeOut argument leave the inherited timeOut as the base class
            // sets it.
            this.timeOut = timeOut;
        }


        /// <summary>
        /// Constructs a HdSessionConstants
        /// </summary>
        /// <param name="port">the port there connection will be on</param>
        /// <param name="maxBufferPoolSize">the maximum used memory buffer</param>
        public HdSessionConstants(int port, long maxBufferPoolSize)
        {
            // This overload ignores hdGeneral.cfg, so session limits use the fixed fallbacks of 64
            // calls and 128 sessions.
            this.port = port;
            this.maxBufferPoolSize = maxBufferPoolSize;
        }

        /// <summary>
        /// Constructs a HdSessionConstants
        /// </summary>
        /// <param name="port">the port there connection will be on</param>
        /// <param name="maxBufferPoolSize">the maximum used memory buffer</param>
        /// <param name="timeOut">timeout of the webservices</param>
        public HdSessionConstants(int port, long maxBufferPoolSize, TimeSpan timeOut)
        {
            this.port = port;
            this.maxBufferPoolSize = maxBufferPoolSize;
            this.timeOut = timeOut;
        }

        #region Properties
        /// <summary>
        /// Maximum number of simultaneous WebServices calls at the same time. If another call comes in,
        /// it will wait at most OpenTimeout before throwing an exception
        /// </summary>
        public override int MaxConcurrentCalls { get { return serverConfig?.maxConcurrentCalls ?? 64; } }

        /// <summary>
        /// Maximum total number of sessions (including calls), should be >= maxConcurrentCalls
        /// </summary>
        public override int MaxConcurrentSessions { get { return serverConfig?.maxConcurrentSessions ?? 128; } }

        /// <summary>
        /// Sum of maxConcurrentCalls and maxConcurrentSessions, for convenience
        /// </summary>
        public override int MaxConcurrentInstances { get { return MaxConcurrentCalls + MaxConcurrentSessions; } }

        /// <summary>
        /// Maximum memory used for buffers
        /// </summary>
        public override long MaxBufferPoolSize { get { return maxBufferPoolSize; } }

        /// <summary>
        /// Keep alive duration of session
        /// </summary>
        public static TimeSpan KeepAlive = TimeSpan.FromSeconds(4);
        #endregion
    }
}
