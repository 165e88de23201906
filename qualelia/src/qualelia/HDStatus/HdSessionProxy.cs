/*
 * Wraps a duplex service session whose channel is opened by a derived class, and adds connect and
 * login sequencing, a keep-alive ping and guarded calls over that channel. Connect opens the
 * channel, starts the keep-alive timer, hooks the channel's Faulted and Closed events and runs the
 * overridable Login. IsConnected reports true, and the connection-changed event fires, only after
 * the channel is open and login has succeeded. Calls made through InvokeRead or InvokeWrite reset
 * the keep-alive timer, and any failure other than a fault tears the session down through
 * _DisconnectProxy. That method is the only place that stops the timer and closes the channel.
 * Static helpers build a program identifier from the machine, user, executable name and version.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ServiceModel;
using System.Threading;
using qualelia.HD.Common;
using qualelia.HD.Common.Diagnostics;
using qualelia.HD.Client.Interfaces;
using System.Xml.Serialization;
using qualelia.HD.Client;
using qualelia.Processing;
using System.Reflection;
using qualelia.Logging;

namespace qualelia.HDStatus
{
    #region HD Session

    abstract class HdSessionProxy : IHdSessionContract, IHdSessionCallback, IDisposable
    {
        /// <summary>
        /// Created on the first successful channel open and disposed in _DisconnectProxy, so it is
        /// null whenever the transport is not open.
        /// </summary>
        private System.Threading.Timer m_keepAliveTimer;
        /// <summary>
        /// True while the transport channel is open; Invoke and the teardown in _DisconnectProxy
        /// both depend on it.
        /// </summary>
        private bool m_bConnected;
        /// <summary>
        /// Reset at the start of each Connect; when set, a failed connect reports Cancelled instead
        /// of Denied.
        /// </summary>
        protected bool m_bUserCancelled;
        /// <summary>
        /// True only after Login returned OK; clearing it in _DisconnectProxy raises the
        /// connection-changed event.
        /// </summary>
        private bool m_bClientConnected;

        /// <summary>
        /// Replaced with a copy of the credentials passed to a successful Connect; UserName and
        /// Password read from it.
        /// </summary>
        private HdUserLoginInfo m_credentials = new HdUserLoginInfo();   // store here for clients
        protected string m_serverIP = "";
        protected string m_serverName = "";

        /// <summary>
        /// Backing delegate for ClientConnectionChangedEvent, updated lock-free by its add and
        /// remove accessors.
        /// </summary>
        private Action ClientConnectionChanged;

        #region Fields

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetLongPathName", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern uint GetLongPathName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string lpszShortPath,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] System.Text.StringBuilder lpszLongPath,
            uint cchBuffer);

        public abstract int ProtocolPort { get; }

        public abstract string ServerAddress { get; }

        public abstract string ServerError { get; set; }

        protected abstract IHdSessionContract ChannelProperty { get; }

        /// <summary>
        /// Must create the channel exposed by ChannelProperty and return true on success; Connect
        /// and _DisconnectProxy use that channel as an ICommunicationObject.
        /// </summary>
        protected abstract bool OpenChannel();

        public HdSessionProxy()
        {
        }

        internal static string GetThisApplicationName(string suffix)
        {
            // Starts with a 256-character buffer; while the returned length equals the capacity,
            // the buffer is cleared, doubled (256, 512, 1024, ...) and the call repeated.
            StringBuilder longPath = new StringBuilder(256);
            string shortPath = Process.GetCurrentProcess().MainModule.FileName;
            uint length = GetLongPathName(shortPath, longPath, (uint)longPath.Capacity);

            while (length == longPath.Capacity)
            {
                longPath.Length = 0;
                longPath.Capacity = (int)longPath.Capacity * 2;

                length = GetLongPathName(shortPath, longPath, (uint)longPath.Capacity);
            }

            // A non-empty suffix is joined with a space, so executable "App.exe" with suffix "Pro"
            // gives "App Pro"; the directory and extension are dropped.
            if (!String.IsNullOrEmpty(suffix))
                suffix = " " + suffix;

            return System.IO.Path.GetFileNameWithoutExtension(longPath.ToString()) + suffix;
        }

        internal static string GetThisApplicationVersion()
        {
            return FileVersionInfo.GetVersionInfo(Process.GetCurrentProcess().MainModule.FileName).FileVersion;
        }

        /// <summary>
        /// Collects the machine name, user name, application name with optional suffix, a hardware
        /// hash or "_", and the version, then merges them with Escaper.Merge. An empty version
        /// falls back to the executable's file version. If any step after the user name throws, the
        /// exception is swallowed and only the items gathered so far are merged.
        /// </summary>
        public static string GetProgramId(bool license = false, string program = "", string version = "")
        {
            List<string> items = new List<string>();
            items.Add(Environment.MachineName);
            items.Add(Environment.UserName);
            try
            {
                string name = GetThisApplicationName(program);

                if (String.IsNullOrEmpty(version))
                    version = GetThisApplicationVersion();

                items.Add(name);

                if (license)
                {
                    // The two hardware id parts are formatted as hexadecimal, concatenated and
                    // hashed, taking the place of the "_" placeholder.
                    var hwid = LicenceInfoClient.GetHardwareIdForProgram(name);
                    items.Add(LicenceInfoClient.GetStringHashCode(hwid.Item1.ToString("X") + hwid.Item2.ToString("X")));
                }
                else
                    items.Add("_");

                items.Add(version);
            }
            catch { }

            return Escaper.Merge(items);
        }

        /// <summary>
        /// The default accepts without contacting the server. Connect treats OK as logged in and
        /// Failed as an immediate return; any other result falls through to its final status check.
        /// </summary>
        protected virtual HdConnectResult Login(HdUserLoginInfo credentials, HdUserLoginOptions options)
        {
            return HdConnectResult.OK;
        }
        #endregion

        #region IHdSessionCallback Members

        public event Action ClientConnectionChangedEvent
        {
            add
            {
                Action handler = ClientConnectionChanged;
                Action newHandler;
                // Reads the current delegate, builds the combined one and swaps it in only if the
                // field is unchanged, retrying when another thread changed it in between.
                do
                {
                    newHandler = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action>(ref ClientConnectionChanged, Delegate.Combine(newHandler, value) as Action, newHandler);
                } while (handler != newHandler);
            }
            remove
            {
                Action handler = ClientConnectionChanged;
                Action newHandler;
                // Same retry loop as add, using Delegate.Remove.
                do
                {
                    newHandler = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action>(ref ClientConnectionChanged, Delegate.Remove(newHandler, value) as Action, newHandler);
                } while (handler != newHandler);
            }
        }

        /// <summary>
        /// Exceptions from handlers are logged by CallbackInvoke rather than propagated into
        /// Connect or _DisconnectProxy.
        /// </summary>
        protected virtual void OnClientConnectionChanged()
        {
            CallbackInvoke(ClientConnectionChanged);
        }
        #endregion

        #region Connect/Login

        public bool IsConnected()
        {
            // Needs a channel, an open transport and a successful login.
            return ChannelProperty != null && m_bConnected && m_bClientConnected;
        }

        public String UserName
        {
            get { return m_credentials.UserName; }
            protected set { m_credentials.UserName = value; }
        }
        public String Password
        {
            get { return m_credentials.Password; }
            protected set { m_credentials.Password = value; }
        }
        public String ServerIP
        {
            get { return m_serverIP; }
            set { m_serverIP = value; }
        }

        public String ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        /// <summary>
        /// Connects with empty credentials, no login UI and no error message box.
        /// </summary>
        public void Connect()
        {
            this.Connect(false, new HdUserLoginInfo(), HdUserLoginOptions.NoUI);
        }

        public HdConnectResult Connect(bool bErrMessage, HdUserLoginInfo credentials, HdUserLoginOptions options)
        {
            // When the transport is already open, the open and login steps are skipped and only
            // the final status is reported.
            if (!m_bConnected)
            {
                ServerError = "";
                m_bUserCancelled = false;

                if (OpenChannel())
                {
                    m_bConnected = true;
                    _StartKeepAlive();

                    ICommunicationObject channel = ChannelProperty as ICommunicationObject;
                    // Closed goes to the same handler as Faulted, so either event tears the
                    // session down.
                    channel.Faulted += _Proxy_Faulted;
                    channel.Closed += _Proxy_Faulted;

                    HdConnectResult result = Login(credentials, options);
                    // On Failed the method returns at once, before the default error text is set
                    // below.
                    if (result == HdConnectResult.OK)
                    {
                        m_bClientConnected = true;

                        m_credentials = new HdUserLoginInfo(credentials);

                        OnClientConnectionChanged();
                    }
                    else if (result == HdConnectResult.Failed)
                        return result;
                }
                else if (bErrMessage)
                {
                    // Shown only when the channel could not be opened and bErrMessage is set; the
                    // server's own error text takes precedence over the generic one.
                    string error = String.Format(Utils.Translate("ErrorConnectTo"), ServerAddress, ProtocolPort);
                    MessageBox.Show(String.IsNullOrEmpty(ServerError) ? Utils.Translate("ErrorConnectServer") : ServerError,
                    error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Ensures ServerError is non-empty after any attempt that leaves the session
                // disconnected.
                if (!IsConnected() && string.IsNullOrEmpty(ServerError))
                    ServerError = Utils.Translate("ErrorConnectServer");
            }

            // OK needs channel, transport and login together; otherwise a cancel flag set during
            // the attempt yields Cancelled, and anything else yields Denied.
            if (IsConnected())
                return HdConnectResult.OK;
            else if (m_bUserCancelled)
                return HdConnectResult.Cancelled;
            else
                return HdConnectResult.Denied;
        }

        private void _StartKeepAlive()
        {
            if (m_keepAliveTimer == null)
            {
                // Due time and period are both KeepAlive, so the first ping comes one interval
                // after connecting.
                m_keepAliveTimer = new System.Threading.Timer(_KeepAlive, null, HdSessionConstants.KeepAlive, HdSessionConstants.KeepAlive);
            }
        }

        private void _StopKeepAlive()
        {
            if (m_keepAliveTimer != null)
            {
                m_keepAliveTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                m_keepAliveTimer.Dispose();
                m_keepAliveTimer = null;
            }
        }

        public void Ping()
        {
            // Goes through InvokeRead, so a communication failure disconnects and returns quietly,
            // while a FaultException is still rethrown to the caller.
            this.InvokeRead(new Action(ChannelProperty.Ping));
        }

        private void _KeepAlive(object state)
        {
            try
            {
                this.Ping();
            }
            catch (FaultException)
            {
                // Already logged in Invoke; a server fault must not escape the timer thread.
            }
        }

        public void Connect(string username, string authdata)
        {
        }

        public List<string> GetSupportedFeatures(List<string> features)
        {
            return ChannelProperty.GetSupportedFeatures(features);
        }

        public void Disconnect()
        {
            // The server is told of the disconnect only while the transport is open, and a failure
            // of that call is ignored so that local teardown still runs.
            if (m_bConnected)
            {
                try
                {
                    ChannelProperty.Disconnect();
                }
                catch { }
            }



            _DisconnectProxy();
        }

        public void Dispose()
        {
            Disconnect();
        }


        #endregion

        #region Proxy
        /// <summary>
        /// Handles both Faulted and Closed from the channel.
        /// </summary>
        private void _Proxy_Faulted(object sender, EventArgs e)
        {
            _DisconnectProxy();
        }

        void _DisconnectProxy()
        {
            // Each half runs only if its flag is set, so repeated calls do nothing more and the
            // event fires once per login.
            if (m_bConnected)
            {
                m_bConnected = false;
                _StopKeepAlive();

                // Handlers are removed before Close, so the Closed event that Close raises does
                // not re-enter here; if Close throws, Abort releases the channel at once.
                ICommunicationObject channel = ChannelProperty as ICommunicationObject;
                channel.Faulted -= _Proxy_Faulted;
                channel.Closed -= _Proxy_Faulted;
                try
                {
                    channel.Close();
                }
                catch
                {
                    channel.Abort();
                }
            }

            if (m_bClientConnected)
            {
                m_bClientConnected = false;
                OnClientConnectionChanged();
            }
        }
        #endregion

        #region Invoke
        /// <summary>
        /// Read mode: failures other than faults are logged, disconnect the session and return null
        /// instead of throwing.
        /// </summary>
        protected object InvokeRead(Delegate function, params object[] parameters)
        {
            return Invoke(false, function, parameters);
        }

        /// <summary>
        /// Write mode: failures are logged, disconnect the session and are rethrown to the caller.
        /// </summary>
        protected object InvokeWrite(Delegate function, params object[] parameters)
        {
            return Invoke(true, function, parameters);
        }

        /// <summary>
        /// Does nothing and returns null while the transport is closed.
        /// </summary>
        private object Invoke(bool rethrow, Delegate function, params object[] parameters)
        {
            object result = null;

            if (m_bConnected)
            {
                // Only delegates bound to the current channel instance are accepted, such as new
                // Action(ChannelProperty.Ping); static methods have a null Target and are
                // rejected.
                if (function.Target == null || function.Target != (object)ChannelProperty)
                    throw new ArgumentException("HdSessionProxy can only invoke channel members");

                try
                {
                    try
                    {
                        // Pushes the next keep-alive back a full interval, so pings are only sent
                        // after KeepAlive of idle time.
                        m_keepAliveTimer.Change(HdSessionConstants.KeepAlive, HdSessionConstants.KeepAlive);
                        result = function.DynamicInvoke(parameters);
                    }
                    catch (TargetInvocationException ex)
                    {
                        // DynamicInvoke wraps the callee's exception, so the inner one is rethrown
                        // for the catch blocks below to classify.
                        throw ex.InnerException;
                    }
                }
                catch (FaultException ex)
                {
                    // A server fault does not disconnect; it is logged and rethrown in read and
                    // write mode alike.
                    qualelia.Logging.qualeliaLogger.DebugFormat("{0} fault exception ({1}): {2}", ToString(),
                        function.Method.Name, ex.Message);
                    throw;
                }
                catch (Exception ex)
                {
                    qualelia.Logging.qualeliaLogger.DebugFormat("{0} invoke failed ({1}): {2}", ToString(),
                        function.Method.Name, ex.Message);
                    // Any other failure is treated as a broken channel and ends the session.
                    _DisconnectProxy();

                    if (rethrow)
                    {
                        // Timeouts are rethrown wrapped in a translated message, with the original
                        // as the inner exception.
                        if (ex is TimeoutException)
                            throw new Exception(Utils.Translate("OperationTimeout"), ex);
                        throw;
                    }
                }
            }

            // Null when not connected or when a read call failed.
            return result;
        }

        /// <summary>
        /// Runs a delegate with exceptions logged instead of thrown, and logs the inner message
        /// when present because DynamicInvoke wraps handler exceptions; returns null for a null
        /// delegate or on failure.
        /// </summary>
        protected object CallbackInvoke(Delegate function, params object[] parameters)
        {
            if (function != null)
            {
                try
                {
                    return function.DynamicInvoke(parameters);
                }
                catch (Exception ex)
                {
                    qualelia.Logging.qualeliaLogger.DebugFormat("{0} callback failed ({1}): {2}", ToString(),
                        function.Method.Name, ex.InnerException?.Message ?? ex.Message);
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Records the reason as ServerError, using translated default text when it is empty, and
        /// tears down locally without calling the server's Disconnect.
        /// </summary>
        public void Disconnect(string reason)
        {
            if (string.IsNullOrEmpty(reason))
                reason = Utils.Translate("ServerDisconnected");

            ServerError = reason;
            _DisconnectProxy();
        }
    }
    #endregion
}
