using System.Collections.Generic;
using System.Threading;
using qualelia.Logging.EventFormatters;
using qualelia.Logging.Loggers;

namespace qualelia.Logging
{
	/// <summary>
	/// Base of the loggers. An event below Level is dropped. Without buffering each event is
	/// written at once; with buffering events are kept until BufferSize of them are waiting, until
	/// the AutoFlushInterval timer (milliseconds) fires, or until Close.
	/// </summary>
	public abstract class Logger
	{
		private readonly object sync = new object();
		private readonly List<LogEvent> buffer = new List<LogEvent>();
		private Timer flushTimer;

		protected Logger()
		{
			Level = Level.All;
			EventFormatter = new PatternEventFormatter("{ts} [{ln}] {msg}");
		}

		public Level Level { get; set; }

		public bool IsBufferingEnabled { get; set; }

		public bool IsContextEnabled { get; set; }

		public int AutoFlushInterval { get; set; }

		public int BufferSize { get; set; }

		public PatternEventFormatter EventFormatter { get; set; }

		public static FileLogger CreateFileLogger(string fileName, string pattern)
		{
			return new FileLogger(fileName) { EventFormatter = new PatternEventFormatter(pattern) };
		}

		public static TraceLogger CreateTraceLogger()
		{
			return new TraceLogger();
		}

		public static CompositeLogger CreateCompositeLogger(params Logger[] loggers)
		{
			return new CompositeLogger(loggers);
		}

		public virtual void Open()
		{
			if (IsBufferingEnabled && AutoFlushInterval > 0)
				flushTimer = new Timer(state => Flush(), null, AutoFlushInterval, AutoFlushInterval);
		}

		public virtual void Close()
		{
			flushTimer?.Dispose();
			flushTimer = null;
			Flush();
		}

		public void Log(Level level, string message)
		{
			Append(new LogEvent(level, message, IsContextEnabled));
		}

		/// <summary>
		/// Takes an event built here or by a composite logger above this one.
		/// </summary>
		internal void Append(LogEvent logEvent)
		{
			if (logEvent.Level.Priority < Level.Priority)
				return;
			lock (sync)
			{
				if (!IsBufferingEnabled)
				{
					Write(logEvent);
					return;
				}
				buffer.Add(logEvent);
				if (buffer.Count >= BufferSize)
					Flush();
			}
		}

		public void Flush()
		{
			lock (sync)
			{
				foreach (LogEvent logEvent in buffer)
					Write(logEvent);
				buffer.Clear();
			}
		}

		protected abstract void Write(LogEvent logEvent);
	}
}
