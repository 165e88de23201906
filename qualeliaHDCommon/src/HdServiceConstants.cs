using System;

namespace qualelia.HD.Common
{
	/// <summary>
	/// WCF binding values of the HD services. The port comes from the server configuration when
	/// one is given, else from the port set by the subclass; timeOut applies to opening, closing
	/// and sending.
	/// </summary>
	public abstract class HdServiceConstants
	{
		protected HdServerConfig serverConfig;
		protected int port = 9180;
		protected TimeSpan timeOut = TimeSpan.FromMinutes(1);

		public abstract int MaxConcurrentCalls { get; }
		public abstract int MaxConcurrentSessions { get; }
		public abstract int MaxConcurrentInstances { get; }
		public abstract long MaxBufferPoolSize { get; }

		public int TcpPort
		{
			get { return serverConfig != null ? serverConfig.Port : port; }
		}

		public TimeSpan OpenTimeout { get { return timeOut; } }
		public TimeSpan CloseTimeout { get { return timeOut; } }
		public TimeSpan SendTimeout { get { return timeOut; } }

		/// <summary>
		/// Sessions are kept alive by pings (HdSessionConstants.KeepAlive), so an idle session is
		/// not dropped on the receiving side.
		/// </summary>
		public TimeSpan ReceiveTimeout { get { return TimeSpan.MaxValue; } }
		public TimeSpan InactivityTimeout { get { return TimeSpan.FromMinutes(10); } }

		public long MaxReceivedMessageSize { get { return int.MaxValue; } }

		/// <summary>
		/// Equal to MaxReceivedMessageSize, as buffered transfer requires.
		/// </summary>
		public int MaxBufferSize { get { return int.MaxValue; } }

		public int MaxConnections { get { return MaxConcurrentSessions; } }
		public int ListenBackLog { get { return MaxConcurrentSessions; } }
	}
}
