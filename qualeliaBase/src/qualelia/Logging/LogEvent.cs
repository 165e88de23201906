using System;
using System.Threading;

namespace qualelia.Logging
{
	/// <summary>
	/// One logged line. The thread is taken when the logger that built the event keeps context, so
	/// a buffered event written later on the flush thread still names the thread that logged it.
	/// </summary>
	public class LogEvent
	{
		public LogEvent(Level level, string message, bool withContext)
		{
			Level = level;
			Message = message;
			Time = DateTime.Now;
			if (withContext)
			{
				ThreadId = Thread.CurrentThread.ManagedThreadId.ToString();
				ThreadName = Thread.CurrentThread.Name ?? string.Empty;
			}
			else
			{
				ThreadId = ThreadName = string.Empty;
			}
		}

		public Level Level { get; }

		public string Message { get; }

		public DateTime Time { get; }

		public string ThreadId { get; }

		public string ThreadName { get; }
	}
}
