namespace qualelia.Logging
{
	/// <summary>
	/// Log sink handed to the mail sender and its SMTP protocol logger.
	/// </summary>
	public interface IXplorerLogger
	{
		void Log(object sender, bool important, string message);

		void LogError(object sender, string message);
	}

	/// <summary>
	/// Receives the progress of a long test (SMTP account test, test e-mail) line by line, then
	/// its end.
	/// </summary>
	public interface IQualeliaLoggerCallback
	{
		void Report(Level level, string message, bool sameLine);

		void Finished();
	}
}
