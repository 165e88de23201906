/*
 * Builds the program's logger chain, a file logger and a trace logger under a buffered composite.
 * The test then sends an Info line and a Debug line through the static qualeliaLogger and reads
 * the file back. Close runs before the read so that the buffered lines reach the file. The file
 * logger's Info level drops the Debug line even though the composite passes All.
 */
using System.IO;
using System.Threading;
using qualelia.Logging;
using qualelia.Logging.EventFormatters;
using qualelia.Logging.Loggers;
using Xunit;

namespace qualelia.Tests
{
    [Collection("forms")]
    public class LoggingTests
    {
        [Fact]
        public void LoggingSetUpAsProgramWritesFormattedLineAndDropsLowerLevel()
        {
            // The random directory does not exist yet, so the file logger must create the folders.
            string logFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Log", "hdStatusLog.txt");
            // As Program.InitLogging, but the file logger's threshold is Info so Debug is dropped.
            FileLogger file = Logger.CreateFileLogger(logFile, "{ts} [{ln}][{ti}:{tn}] {msg}");
            file.IsBufferingEnabled = false;
            file.IsContextEnabled = true;
            file.Level = Level.Info;
            file.DailyString = "taldeVik v1\r\n";
            var trace = Logger.CreateTraceLogger();
            trace.EventFormatter = new PatternEventFormatter("[{ln}][{ti}:{tn}] {msg}");
            trace.IsBufferingEnabled = false;
            Logger log = Logger.CreateCompositeLogger(file, trace);
            log.IsBufferingEnabled = true;
            log.IsContextEnabled = true;
            log.AutoFlushInterval = 1000;
            log.BufferSize = 1000;
            log.Level = Level.All;
            qualeliaLogger.Logger = log;
            qualeliaLogger.Logger.Open();
            // Log is called without arguments, so the {0} stays as literal text, as the expected
            // pattern shows.
            qualeliaLogger.Log("store {0} opened");
            qualeliaLogger.DebugFormat("debug line {0}", 1);
            qualeliaLogger.Logger.Close();
            qualeliaLogger.Logger = null;

            string[] lines = File.ReadAllLines(logFile);
            Assert.Equal("taldeVik v1", lines[0]);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[INFO\]\[" + Thread.CurrentThread.ManagedThreadId + @":[^\]]*\] store \{0\} opened$", lines[1]);
            Assert.DoesNotContain(lines, l => l.Contains("debug line"));
        }
    }
}
