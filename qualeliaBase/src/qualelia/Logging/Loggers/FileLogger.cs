using System;
using System.IO;
using System.Text;

namespace qualelia.Logging.Loggers
{
	/// <summary>
	/// Appends each event as one formatted line to a file. DailyString, when set, is written before
	/// the first line of each day (and so at the top of each run's lines).
	/// </summary>
	public class FileLogger : Logger
	{
		private StreamWriter writer;
		private DateTime lastDay = DateTime.MinValue;

		public FileLogger(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; }

		public string DailyString { get; set; }

		public override void Open()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
			writer = new StreamWriter(new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8);
			writer.AutoFlush = true;
			base.Open();
		}

		public override void Close()
		{
			base.Close();
			writer?.Dispose();
			writer = null;
		}

		/// <summary>
		/// Events arriving while the file is not open are not written.
		/// </summary>
		protected override void Write(LogEvent logEvent)
		{
			if (writer == null)
				return;
			if (DailyString != null && logEvent.Time.Date != lastDay)
				writer.Write(DailyString);
			lastDay = logEvent.Time.Date;
			writer.WriteLine(EventFormatter.Format(logEvent));
		}
	}
}
