/*
 * Holds a duplex session to an HD server and carries both the program's calls and the server's
 * callbacks over it. The program first takes a challenge from Authenticate and hands back its
 * answer; only then can ConnectEx reach Open. Open creates the session, checks the server's
 * features, loops over login attempts, and finally publishes the channel and starts a keep-alive
 * timer. Outgoing calls take the sync lock, so calls on the session run one at a time, while
 * callbacks may arrive on any thread. A failed ping or a server disconnect goes through Lost,
 * which drops the session and can queue a reconnect that reuses the stored host, port and login
 * info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Logging;

/// <summary>
/// Connection of a user to the HD server: one duplex session to the server's HdReaderService
/// (IHdReaderContract, which carries the user, signal, segment, transfer and notify operations).
/// The program authenticates first (Authenticate), then ConnectEx logs the user in with the
/// UserLoginInfo, showing the login dialog as UserLoginOptions ask.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
public class hdcfck : IHdReader, IHdReaderCallback
{
    public const string ServiceName = "HdReaderService";

    /// <summary>
    /// Serializes calls on the session and guards swapping channel and keepAlive; Ping, the Stores
    /// refresh and both Call overloads all take it, so a ping never interleaves with another
    /// request on the channel.
    /// </summary>
    private readonly object sync = new object();
    private readonly HdUserType userType;
    private readonly HdUserLoginInfo loginInfo = new HdUserLoginInfo();
    private readonly HdUserManager userManager;
    private readonly HdChannelManager channelManager;
    /// <summary>
    /// Counts the bytes of responses and transfer parts over a two-second window; Throughput
    /// reports its current rate.
    /// </summary>
    private readonly BitrateCalculator throughput = new BitrateCalculator(TimeSpan.FromSeconds(2));
    /// <summary>
    /// Null while disconnected; set only at the end of a successful Open and cleared by
    /// Disconnect(bool), so a non-null value means the login went through.
    /// </summary>
    private IHdReaderContract channel;
    private System.Threading.Timer keepAlive;
    /// <summary>
    /// The last challenge handed out by Authenticate(null); the next non-null Authenticate call
    /// checks its answer against this.
    /// </summary>
    private byte[] challenge;
    /// <summary>
    /// Gates ConnectEx; each new challenge resets it, so requesting a challenge requires answering
    /// it again before connecting.
    /// </summary>
    private bool authenticated;
    private string serverHost;
    private int serverPort;
    private string connectionError;
    /// <summary>
    /// Entries of the form tag:version as the server reported them; Supports and
    /// GetSupportedReaderFeatures match against this same string form.
    /// </summary>
    private List<string> serverFeatures = new List<string>();
    /// <summary>
    /// Cached result of GetSignals; null means the next Stores read fetches it again, which Open
    /// and the UpdateSignals callback force.
    /// </summary>
    private List<HdReaderStore> stores;

    public hdcfck(HdUserType type)
    {
        userType = type;
        userManager = new HdUserManager(this, type);
        channelManager = new HdChannelManager(this);
        // By default no dialog appears before the first login attempt; Open's FaultException
        // handler shows it only after the server refuses a login.
        UserLoginOptions = HdUserLoginOptions.Failure;
    }

    public bool ShowConnectionError { get; set; }
    public HdUserLoginOptions UserLoginOptions { get; set; }
    public HdUserLoginInfo UserLoginInfo => loginInfo;
    public string ConnectionInfoSuffix { get; set; }
    public string ClientVersion { get; set; }
    public bool DisableAutoReconnect { get; set; }
    public string ServerHost => serverHost;
    public int ServerPort => serverPort;
    public string ConnectionError => connectionError;
    public Bitrate Throughput => throughput.Bitrate;

    public event Action ConnectionChanged;
    public event Action<IList<string>, IList<long>> Advance;
    public event Action SignalsUpdated;
    public event Action<string> SignalDataUpdated;
    public event Action<HdNotification> Notify;
    public event Action<EventAckResponse> Acknowledged;

    /// <summary>
    /// Raised with every answer to a request of Request but the event acknowledgements.
    /// </summary>
    internal event Action<HdReaderResponse> Responded;

    /// <summary>
    /// The session channel; throws when not connected.
    /// </summary>
    internal IHdReaderContract Channel
    {
        get
        {
            // Read once into a local so a concurrent Disconnect cannot clear it between the check
            // and the return.
            IHdReaderContract current = channel;
            // The message of the last failed connect is preferred, so callers learn why no session
            // exists.
            if (current == null)
                throw new InvalidOperationException(connectionError ?? "Not connected to an HD server");
            return current;
        }
    }

    internal HdUserType UserType => userType;

    /// <summary>
    /// Authentication handshake: null returns a fresh challenge; the program's answer to it
    /// (HdReaderAuthenticator.GetInfo) returns true and authenticates the connection.
    /// </summary>
    public object Authenticate(object obj)
    {
        // A null argument starts a handshake; any other value is taken as the answer to the last
        // challenge.
        if (obj == null)
        {
            // 32 bytes from the cryptographic random generator.
            challenge = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(challenge);
            authenticated = false;
            // A copy is returned so the caller cannot alter the stored challenge.
            return challenge.Clone();
        }
        // GetInfo hashes the stored challenge with SHA-256; if no challenge was issued, GetInfo
        // gets null, returns null, and the answer is rejected.
        var expected = HdReaderAuthenticator.GetInfo(challenge) as byte[];
        var answer = obj as byte[];
        // Compared byte by byte; a non-byte[] answer or a length mismatch yields false and also
        // clears an earlier authentication.
        authenticated = expected != null && answer != null && expected.SequenceEqual(answer);
        return authenticated;
    }

    public void Connect(string host, int port)
    {
        ConnectEx(host, port, null);
    }

    public HdConnectResult ConnectEx(string host, int port)
    {
        return ConnectEx(host, port, null);
    }

    /// <summary>
    /// Connects and logs in. With requiredFeatures the connection is refused when the server
    /// lacks one of them.
    /// </summary>
    public HdConnectResult ConnectEx(string host, int port, List<ReaderFeature> requiredFeatures)
    {
        // Any existing session is dropped first, without telling the server and without raising
        // ConnectionChanged; that event is raised once below for the whole attempt.
        Disconnect(false);
        serverHost = host;
        serverPort = port;
        connectionError = null;
        HdConnectResult result;
        // Order of checks: authentication first, then the up-front dialog when UserLoginOptions is
        // Always, and only then the network work in Open.
        if (!authenticated)
            result = Fail(HdConnectResult.ConnectionRefused, "The program has not authenticated with the HD client");
        else if (UserLoginOptions == HdUserLoginOptions.Always && !ShowLoginDialog())
            result = HdConnectResult.AbortedByUser;
        else
            result = Open(requiredFeatures);
        // Raised on every outcome, including failure and user abort, so listeners re-read
        // IsConnected and ConnectionError.
        ConnectionChanged?.Invoke();
        return result;
    }

    private HdConnectResult Open(List<ReaderFeature> requiredFeatures)
    {
        IHdReaderContract session;
        try
        {
            // Channel creation, the Connect handshake and the feature query share one catch: any
            // exception here becomes ConnectionFailure with the exception's message.
            session = HdClient.CreateDuplexChannel<IHdReaderContract>(this, serverHost, serverPort, ServiceName);
            session.Connect("9", HdClient.GetProgramId(ConnectionInfoSuffix, ClientVersion));
            // The client offers every known feature as tag:version; a null reply is treated as no
            // features.
            serverFeatures = session.GetSupportedFeatures(ReaderFeature.All.Select(f => f.Tag + ":" + f.Version).ToList()) ?? new List<string>();
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("Cannot connect to {0}:{1}: {2}", serverHost, serverPort, ex.Message);
            return Fail(HdConnectResult.ConnectionFailure, ex.Message);
        }
        // Checked before any login, so a server lacking the features never receives credentials.
        if (requiredFeatures != null && !Supports(requiredFeatures))
        {
            HdClient.Abort(session);
            return Fail(HdConnectResult.ConnectionRefused, "The server " + serverHost + " does not offer the features this program needs");
        }
        // Retries the login until it succeeds or gives up: a FaultException may open the login
        // dialog, whose edits to loginInfo are used in the next round, while any other exception
        // ends the attempt as ConnectionFailure.
        while (true)
        {
            string name, password;
            try
            {
                // For the anonymous user GetCredentials returns false and LoginUser is not called;
                // the loop still ends and the connection counts as logged in.
                if (HdClient.GetCredentials(loginInfo, out name, out password))
                    session.LoginUser(userType, name, password);
                break;
            }
            catch (FaultException ex)
            {
                // With Never the refusal is final and reported as ConnectionRefused; otherwise
                // cancelling the dialog reports AbortedByUser, and OK loops to try again.
                if (UserLoginOptions == HdUserLoginOptions.Never || !ShowLoginDialog())
                {
                    HdClient.Abort(session);
                    return Fail(UserLoginOptions == HdUserLoginOptions.Never ? HdConnectResult.ConnectionRefused : HdConnectResult.AbortedByUser, ex.Message);
                }
            }
            catch (Exception ex)
            {
                HdClient.Abort(session);
                return Fail(HdConnectResult.ConnectionFailure, ex.Message);
            }
        }
        // The password stays in memory only when the user chose to save it; in
        // current-Windows-user mode it is left as is.
        if (!loginInfo.SavePassword && !loginInfo.UseCurrentWindowsUser)
            loginInfo.Password = string.Empty;
        // The channel is published under the lock only after login, so Ping and Call never see a
        // half-built session; the store cache is reset for the new server, and the timer pings
        // every HdSessionConstants.KeepAlive.
        lock (sync)
        {
            channel = session;
            stores = null;
            keepAlive = new System.Threading.Timer(Ping, null, HdSessionConstants.KeepAlive, HdSessionConstants.KeepAlive);
        }
        return HdConnectResult.Connected;
    }

    private HdConnectResult Fail(HdConnectResult result, string error)
    {
        // Stored for ConnectionError and for the message of the Channel getter's exception.
        connectionError = error;
        // A user abort gets no message box, because the user chose it.
        if (ShowConnectionError && result != HdConnectResult.AbortedByUser)
            MessageBox.Show(loginInfo.Parent, error, serverHost, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return result;
    }

    private bool ShowLoginDialog()
    {
        // The dialog edits loginInfo in place; OK tells Open to retry with the new values.
        using (var dialog = new HdLoginForm(loginInfo, serverHost))
            return dialog.ShowDialog(loginInfo.Parent) == DialogResult.OK;
    }

    /// <summary>
    /// Runs as the keep-alive timer's callback on a thread-pool thread.
    /// </summary>
    private void Ping(object state)
    {
        try
        {
            // Any exception from the ping, including a timeout, is treated as a lost session.
            IHdReaderContract current = channel;
            if (current != null)
                lock (sync)
                    current.Ping();
        }
        catch (Exception ex)
        {
            Lost(ex.Message);
        }
    }

    /// <summary>
    /// The session broke off: drop it, and reconnect unless that is disabled.
    /// </summary>
    private void Lost(string reason)
    {
        // A ping failure and the server's Disconnect callback can both report the same loss; once
        // the channel is null, nothing more happens.
        if (channel == null)
            return;
        // The server is not told, since the session is taken to be broken already.
        Disconnect(false);
        // Set after the disconnect so that ConnectionChanged listeners read the reason.
        connectionError = reason;
        ConnectionChanged?.Invoke();
        // The reconnect runs on the thread pool, not on the timer or callback thread that saw the
        // loss.
        if (!DisableAutoReconnect)
            ThreadPool.QueueUserWorkItem(state => StartAutoReconnect());
    }

    public bool IsConnected()
    {
        // A channel that has left the Opened state counts as disconnected even while the field is
        // still set.
        var communication = channel as ICommunicationObject;
        return communication != null && communication.State == CommunicationState.Opened;
    }

    public void Disconnect()
    {
        // Captured before the channel is cleared, so ConnectionChanged is raised only when a
        // session actually existed.
        bool connected = channel != null;
        Disconnect(true);
        if (connected)
            ConnectionChanged?.Invoke();
    }

    private void Disconnect(bool tellServer)
    {
        IHdReaderContract session;
        // Clearing under the lock also waits for any running call on the session to finish before
        // the session is dropped.
        lock (sync)
        {
            session = channel;
            channel = null;
            if (keepAlive != null)
                keepAlive.Dispose();
            keepAlive = null;
        }
        if (session == null)
            return;
        // A Disconnect call to the server is made only on request; its failure is only logged, and
        // the channel is aborted in every case.
        if (tellServer)
        {
            try { session.Disconnect(); }
            catch (Exception ex) { qualeliaLogger.DebugFormat("Disconnect from {0} failed: {1}", serverHost, ex.Message); }
        }
        HdClient.Abort(session);
    }

    /// <summary>
    /// Connects again to the last server with the last login, without dialogs.
    /// </summary>
    public bool StartAutoReconnect()
    {
        // Nothing is done when reconnecting is disabled, when no server was ever connected, or
        // when the session is still open; the current state is returned.
        if (DisableAutoReconnect || serverHost == null || IsConnected())
            return IsConnected();
        // Never makes Open give up on a refused login instead of showing a dialog; the caller's
        // setting is restored in finally even if ConnectEx throws.
        HdUserLoginOptions options = UserLoginOptions;
        UserLoginOptions = HdUserLoginOptions.Never;
        try
        {
            return ConnectEx(serverHost, serverPort, null) == HdConnectResult.Connected;
        }
        finally
        {
            UserLoginOptions = options;
        }
    }

    public bool Supports(List<ReaderFeature> features)
    {
        // An empty list counts as supported by every server; matching uses the same tag:version
        // form as Open's query.
        return features.All(f => serverFeatures.Contains(f.Tag + ":" + f.Version));
    }

    public List<ReaderFeature> GetSupportedReaderFeatures()
    {
        return ReaderFeature.All.Where(f => serverFeatures.Contains(f.Tag + ":" + f.Version)).ToList();
    }

    /// <summary>
    /// The stores of the server with their signals, read once per connection and again after
    /// the server reported changed signals.
    /// </summary>
    public List<HdReaderStore> Stores
    {
        get
        {
            // Read without the lock first; on a miss the list is fetched under the lock, and a
            // null reply is cached as an empty list so the server is not asked again.
            List<HdReaderStore> current = stores;
            if (current == null)
                lock (sync)
                    stores = current = Channel.GetSignals() ?? new List<HdReaderStore>();
            return current;
        }
    }

    public List<EventConfig> EventConfigs
    {
        get
        {
            lock (sync)
                return Channel.GetEventSignals();
        }
    }

    /// <summary>
    /// The note configurations of the server: per store the signals notes are written to.
    /// </summary>
    public List<EventNoteConfig> NoteConfigs
    {
        get
        {
            lock (sync)
                return Channel.GetNoteSignals();
        }
    }

    private HdReaderSignal FindSignal(string idSignal)
    {
        // Linear search across all stores; when several stores hold the same id, the first match
        // wins.
        foreach (HdReaderStore store in Stores)
            for (int i = 0; i < store.SignalCount; i++)
                if (store.SignalAt(i).Id == idSignal)
                    return store.SignalAt(i);
        return null;
    }

    /// <summary>
    /// The signal's name (its id when unknown), optionally with the server and store name.
    /// </summary>
    public string GetDisplayName(string idSignal, HdSignalNamePermissions incServerName = HdSignalNamePermissions.Allowed, HdSignalNamePermissions incStoreName = HdSignalNamePermissions.Allowed, bool incAggregate = true)
    {
        HdReaderSignal signal = FindSignal(idSignal);
        // Falls back to the id when the signal is unknown or has no name.
        string name = signal != null && signal.Text != null && !string.IsNullOrEmpty(signal.Text.Name) ? signal.Text.Name : idSignal;
        // Example: signal S1 named Pressure in store Plant on host srv gives srv\Plant\Pressure;
        // the store part appears only when the signal was found.
        if (incStoreName != HdSignalNamePermissions.Disallowed && signal != null)
            foreach (HdReaderStore store in Stores)
                for (int i = 0; i < store.SignalCount; i++)
                    if (store.SignalAt(i) == signal)
                        name = store.Id.StoreName + "\\" + name;
        if (incServerName != HdSignalNamePermissions.Disallowed && serverHost != null)
            name = serverHost + "\\" + name;
        return name;
    }

    /// <summary>
    /// The module name the signal carries in its "MOD" info field.
    /// </summary>
    public string GetModuleName(string idSignal)
    {
        HdReaderSignal signal = FindSignal(idSignal);
        // Only the first MOD value is used; the result is null when the signal or the field is
        // missing.
        List<string> names = signal == null ? null : signal.GetInfoStrings("MOD");
        return names != null && names.Count > 0 ? names[0] : null;
    }

    public HdSegmentInfo GetSegmentFirst(HdSegmentRequest request)
    {
        lock (sync)
            return Channel.GetSegmentFirst(request);
    }

    public HdSegmentInfo GetSegmentLast(HdSegmentRequest request)
    {
        lock (sync)
            return Channel.GetSegmentLast(request);
    }

    public List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request)
    {
        lock (sync)
            return Channel.GetSegmentRange(request);
    }

    /// <summary>
    /// The server answers with a pair: Key tells whether the read succeeded, and Value holds the
    /// byte read.
    /// </summary>
    public bool TryReadLicense(int license, out byte value)
    {
        KeyValuePair<bool, byte> result;
        lock (sync)
            result = Channel.ReadLicense(license);
        value = result.Value;
        return result.Key;
    }

    public bool AcquireLicense(int license)
    {
        lock (sync)
            return Channel.AcquireLicense(license);
    }

    public void ReleaseLicense(int license)
    {
        lock (sync)
            Channel.ReleaseLicense(license);
    }

    public IHdUserManager UserManager => userManager;
    public IHdChannelManager ChannelManager => channelManager;

    /// <summary>
    /// Runs a call on the session, one at a time.
    /// </summary>
    internal T Call<T>(Func<IHdReaderContract, T> call)
    {
        // The user and channel managers reach the session through this and Call(Action), so their
        // calls share the sync lock with Ping and the members here.
        lock (sync)
            return call(Channel);
    }

    /// <summary>
    /// Sends a request; its answers come through Responded.
    /// </summary>
    internal void Request(HdReaderRequest request)
    {
        // Only the send is serialized; the answers arrive later on a callback thread.
        Call(c => c.Request(request));
    }

    internal void Call(Action<IHdReaderContract> call)
    {
        lock (sync)
            call(Channel);
    }

    public IHdTimeSynchronizer TimeSynchronizer
    {
        get { throw new NotSupportedException("This client offers no time synchronizer"); }
    }

    public TimeSpan AdvanceSpan
    {
        get { throw new NotSupportedException("This client offers no advance span"); }
    }

    public IHdEventManager EventManager
    {
        get { throw new NotSupportedException("This client offers no event manager"); }
    }

    public IHdSignalTree CreateSignalTree(bool searchable)
    {
        return new hdcfco { hdcfar = this };
    }

    /// <summary>
    /// A signal tree of the stores of the given types (only the named stores when storeNames is
    /// given).
    /// </summary>
    public IHdSignalTree hdcfj(bool searchable, HdTreeTypeFilter typeFilter, List<string> storeNames, bool showAttachments)
    {
        IHdSignalTree tree = CreateSignalTree(searchable);
        tree.StoreTypeFilter = typeFilter;
        tree.StoreNameFilters = storeNames;
        tree.ShowAttachments = showAttachments;
        return tree;
    }

    public byte[] GetSupportZip()
    {
        throw new NotSupportedException("This client fetches no support data");
    }

    public void Dispose()
    {
        // Listeners are not told: a finalizer disposes too, when their windows are gone.
        Disconnect(true);
    }

    #region IHdReaderCallback

    void IHdReaderCallback.Response(HdReaderResponse response)
    {
        // Every response's size is counted, acknowledgements included.
        throughput.Add(response.ByteSize);
        // Event acknowledgements go only to Acknowledged; other responses go to Responded, or are
        // logged when nobody listens.
        var ack = response as EventAckResponse;
        if (ack != null)
            Acknowledged?.Invoke(ack);
        else if (Responded != null)
            Responded(response);
        else
            qualeliaLogger.DebugFormat("Response to request {0} of {1} bytes without a request of this client", response.RequestId, response.ByteSize);
    }

    void IHdReaderCallback.AdvanceTime(string[] storeNames, long[] storeStamps)
    {
        Advance?.Invoke(storeNames, storeStamps);
    }

    void IHdReaderCallback.AdvanceTimeV2(List<string> storeNames, List<long> advanceTicks, List<long> cleanTicks)
    {
        // Feeds the same Advance event as AdvanceTime, with the advance ticks as the stamps.
        Advance?.Invoke(storeNames, advanceTicks);
    }

    void IHdReaderCallback.UpdateQueries()
    {
        qualeliaLogger.DebugFormat("The event queries of {0} changed", serverHost);
    }

    void IHdSignalCallback.UpdateSignals()
    {
        // Clearing the cache first means listeners that read Stores in the event get the new
        // signal list.
        stores = null;
        SignalsUpdated?.Invoke();
    }

    void IHdSignalCallback.UpdateSignalsData(string storeName, List<string> signalIds)
    {
        SignalDataUpdated?.Invoke(storeName);
    }

    void IHdTransferCallback.TransferData(int transferId, int order, byte[] data)
    {
        // Transfer parts count toward throughput; a null part counts as zero bytes.
        throughput.Add(data == null ? 0 : data.Length);
    }

    void IHdTransferCallback.TransferMessage(int transferId, HdValidationMessage msg)
    {
        qualeliaLogger.DebugFormat("Transfer {0}: {1}", transferId, msg);
    }

    void IHdTransferCallback.TransferFailed(int transferId)
    {
        qualeliaLogger.DebugFormat("Transfer {0} failed", transferId);
    }

    void IHdTransferCallback.TransferFinished(int transferId, int order)
    {
        qualeliaLogger.DebugFormat("Transfer {0} finished after {1} parts", transferId, order);
    }

    void IHdNotifyCallback.Notify(HdNotification notification)
    {
        Notify?.Invoke(notification);
    }

    void IHdSessionCallback.Disconnect(string message)
    {
        // A disconnect from the server is handled the same way as a failed ping.
        Lost(message);
    }

    #endregion
}
