using System;
using Microsoft.Extensions.Logging;

namespace qualelia.Logging.Abstractions
{
	/// <summary>
	/// Lets code written against Microsoft.Extensions.Logging (the certificate controls) write into
	/// one of the program's loggers, each line led by the category name.
	/// </summary>
	public class QualeliaLogger : ILogger
	{
		private readonly string categoryName;
		private readonly Logger logger;

		public QualeliaLogger(string categoryName, Logger logger)
		{
			this.categoryName = categoryName;
			this.logger = logger;
		}

		private static Level ToLevel(LogLevel logLevel)
		{
			switch (logLevel)
			{
				case LogLevel.Trace:
				case LogLevel.Debug:
					return Level.Debug;
				case LogLevel.Information:
					return Level.Info;
				case LogLevel.Warning:
					return Level.Warning;
				case LogLevel.Error:
				case LogLevel.Critical:
					return Level.Exception;
				default:
					return Level.None;
			}
		}

		public bool IsEnabled(LogLevel logLevel)
		{
			Level level = ToLevel(logLevel);
			return logger != null && level != Level.None && level.Priority >= logger.Level.Priority;
		}

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
			if (!IsEnabled(logLevel))
				return;
			string message = categoryName + ": " + formatter(state, exception);
			if (exception != null)
				message += Environment.NewLine + exception;
			logger.Log(ToLevel(logLevel), message);
		}

		/// <summary>
		/// Scopes are not kept; null is what the interface allows for that.
		/// </summary>
		public IDisposable BeginScope<TState>(TState state)
		{
			return null;
		}
	}
}
