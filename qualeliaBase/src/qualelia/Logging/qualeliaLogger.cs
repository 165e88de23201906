using System;

namespace qualelia.Logging
{
	/// <summary>
	/// The program's logger, set up at start; until then (or when it could not be opened) log
	/// calls write nothing.
	/// </summary>
	public static class qualeliaLogger
	{
		public static Logger Logger { get; set; }

		public static void Log(Level level, string message)
		{
			Logger?.Log(level, message);
		}

		public static void Log(string message)
		{
			Log(Level.Info, message);
		}

		public static void Log(Exception ex)
		{
			Log(Level.Exception, ex.ToString());
		}

		/// <summary>
		/// Without arguments the text is taken as it is, so braces in it need no escaping.
		/// </summary>
		public static void DebugFormat(string format, params object[] args)
		{
			Log(Level.Debug, args.Length == 0 ? format : string.Format(format, args));
		}
	}
}
