/*
 * Entry point that sets the UI culture, parses the command line and keeps the main status window
 * to a single running instance. Culture comes first from a /lang: argument, then from the server
 * configuration, and a /changelanguage: argument rewrites that configuration. The "uninstall"
 * argument runs the form at once without any locking or logging. Otherwise the process must take
 * the named mutex and then the named window lock. It then initializes logging, runs the form and
 * releases everything in a finally block. If either cannot be taken in time, it signals the window
 * of the instance that already holds it.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using qualelia.Logging;
using qualelia.Logging.EventFormatters;
using qualelia.Logging.Loggers;
using System.Globalization;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.Utility;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("qualelia.Tests")]

static class Program
{
    [STAThread]
    static void Main(string[] a)
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // Adds the folder of the assembly that defines the resolver's type, so dependencies placed
        // next to it can be resolved.
        AssemblyResolver.Instance.AddSearchDirectory(System.IO.Path.GetDirectoryName(AssemblyResolver.Instance.GetType().Assembly.Location));

        // The match is exact and case-sensitive, so "Uninstall" does not trigger this path.
        bool uninstall = a != null && Array.Exists(a, a1 => a1 == "uninstall");
        // Runs before the uninstall branch, so that path also uses the chosen UI culture.
        InitCulture(a);
        if (uninstall)
        {
            hdstatcf.hdstata(true, false, false, false, hdstatcd.hdstata);
            Application.Run(hdstatcf.hdstatag);
            return;
        }

        var show = false;
        var restartServer = false;
        var createDiagnosticsZip = false;
        // Stays hdstatcd.hdstata unless a numeric /opadmin: value is given: "/opadmin:3" loses its
        // 9-character prefix, "3" parses, and slot becomes (hdstatcd)3; a non-numeric value leaves
        // the default.
        var slot = hdstatcd.hdstata;
        if (a != null)
        {
            // The "show" argument or an attached debugger sets createDiagnosticsZip; "stop" sets
            // restartServer and "start" sets show.
            createDiagnosticsZip = Array.Exists(a, a1 => a1 == "show") || System.Diagnostics.Debugger.IsAttached;
            restartServer = Array.Exists(a, a1 => a1.Equals("stop"));
            show = Array.Exists(a, a1 => a1.Equals("start"));
            var opadmin = Array.Find(a, a1 => a1.StartsWith("/opadmin:"));
            if(!string.IsNullOrEmpty(opadmin))
                opadmin = opadmin.Remove(0, "/opadmin:".Length);

            int result;
            if (!string.IsNullOrEmpty(opadmin) && int.TryParse(opadmin, out result))
                slot = (hdstatcd)result;
        }

        // Allows the World SID Modify and Synchronize rights, so processes running under other
        // accounts can open and wait on the same mutex.
        var mutexSecurity = new MutexSecurity();
        mutexSecurity.AddAccessRule(new MutexAccessRule(
            new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow));

        // If there is a parameter "changelanguage", the Language entry of the server configuration is set.
        foreach (var param in a)
        {
            // The prefix check ignores case, but the culture is then read from the lowercased
            // text, so "/ChangeLanguage:de-DE" yields "de-de".
            var lowerParam = param.ToLower();
            if (lowerParam.StartsWith("/changelanguage:"))
            {
                var culture = lowerParam.Substring("/changelanguage:".Length);
                try
                {
                    // An empty value is still saved, which clears the configured language; only
                    // non-empty names are checked.
                    if (string.IsNullOrEmpty(culture))
                        culture = string.Empty;

                    // An unknown culture name throws here and falls into the empty catch before
                    // anything is saved, so the configuration stays unchanged.
                    if (!string.IsNullOrEmpty(culture))
                        CultureInfo.GetCultureInfo(culture);

                    var cfg = new HdServerConfig();
                    cfg.Language = culture;
                    cfg.SaveToXml();

                    // Reapplies the culture; a /lang: argument still takes precedence over the
                    // newly saved configuration value.
                    InitCulture(a); // Set culture again.
                }
                catch
                {
                }
            }
        }

        // Created without initial ownership; ownership is taken by the WaitOne call below.
        hdstatcf.akn = new Mutex(false, "HdStatusMutex", out bool ret, mutexSecurity);
        // Waits 5 seconds by default and 10 when start, stop or a non-zero slot was requested, for
        // both the mutex and the window lock.
        TimeSpan timeout = TimeSpan.FromSeconds(5.0);
        if (show || restartServer || ((int)slot != 0))
            timeout = TimeSpan.FromSeconds(10.0);

        // The && short-circuits, so the window lock is tried only after the mutex has been
        // acquired.
        if (hdstatcf.akn.WaitOne(timeout, false) && hdstatbw.Lock("HdStatusMessageWindow", timeout))
        {
            try
            {
                InitLogging();
                // The form runs only when hdstatcf.hdstata returns true; otherwise the process
                // goes straight to cleanup.
                if (hdstatcf.hdstata(false, createDiagnosticsZip, restartServer, show, slot))
                    Application.Run(hdstatcf.hdstatag);
            }
            finally
            {
                // Logging is closed first, then the mutex is released with any exception ignored,
                // then the window lock is freed.
                CloseLogging();
                try { hdstatcf.akn.ReleaseMutex(); } catch { }
                hdstatbw.Unlock();
            }
        }
        else
        {
            // Looks up the running instance's window by name and, only for a non-zero handle,
            // passes it the code 33089 with both parameters zero.
            IntPtr value = hdstatbw.hdstata(null, "HdStatusMessageWindow");
            if(value.ToInt32() != 0)
                hdstatbw.hdstatb(value, 33089u, 0, 0);
        }
    }

    /// <summary>
    /// Combines a file logger with a trace logger; if the file logger cannot be created, only the
    /// trace logger is used.
    /// </summary>
    static void InitLogging()
    {
        string logDir = System.IO.Path.Combine(DirHelper.DataDir, "Log");
        string logFile = System.IO.Path.Combine(logDir, "hdStatusLog.txt");

        // Backs up the existing log before it is reopened; any backup failure is ignored so
        // startup continues.
        try { FileBackup.Backup(logFile, logDir, "hdStatusLog", 10, 20); } catch { }

        FileLogger logger;
        try
        {
            logger = Logger.CreateFileLogger(logFile, "{ts} [{ln}][{ti}:{tn}] {msg}");
            logger.IsBufferingEnabled = false;
            logger.IsContextEnabled = true;
            logger.AutoFlushInterval = 1000;
            logger.BufferSize = 1000;
            logger.Level = Level.Debug;
            logger.DailyString = "taldeVik v" + HdVersion.GetVersion() + "\r\n";
        }
        catch { logger = null; }

        var achtungs = Logger.CreateTraceLogger();
        achtungs.EventFormatter = new PatternEventFormatter("[{ln}][{ti}:{tn}] {msg}");
        achtungs.IsBufferingEnabled = false;
        achtungs.IsContextEnabled = false;
        achtungs.Level = Level.All;

        // Both child loggers are unbuffered, and buffering, flushing and level are then set on
        // this top-level logger.
        Logger log = logger != null ? Logger.CreateCompositeLogger(logger, achtungs) : (Logger)achtungs;
        log.IsBufferingEnabled = true;
        log.IsContextEnabled = true;
        log.AutoFlushInterval = 1000;
        log.BufferSize = 1000;
        log.Level = Level.All;

        qualeliaLogger.Logger = log;
        try
        {
            if (qualeliaLogger.Logger != null)
                qualeliaLogger.Logger.Open();
        }
        catch (Exception)
        {
            // If Open fails, qualeliaLogger.Logger is left null; CloseLogging depends on this and skips
            // closing.
            qualeliaLogger.Logger = null;
        }
    }

    static void CloseLogging()
    {
        if (qualeliaLogger.Logger != null)
        {
            qualeliaLogger.Logger.Close();
            // Cleared after closing, so a second call does nothing.
            qualeliaLogger.Logger = null;
        }
    }

    /// <summary>
    /// The first /LANG: argument wins, matched without regard to case, and the server configuration
    /// is then not read, even if applying that culture failed.
    /// </summary>
    static void InitCulture(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            var upperarg = args[i].ToUpper();
            if (upperarg.StartsWith("/LANG:"))
            {
                try
                {
                    // Takes the text from the original argument, so "/lang:fr-FR" passes "fr-FR"
                    // with its case kept.
                    SetCulture(args[i].Substring(6, upperarg.Length - 6));
                }
                catch (Exception) { }
                return;
            }
        }
        SetCulture(new HdServerConfig().Language);
    }

    /// <summary>
    /// Sets only the UI culture, both for the current thread and as the default for new threads;
    /// formatting culture is left as is.
    /// </summary>
    static void SetCulture(string culture)
    {
        // An empty or null name falls back to the current culture's name.
        if (string.IsNullOrEmpty(culture))
            culture = CultureInfo.CurrentCulture.Name;

        try
        {
            var cultureInfo = new CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }
        catch (Exception) { }
    }
}
