using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Logging;

namespace qualelia.HD.Client
{
    /// <summary>
    /// Result of setting a writer configuration: the server's messages, whether the
    /// configuration may be activated, and the conflicts to settle.
    /// </summary>
    public class HdWriterSummary : IHdWriterSummary
    {
        private readonly List<HdValidationMessage> errors;
        private readonly List<HdWriterConflict> conflicts = new List<HdWriterConflict>();

        public HdWriterSummary(HdWriterOrigin origin, HdStoreId storeId)
        {
            Origin = origin;
            StoreId = storeId;
            errors = new List<HdValidationMessage>();
        }

        internal HdWriterSummary(HdWriterReport report)
        {
            Origin = report.Origin;
            StoreId = report.StoreId;
            errors = report.Errors ?? new List<HdValidationMessage>();
            Activatable = report.Activatable;
            Tag = report.Tag;
        }

        public HdWriterOrigin Origin { get; }
        public HdStoreId StoreId { get; }
        public HdWriterTag Tag { get; private set; }
        public bool Activatable { get; set; }
        public IList<HdValidationMessage> Errors => errors;
        public IList<HdWriterConflict> Conflicts => conflicts;

        /// <summary>
        /// Error while an error message stands or the configuration cannot be activated,
        /// Conflict while conflicts wait for a solution, else Valid.
        /// </summary>
        public WriterConfigResult Result
        {
            get
            {
                if (errors.Any(e => e.Type == HdValidationType.Error))
                    return WriterConfigResult.Error;
                if (conflicts.Any(c => c.Solution == HdWriterSolution.NoSolution))
                    return WriterConfigResult.Conflict;
                return Activatable ? WriterConfigResult.Valid : WriterConfigResult.Error;
            }
        }

        /// <summary>
        /// Adds a message that concerns the whole configuration.
        /// </summary>
        public void hdcc(HdValidationMessage message)
        {
            errors.Add(message);
        }

        /// <summary>
        /// Whether conflicts stand that a new attempt with solutions could settle.
        /// </summary>
        public bool hdcb()
        {
            return conflicts.Count > 0;
        }

        /// <summary>
        /// The report of this summary, as the server takes and gives it.
        /// </summary>
        public HdWriterReport hdcg()
        {
            var report = new HdWriterReport(Origin, StoreId);
            report.Errors.AddRange(errors);
            report.Activatable = Activatable;
            report.Tag = Tag;
            return report;
        }
    }
}

/// <summary>
/// Writer manager: one session per store to the server's HdWriterService (IHdWriterContract).
/// StartConfig, SetConfig, EndConfig set the configurations, StartCreate, CreateWriter, EndCreate
/// activate them and hand out the writers.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
public class hdcdy : IHdWriterManager, IHdWriterCallback
{
    public const string ServiceName = "HdWriterService";

    private const int Idle = 0, Configuring = 1, Creating = 2;
    private readonly Dictionary<string, hdcdz> writers = new Dictionary<string, hdcdz>();
    private readonly List<IHdWriterSummary> configured = new List<IHdWriterSummary>();
    private int state = Idle;
    private HdValidatorMulti listener;

    private static string Key(HdStoreId id)
    {
        return id.ServerHost + ":" + id.ServerPort + "/" + id.StoreName;
    }

    private void Expect(int wanted, string operation)
    {
        if (state != wanted)
            throw new OperationOrderException(state, operation);
    }

    public void StartConfig()
    {
        Expect(Idle, "StartConfig");
        configured.Clear();
        state = Configuring;
    }

    /// <summary>
    /// Sends the configuration to its store's server and returns the server's verdict.
    /// </summary>
    public IHdWriterSummary SetConfig(HdWriterConfig config, IHdWriterSummary summary, HdValidatorMulti listener)
    {
        Expect(Configuring, "SetConfig");
        this.listener = listener;
        string key = Key(config.StoreId);
        hdcdz writer;
        if (!writers.TryGetValue(key, out writer))
            writers.Add(key, writer = new hdcdz(this));
        var request = summary as HdWriterSummary ?? new HdWriterSummary(config.Origin, config.StoreId);
        HdWriterSummary result;
        try
        {
            result = new HdWriterSummary(writer.Configure(config, request.hdcg()));
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("Writer configuration for {0} failed: {1}", key, ex.Message);
            result = new HdWriterSummary(config.Origin, config.StoreId);
            result.hdcc(new HdValidationMessage(HdValidationType.Error, ex.Message));
        }
        configured.Add(result);
        return result;
    }

    public IHdWriterSummary[] EndConfig()
    {
        Expect(Configuring, "EndConfig");
        state = Idle;
        return configured.ToArray();
    }

    public void StartCreate()
    {
        Expect(Idle, "StartCreate");
        state = Creating;
    }

    /// <summary>
    /// Activates (or only keeps) the configuration of the summary's store and returns its writer.
    /// </summary>
    public IHdWriter CreateWriter(IHdWriterSummary summary, bool activate, HdValidatorMulti listener)
    {
        Expect(Creating, "CreateWriter");
        this.listener = listener;
        hdcdz writer;
        if (!writers.TryGetValue(Key(summary.StoreId), out writer))
            return null;
        var report = summary as HdWriterSummary;
        writer.Activate(report == null ? new HdWriterReport(summary.Origin, summary.StoreId) : report.hdcg(), activate);
        return writer;
    }

    public void EndCreate()
    {
        Expect(Creating, "EndCreate");
        state = Idle;
    }

    /// <summary>
    /// Opens new sessions for the writers of the origin and sets their configurations again.
    /// </summary>
    public void ForceReconnect(Guid originId)
    {
        foreach (hdcdz writer in writers.Values.ToList())
            if (writer.hdcn != null && writer.hdcn.Origin != null && writer.hdcn.Origin.ClientId == originId)
                writer.Reconnect();
    }

    public void Dispose()
    {
        foreach (hdcdz writer in writers.Values)
            writer.Dispose();
        writers.Clear();
        configured.Clear();
        state = Idle;
    }

    void IHdWriterCallback.Validate(HdValidationMessage[] messages)
    {
        listener?.Invoke(messages);
    }

    void IHdWriterCallback.SetAsyncReport(HdWriterReport report)
    {
        listener?.Invoke(report.Errors == null ? new HdValidationMessage[0] : report.Errors.ToArray());
    }

    void IHdSessionCallback.Disconnect(string message)
    {
        foreach (hdcdz writer in writers.Values)
            writer.Lost(message);
    }
}

/// <summary>
/// Writer of one store: the session, the configuration it was set with, and the server's input
/// buffer fill level.
/// </summary>
public class hdcdz : IHdWriter
{
    private readonly object sync = new object();
    private readonly hdcdy manager;
    private readonly BitrateCalculator throughput = new BitrateCalculator(TimeSpan.FromSeconds(2));
    private IHdWriterContract channel;
    private HdWriterReport report;
    private bool activated;
    private HdWriterStatus status = HdWriterStatus.Configuring;
    private string errorMessage;
    private int bufferPct;
    private int version = 1;

    internal hdcdz(hdcdy manager)
    {
        this.manager = manager;
    }

    /// <summary>
    /// The configuration the writer was set with.
    /// </summary>
    public HdWriterConfig hdcn { get; private set; }

    public event EventHandler StatusChanged;
    public HdWriterStatus Status => status;
    public string ErrorStatusMessage => errorMessage;
    public int BufferPct => channel == null ? bufferPct : bufferPct = Call(c => c.GetBufferPct());
    public Bitrate Throughput => throughput.Bitrate;

    /// <summary>
    /// 2 when the server takes WriteV2 (it offers the "proto" writer feature), else 1.
    /// </summary>
    public int WriteVersion => version;

    private void SetStatus(HdWriterStatus value, string message)
    {
        errorMessage = message;
        if (status == value)
            return;
        status = value;
        StatusChanged?.Invoke(this, EventArgs.Empty);
    }

    private T Call<T>(Func<IHdWriterContract, T> call)
    {
        lock (sync)
        {
            if (channel == null)
                throw new InvalidOperationException(errorMessage ?? "The writer is not connected");
            return call(channel);
        }
    }

    private void Open(HdStoreId store)
    {
        if (channel != null)
            return;
        var session = HdClient.CreateDuplexChannel<IHdWriterContract>(manager, store.ServerHost, store.ServerPort, hdcdy.ServiceName);
        session.Connect("9", HdClient.GetProgramId(null, null));
        List<string> features = session.GetSupportedFeatures(WriterFeature.All.Select(f => f.Tag + ":" + f.Version).ToList()) ?? new List<string>();
        version = features.Contains(WriterFeature.Proto.Tag + ":" + WriterFeature.Proto.Version) ? 2 : 1;
        channel = session;
    }

    internal HdWriterReport Configure(HdWriterConfig config, HdWriterReport request)
    {
        Open(config.StoreId);
        hdcn = config;
        report = Call(c => c.SetConfig(config, request)) ?? request;
        SetStatus(HdWriterStatus.Configuring, null);
        return report;
    }

    internal void Activate(HdWriterReport summary, bool activate)
    {
        report = summary;
        activated = activate;
        Call(c => { c.ActivateConfig(summary, activate); return 0; });
        SetStatus(activate && summary.Activatable ? HdWriterStatus.Open : HdWriterStatus.Closed, null);
    }

    /// <summary>
    /// Sends the data; returns the server's input buffer fill level in percent.
    /// </summary>
    public int Write(HdWriterData data)
    {
        try
        {
            bufferPct = Call(c => version >= 2 ? c.WriteV2(data) : c.Write(data));
            throughput.Add(data.ByteSize);
        }
        catch (Exception ex)
        {
            SetStatus(HdWriterStatus.Error, ex.Message);
        }
        return bufferPct;
    }

    /// <summary>
    /// Writes a message into the server's log.
    /// </summary>
    public void hdce(HdValidationMessage message)
    {
        try
        {
            Call(c => { c.Log(message); return 0; });
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("Cannot log '{0}' on the server: {1}", message.Text, ex.Message);
        }
    }

    /// <summary>
    /// New session with the same configuration, activated again when it was.
    /// </summary>
    public void Reconnect()
    {
        Close();
        if (hdcn == null)
            return;
        try
        {
            HdWriterReport renewed = Configure(hdcn, report ?? new HdWriterReport(hdcn.Origin, hdcn.StoreId));
            if (activated)
                Activate(renewed, true);
        }
        catch (Exception ex)
        {
            SetStatus(HdWriterStatus.Error, ex.Message);
        }
    }

    internal void Lost(string message)
    {
        Close();
        SetStatus(HdWriterStatus.Error, message);
    }

    private void Close()
    {
        IHdWriterContract session;
        lock (sync)
        {
            session = channel;
            channel = null;
        }
        if (session != null)
        {
            try { session.Disconnect(); }
            catch (Exception ex) { qualeliaLogger.DebugFormat("Writer disconnect failed: {0}", ex.Message); }
            HdClient.Abort(session);
        }
    }

    public void Dispose()
    {
        Close();
        SetStatus(HdWriterStatus.Closed, null);
    }
}
