namespace qualelia.Logging.Loggers
{
	/// <summary>
	/// Hands each event that passes its own level to every logger it holds, each of which applies
	/// its own level, buffering and format. Opening and closing it opens and closes them all.
	/// </summary>
	public class CompositeLogger : Logger
	{
		private readonly Logger[] loggers;

		public CompositeLogger(Logger[] loggers)
		{
			this.loggers = loggers;
		}

		public override void Open()
		{
			foreach (Logger logger in loggers)
				logger.Open();
			base.Open();
		}

		public override void Close()
		{
			base.Close();
			foreach (Logger logger in loggers)
				logger.Close();
		}

		protected override void Write(LogEvent logEvent)
		{
			foreach (Logger logger in loggers)
				logger.Append(logEvent);
		}
	}
}
