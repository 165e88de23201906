namespace qualelia.Logging.EventFormatters
{
	/// <summary>
	/// Turns an event into text by filling a pattern: {ts} time, {ln} level name, {ti} thread id,
	/// {tn} thread name, {msg} message. The message is put in last, so braces inside it stay as
	/// they are.
	/// </summary>
	public class PatternEventFormatter
	{
		public PatternEventFormatter(string pattern)
		{
			Pattern = pattern;
		}

		public string Pattern { get; }

		public string Format(LogEvent logEvent)
		{
			return Pattern.Replace("{ts}", logEvent.Time.ToString("yyyy-MM-dd HH:mm:ss.fff"))
				.Replace("{ln}", logEvent.Level.Name)
				.Replace("{ti}", logEvent.ThreadId)
				.Replace("{tn}", logEvent.ThreadName)
				.Replace("{msg}", logEvent.Message);
		}
	}
}
