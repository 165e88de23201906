using System.Diagnostics;

namespace qualelia.Logging.Loggers
{
	/// <summary>
	/// Writes each event as one formatted line to the trace listeners (a debugger's output window).
	/// </summary>
	public class TraceLogger : Logger
	{
		protected override void Write(LogEvent logEvent)
		{
			Trace.WriteLine(EventFormatter.Format(logEvent));
		}
	}
}
