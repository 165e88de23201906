using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using qualelia.HD.Common;
using qualelia.Logging;

/// <summary>
/// The methods of hdstatn whose names its properties carry too (hdstatc, hdstatd, hdstate). C#
/// allows no method and property of one name in one class, so the methods stand one class lower:
/// a call finds the method, a read finds the property.
/// </summary>
abstract class hdstatnBase
{
    /// <summary>
    /// Identifies this program to the server: machine, user, program name (with the suffix),
    /// "_" and file version, merged by Escaper. If a step fails, what was gathered is merged.
    /// No caller asks for the licence part (license is always false), so its slot keeps the "_".
    /// </summary>
    public static string hdstatc(bool license, string program)
    {
        var items = new List<string> { Environment.MachineName, Environment.UserName };
        try
        {
            // The entry assembly, as under Mono the process module is the runtime.
            string file = Assembly.GetEntryAssembly().Location;
            string name = Path.GetFileNameWithoutExtension(file);
            if (!string.IsNullOrEmpty(program))
                name += " " + program;
            items.Add(name);
            items.Add("_");
            items.Add(FileVersionInfo.GetVersionInfo(file).FileVersion);
        }
        catch { }
        return Escaper.Merge(items);
    }

    /// <summary>
    /// True while the channel to the server is open.
    /// </summary>
    public bool hdstatd()
    {
        return Connected;
    }

    /// <summary>
    /// Connects unless connected already; the outcome comes through hdstatd() and hdstata.
    /// </summary>
    public void hdstate()
    {
        Open();
    }

    protected abstract bool Connected { get; }

    protected abstract void Open();
}

/// <summary>
/// A session with one service of the HD server (hdstatm: info, hdstatby: status). The subclass
/// opens the channel (Connect); this class keeps it alive with a Ping every
/// HdSessionConstants.KeepAlive, raises hdstata whenever the connection may have changed and
/// passes every call through Invoke, which drops the session when the channel fails.
/// </summary>
abstract class hdstatn : hdstatnBase, IHdSessionCallback, IDisposable
{
    protected string hdh_sname;
    protected int hdh_port;
    protected readonly List<string> hdstatj = new List<string>();
    // Mono's duplex channel can hand a reply to the wrong caller when calls overlap, and calls
    // come from the UI, the keep-alive timer and worker threads: one call at a time.
    private readonly object callLock = new object();
    private readonly object eventLock = new object();
    private Task events = Task.FromResult(0);
    private Timer keepAlive;
    private bool failedOnce;

    /// <summary>
    /// Connected, disconnected, or the server reported a change of its state.
    /// </summary>
    public event Action hdstata;

    protected hdstatn(string host, int port)
    {
        hdh_sname = host;
        hdh_port = port;
        hdstate = string.Empty;
    }

    public string hdstatd => hdh_sname;

    public int hdstatc => hdh_port;

    public string Host => hdh_sname;

    public int Port => hdh_port;

    /// <summary>
    /// Why the session ended, as the server gave it; emptied on each connect.
    /// </summary>
    public string hdstate { get; set; }

    public bool IsLocalMachine()
    {
        return HdServiceHelper.IsLocalHost(hdh_sname);
    }

    /// <summary>
    /// The channel, null until Connect has created it.
    /// </summary>
    protected abstract IHdSessionContract Contract { get; }

    /// <summary>
    /// Creates the channel and starts the session; false if that failed.
    /// </summary>
    protected abstract bool Connect();

    protected override bool Connected => Contract is ICommunicationObject channel && channel.State == CommunicationState.Opened;

    protected override void Open()
    {
        lock (callLock)
        {
            if (Connected)
                return;
            if (!Connect())
            {
                // A first attempt that failed is told too: the tray then shows the server as not reached.
                if (!failedOnce)
                {
                    failedOnce = true;
                    hdstatay(hdstata);
                }
                return;
            }
            ((ICommunicationObject)Contract).Faulted += OnChannelFaulted;
            // A fault from the server is logged in Invoke and must not escape the timer thread.
            keepAlive = new Timer(state => { try { Invoke(() => Contract.Ping()); } catch (FaultException) { } }, null, HdSessionConstants.KeepAlive, HdSessionConstants.KeepAlive);
        }
        hdstatay(hdstata);
    }

    /// <summary>
    /// Called when the connection may have changed: stops the keep-alive once the channel is
    /// gone and tells the listeners.
    /// </summary>
    protected virtual void DisconnectInt()
    {
        // No callLock here: this also runs on the thread that reads the channel, which must not
        // wait for a call that waits for it.
        if (!Connected)
            Interlocked.Exchange(ref keepAlive, null)?.Dispose();
        hdstatay(hdstata);
    }

    private void OnChannelFaulted(object sender, EventArgs e)
    {
        ((ICommunicationObject)sender).Abort();
        DisconnectInt();
    }

    /// <summary>
    /// Runs one call on the channel. Not connected, it returns failed. A fault from the server is
    /// thrown on; any other failure is logged, drops the session and gives failed.
    /// </summary>
    protected T Invoke<T>(Func<T> call, T failed = default(T))
    {
        lock (callLock)
        {
            if (!Connected)
                return failed;
            try
            {
                keepAlive?.Change(HdSessionConstants.KeepAlive, HdSessionConstants.KeepAlive);
                return call();
            }
            catch (FaultException ex)
            {
                qualeliaLogger.DebugFormat("{0} fault: {1}", ToString(), ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                qualeliaLogger.DebugFormat("{0} call failed: {1}", ToString(), ex.Message);
                ((ICommunicationObject)Contract).Abort();
            }
        }
        DisconnectInt();
        return failed;
    }

    protected void Invoke(Action call)
    {
        Invoke<object>(() =>
        {
            call();
            return null;
        });
    }

    /// <summary>
    /// Raises an event with the arguments given, after the events raised before it, on a worker:
    /// Mono runs callbacks on the thread that reads the channel, so a handler calling the server
    /// would wait for a reply that thread can no longer read. A failing handler is logged.
    /// </summary>
    protected void hdstatay(Delegate handler, params object[] args)
    {
        if (handler == null)
            return;
        lock (eventLock)
        {
            events = events.ContinueWith(previous =>
            {
                try
                {
                    handler.DynamicInvoke(args);
                }
                catch (Exception ex)
                {
                    qualeliaLogger.DebugFormat("{0} handler failed ({1}): {2}", ToString(), handler.Method.Name, ex.InnerException?.Message ?? ex.Message);
                }
            }, TaskScheduler.Default);
        }
    }

    /// <summary>
    /// Ends the session: the server is told if the channel is open, then the channel is aborted
    /// (under Mono, Close of a duplex channel waits for its timeout).
    /// </summary>
    public void Disconnect()
    {
        lock (callLock)
        {
            if (Contract == null)
                return;
            if (Connected)
            {
                try
                {
                    Contract.Disconnect();
                }
                catch { }
            }
            // Mono, at exit: the finalizer may have closed the channel's stream already.
            try { ((ICommunicationObject)Contract).Abort(); } catch (ObjectDisposedException) { }
        }
        DisconnectInt();
    }

    /// <summary>
    /// The server ends the session; its reason is kept in hdstate before the listeners hear of it.
    /// </summary>
    public void Disconnect(string reason)
    {
        hdstate = reason;
        ((ICommunicationObject)Contract)?.Abort();
        DisconnectInt();
    }

    public void Dispose()
    {
        Disconnect();
    }
}
