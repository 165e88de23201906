using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using qualelia.HD.Common;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using System.Text;

namespace qualelia.nordaVo
{
    /// <summary>
    /// An object implementing IDisposable that encapsulates access to qualeliaHD-Server database files via TCP/IP. Typically this object is contructed as an object with few references (maybe even a single global one) and shared amongst all queries for a specific qualeliaHD-Server.
    /// </summary>
    public partial class QualeliaHDReader : QualeliaReader, IDisposable
    {
        private bool m_bDisposed;
        private bool m_bDirty = false;
        private SortedDictionary<string, QualeliaChannelReader> m_channelsIndexedOnName;
        private List<QualeliaChannelReader> m_channelsIndexedOnID;
        private Dictionary<int, int> m_moduleFirstChannelIndex;
        private Dictionary<string, string> m_infofields;
        private string m_connectionError = null;
        internal string m_server;
        internal int m_portNumber;
        internal IHdReader m_hdReader;
        internal HdReaderStore m_hdStore;
        internal string m_storeName;
        internal long m_startTime;
        internal long m_stopTime;
        internal long m_reqTimeBase;
        internal bool m_bRawMode;

        private void SetStoreFromStoreName()
        {
            m_hdStore = null; // search again for the store
            foreach (var store in m_hdReader.Stores)
            {
                if (store.Id.StoreName == m_storeName)
                {
                    m_hdStore = store;
                    break;
                }
            }
        }

        private void Load()
        {
            // Throws while a connection error is recorded, before any index is rebuilt, so the old
            // indexes remain in place.
            CheckConnection();
            m_channelsIndexedOnID = new List<QualeliaChannelReader>();
            m_channelsIndexedOnName = new SortedDictionary<string, QualeliaChannelReader>();
            // Cleared, not replaced, because the dictionary is created once in the constructor.
            m_moduleFirstChannelIndex.Clear();
            m_infofields = new Dictionary<string, string>();

            double reqtimebasesec = new TimeSpan(m_reqTimeBase).TotalSeconds;
            // The time base in seconds, written with the invariant culture so the decimal point is
            // always '.'. For example, 22,768 ticks become "0.0022768".
            m_infofields["clk"] = reqtimebasesec.ToString(CultureInfo.InvariantCulture);

            // With no store resolved, only "clk" is published and both channel indexes stay empty.
            if (m_hdStore == null)
            {
                m_bDirty = false;
                return;
            }

            
            Dictionary<int, string> modulenames = new Dictionary<int, string>();
            Dictionary<int, string> groupnames = new Dictionary<int, string>();

            int numsignals = m_hdStore.SignalCount;
            for (int i = 0; i < numsignals; i++)
            {
                HdReaderSignal sig = m_hdStore.SignalAt(i);

                // Only time-based signal types become channels; all other types are skipped.
                if (sig.Type != LogicalType.TimeAnalog &&
                    sig.Type != LogicalType.TimeDigital &&
                    sig.Type != LogicalType.TimeText &&
                    sig.Type != LogicalType.TimeCamera)
                    continue;

                QualeliaHDChannelReader newch = new QualeliaHDChannelReader(this, sig);
                QualeliaHDChannelReader newchmax = null, newchmin = null;
                // Text channels get no max/min variants, so they add one entry to each index
                // instead of three.
                if (newch.Text == false)
                {
                    newchmax = newch.CloneMax();
                    newchmin = newch.CloneMin();
                }

                string name = newch.Name;
                // When signals share a name, the first one wins the name index. Every signal still
                // goes into the ID list, so later duplicates are reachable only by ID.
                if (!m_channelsIndexedOnName.ContainsKey(name))
                {
                    m_channelsIndexedOnName.Add(newch.Name, newch);
                    if (newch.Text == false)
                    {
                        m_channelsIndexedOnName.Add(newchmax.Name, newchmax);
                        m_channelsIndexedOnName.Add(newchmin.Name, newchmin);
                    }
                }

                m_channelsIndexedOnID.Add(newch);
                if (newch.Text == false)
                {
                    m_channelsIndexedOnID.Add(newchmax);
                    m_channelsIndexedOnID.Add(newchmin);
                }

                //extract module names from aliases
                var aliases = sig.GetInfoStrings("MOD");
                if (aliases != null && aliases.Count > 0 && !string.IsNullOrEmpty(aliases[0]))
                {
                    int modnum = newch.GetID().ModuleNumber;
                    // As with groups, the first alias seen for a module number names that module.
                    if (!modulenames.ContainsKey(modnum))
                        modulenames[modnum] = aliases[0];
                }

                StringBuilder sb = new StringBuilder();
                var groups = sig.GetInfoStrings("GRP");
                var grouporder = sig.GetInfoInts("GRPOS");
                if (groups != null && grouporder != null)
                {
                    int count = groups.Count;
                    // GRP and GRPOS are paired by position, so unequal lengths drop all group info
                    // for the signal.
                    if (count == grouporder.Count && count > 0)
                    {
                        for (int t = 0; t < count; t++)
                        {
                            // A GRP entry must be "<int>.<name>". With groups ["3.Drives"] and
                            // GRPOS [7], the channel gets group "3.7" and the store gets
                            // Group_name_3 = "Drives". A name that contains a dot splits into more
                            // than two parts, and the entry is skipped.
                            string[] ss = groups[t].Split(new[] { '.' });
                            int g;
                            if (ss.Length == 2 && int.TryParse(ss[0], out g) && !string.IsNullOrEmpty(ss[1]))
                            {
                                // The first name seen for a group number is kept; later signals
                                // cannot rename it.
                                if (!groupnames.ContainsKey(g))
                                    groupnames[g] = ss[1].Trim();
                                if (sb.Length > 0)
                                    sb.Append(",");
                                sb.Append(ss[0] + "." + grouporder[t].ToString());

                            }
                        }
                    }
                }
                if (sb.Length > 0)
                    newch.m_infoFields["group"] = sb.ToString();

                newch.m_infoFields["name"] = newch.Name;
                newch.m_infoFields["unit"] = newch.Unit;
                var comment1 = sig.Text != null ? sig.Text.Comment1 : "";
                if (!string.IsNullOrEmpty(comment1))
                    newch.m_infoFields["$PDA_comment1"] = comment1;
                var comment2 = sig.Text != null ? sig.Text.Comment2 : "";
                if (!string.IsNullOrEmpty(comment2))
                    newch.m_infoFields["$PDA_comment2"] = comment2;
            }
            // The list must stay sorted with this comparer. QueryChannelByID binary-searches it,
            // and the module index below relies on it.
            m_channelsIndexedOnID.Sort(new ChannelComparerById());

            //index first channel of each module
            int curmod = -1;
            int idx = 0;
            // Records the position where the module number first changes. This relies on the ID
            // order keeping each module's channels contiguous, as ChannelsOnModule scans forward
            // from that position.
            foreach (var ch in m_channelsIndexedOnID)
            {
                int newmod = ch.GetID().ModuleNumber;
                if (newmod != curmod)
                {
                    curmod = newmod;
                    m_moduleFirstChannelIndex[newmod] = idx;
                }
                ++idx;
            }

            foreach (var pair in modulenames)
            {
                int modid = pair.Key;
                m_infofields["Module_name_" + modid] = pair.Value;
            }
            foreach (var pair in groupnames)
            {
                int gid = pair.Key;
                m_infofields["Group_name_" + gid] = pair.Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            QualeliaHdInitializer.Init();

            this.m_hdReader = HdClient.CreateReader(HdUserType.PdaClient);
            // Two-step login: the token returned for a null argument is passed through
            // HdReaderAuthenticator.GetInfo and then handed back.
            object authToken = this.m_hdReader.Authenticate(null);
            authToken = HdReaderAuthenticator.GetInfo(authToken);
            this.m_hdReader.Authenticate(authToken);
            // The first access to channels or info fields therefore builds the indexes.
            this.m_bDirty = true;
            this.m_hdReader.SignalsUpdated += OnSignalsUpdated;
            this.m_hdReader.ConnectionChanged += OnConnectionChanged;
            // Scaled data goes with m_bRawMode = false; change both together.
            this.m_hdReader.ChannelManager.NumericDataMode = HdNumericDataMode.Scaled;
            this.m_bRawMode = false;
        }

        #region events
        private void OnSignalsUpdated()
        {
            // The next channel or info-field access rebuilds the indexes.
            m_bDirty = true;
        }
        private void OnConnectionChanged()
        {
            if (m_hdReader.IsConnected())
                m_connectionError = null;
            else
            {
                m_connectionError = m_hdReader.ConnectionError;
                // An empty server message still has to mark the connection as lost, because
                // CheckConnection only tests for null.
                if (string.IsNullOrEmpty(m_connectionError))
                    m_connectionError = "Disconnected";
            }

        }
        #endregion

        private void ValidateTimeParams()
        {
            if (m_startTime >= m_stopTime)
                throw new ArgumentException("Stop time of the query range needs to be later than the start time");

            if (m_reqTimeBase > 0)
            {
                // The number of time-base intervals in the range may not exceed 1e9 /
                // Math.Sqrt(40.0), about 158,113,883. For example, a one-hour range
                // (36,000,000,000 ticks) needs a time base of at least about 228 ticks.
                if (((double)(m_stopTime - m_startTime) / (double)m_reqTimeBase) > (1e9 / Math.Sqrt(40.0)))
                    throw new ArgumentException("Requested time range too large for the requested time base");
            }
            else m_reqTimeBase = (long)((double)(m_stopTime - m_startTime) * Math.Sqrt(40.0) * 1E-7);
        }

        internal static double ReqTimeBaseFactor()
        {
            // Same factor as in ValidateTimeParams; keep the two in step.
            return Math.Sqrt(40.0);
        }

        internal void CheckConnection()
        {
            if (m_connectionError != null)
                throw new Exception("Connection to HD-server lost: " + m_connectionError);
        }

        internal List<QualeliaChannelReader> ChannelsOnModule(int moduleNumber)
        {
            if (m_bDirty)
                Load();

            int idx;
            // Returns null, not an empty list, for a module number that has no channels.
            if (!m_moduleFirstChannelIndex.TryGetValue(moduleNumber, out idx))
                return null;

            var res = new List<QualeliaChannelReader>();
            int count = m_channelsIndexedOnID.Count;
            for (; idx < count; idx++)
            {
                var ch = m_channelsIndexedOnID[idx];
                // The module's channels are contiguous in the sorted list, so the first foreign
                // module ends the scan.
                if (ch.GetID().ModuleNumber != moduleNumber)
                    break;
                res.Add(ch); //add
            }
            return res;
        }

        /// <summary>
        /// Construct an qualeliaHD reader object with certain credentials and query database.
        /// </summary>
        /// <param name="hdqFileName">qualeliaFiles-Lite compatible file name. This can either be a '.idp' plan file or an '.hdq' query file.</param>
        /// <param name="username">The username for login on the qualeliaHD-Server</param>
        /// <param name="password">The (clear-text) password used to log in on the qualeliaHD-Server</param>
        /// <exception cref="System.Exception">Thrown if the file could not be found or opened.</exception>
        public QualeliaHDReader(string hdqFileName, string username, string password) : this()
        {
            // If Open throws, the half-built reader is disposed and the exception still
            // propagates.
            bool keep = false;
            try
            {
                this.Open(hdqFileName, username, password);
                keep = true;
            }
            finally
            {
                if (!keep)
                    this.Dispose();
            }
        }

        /// <summary>
        /// Construct an qualeliaHD reader object to query stores without credentials.
        /// </summary>
        /// <param name="hdqFileName">qualeliaFiles-Lite compatible file name. This can either be a '.idp' plan file or an '.hdq' query file.</param>
        /// <exception cref="System.Exception">Thrown if the file could not be found or opened.</exception>
        public QualeliaHDReader(string hdqFileName)
            : this()
        {
            string empty = "";
            // Same dispose-on-failure pattern as the credentialed constructor.
            bool keep = false;
            try
            {
                this.Open(hdqFileName, empty, empty);
                keep = true;
            }
            finally
            {
                if (!keep)
                    Dispose();
            }
        }

        /// <summary>
        /// Construct a not-yet-connected qualeliaHD reader object.
        /// </summary>
        public QualeliaHDReader()
        {
            this.m_moduleFirstChannelIndex = new Dictionary<int, int>();
            Init();
        }

        /// <summary>
        /// Connects to the given qualelia HD-Server with a provided username and password.
        /// </summary>
        /// <param name="server">IP address or name of the post-processing server</param>
        /// <param name="portNumber">Port number of the post-processing server process</param>
        /// <param name="username">The username for login on the qualeliaHD-Server</param>
        /// <param name="password">The (clear-text) password used to log in on the qualeliaHD-Server</param>
        /// <exception cref="System.Exception">Thrown if a connection could not be made</exception>
        public void Connect(string server, int portNumber, string username, string password)
        {
            if (server == null)
                throw new ArgumentNullException("server is null or empty");
            if (!Module1.aoi())
                throw new Exception("No license for qualeliaHD access.");

            // Drops any store chosen under a previous connection; it is found again by name after
            // connecting.
            m_hdStore = null;
            string pwd = password != null ? password : "";
            m_hdReader.UserLoginInfo.UserName = username != null ? username : "";
            m_hdReader.UserLoginInfo.Password = pwd;
            m_portNumber = portNumber;
            m_server = server;
            m_hdReader.Connect(server, portNumber);
            // The store can only be resolved by name once connected, so a name set earlier is
            // applied here.
            if (!string.IsNullOrEmpty(m_storeName))
                SetStoreFromStoreName();
            // Connect itself may return without throwing, so the state is checked explicitly.
            if (!m_hdReader.IsConnected())
                throw new Exception(String.Format("Error connecting to {0}:{1}. Reason: {2}", server, portNumber, m_hdReader.ConnectionError));
        }

        /// <summary>
        /// Connects to the given qualelia HD-Server with empty username and password
        /// </summary>
        /// <param name="server">IP address or name of the post-processing server</param>
        /// <param name="portNumber">Port number of the post-processing server process</param>
        /// <exception cref="System.Exception">Thrown if a connection could not be made</exception>
        public void Connect(string server, int portNumber)
        {
            string empty = "";
            Connect(server, portNumber, empty, empty);
        }


        /// <summary>
        /// Returns a list of stores available at the sever. For it to work "QueryRange" info fields are required, which are supported specifically in the qualeliaHD library version 14 and later. Also, for old HD files, to update the "QueryRange" info field, files need to be opened once in qualelia Analyzer or in the qualelia DB admin tool.
        /// </summary>
        /// <param name="storeType">Type of store to return</param>
        /// <exception cref="System.Exception">Thrown if a connection could not be made</exception>
        /// <returns>A list of stores on the server</returns>
        public IList<QualeliaHDStore> GetStores(QualeliaHDStoreType storeType)
        {
            var res = new List<QualeliaHDStore>();
            foreach (var hdstore in m_hdReader.Stores)
            {
                if (QualeliaHDStore.MatchType(storeType, hdstore.Type))
                    res.Add(new QualeliaHDStore(hdstore));
            }
            return res;
        }

        public IList<QualeliaHDStore> GetStores()
        {
            return GetStores(QualeliaHDStoreType.All);
        }

        /// <summary>
        /// Sets the parameters for a time-domain restriction of a QueryRange. It is recommended to use QualeliaHDStore objects to set parameters rather than the name based method.
        /// </summary>
        /// <param name="storeName">Name of the time store to use.</param>
        /// <param name="start">Start time of the query range. Note: valid range are multiples of 0.125 seconds since 1601-01-01.</param>
        /// <param name="stop">Stop time of the query range. Note: valid range are multiples of 0.125 seconds since 1601-01-01.</param>
        /// <param name="requestedTimeBase">Requested guaranteed time base for the query range. Need to be a multiple of 0.125 seconds.</param>
        public void SetTimeQueryParameters(string storeName, DateTime start, DateTime stop, TimeSpan requestedTimeBase)
        {
            m_storeName = storeName;
            m_bDirty = true;
            // When not connected, only the name is kept and Connect resolves the store later.
            var hd = m_hdReader;
            if (hd != null && hd.IsConnected())
                SetStoreFromStoreName();

            // Times are stored as UTC ticks; local DateTime values are converted first.
            m_startTime = start.ToUniversalTime().Ticks;
            m_stopTime = stop.ToUniversalTime().Ticks;
            m_reqTimeBase = requestedTimeBase.Ticks;
            ValidateTimeParams();
        }

        /// <summary>
        /// Sets the parameters for a time-domain restriction of a QueryRange.
        /// </summary>
        /// <param name="timeStore">Time store to use.</param>
        /// <param name="start">Start time of the query range. Note: valid range are multiples of 0.125 seconds since 1601-01-01.</param>
        /// <param name="stop">Stop time of the query range. Note: valid range are multiples of 0.125 seconds since 1601-01-01.</param>
        /// <param name="requestedTimeBase">Requested guaranteed time base for the query range. Need to be a multiple of 0.125 seconds.</param>
        public void SetTimeQueryParameters(QualeliaHDStore timeStore, DateTime start, DateTime stop, TimeSpan requestedTimeBase)
        {
            // Only time stores are accepted, because the query range is expressed in time.
            if (timeStore.m_type != QualeliaHDStoreType.Time)
                throw new NotSupportedException("Currently only time based HD stores are supported.");

            // The store object is taken directly and needs no name lookup.
            m_hdStore = timeStore.m_hdStore;
            m_storeName = timeStore.StoreName;
            m_bDirty = true;
            m_startTime = start.ToUniversalTime().Ticks;
            m_stopTime = stop.ToUniversalTime().Ticks;
            m_reqTimeBase = requestedTimeBase.Ticks;
            ValidateTimeParams();
        }

        #region IDisposable Support
        private void ReleaseResources()
        {
            if (!m_bDisposed)
            {
                if (this.m_hdReader != null)
                {
                    // Handlers are removed before the reader is disposed so they stop firing on
                    // this object.
                    this.m_hdReader.SignalsUpdated -= OnSignalsUpdated;
                    this.m_hdReader.ConnectionChanged -= OnConnectionChanged;
                }

                IDisposable disposableObject = this.m_hdReader;
                if (disposableObject != null)
                    disposableObject.Dispose();

                // Further calls to ReleaseResources do nothing.
                m_bDisposed = true;
            }
        }
        /// <summary>
        /// Open an qualeliaFiles-Lite compatible file for querying. qualeliaHD only supports username/password authentication during construction of the object.
        /// </summary>
        /// <param name="hdqFileName">qualeliaFiles-Lite compatible file name This can either be a '.idp' plan file or an '.hdq' query file.</param>
        /// <exception cref="System.Exception">Thrown if the file could not be found or opened.</exception>
        public override void Open(string hdqFileName)
        {
            string empty = "";
            this.Open(hdqFileName, empty, empty);
        }

        /// <summary>
        /// Closes the current non-IDP file.
        /// </summary>
        public override void Close()
        {
            // Only disconnects; the reader object is kept so Connect can be called again.
            var hd = this.m_hdReader;
            if (hd != null)
                hd.Disconnect();
            m_hdStore = null;
        }

        /// <summary>
        /// Method for querying a unique channel instance by ID.
        /// </summary>
        /// <param name="id">The unique channel identifier.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="id"/> is null.</exception>
        /// <exception cref="System.Exception">The QualeliaReader object is in an invalid state and needs to be closed and restarted.</exception>
        /// <returns>A newly constructed QualeliaChannelReader object or derived object</returns>
        public override QualeliaChannelReader QueryChannelByID(ChannelID id)
        {
            if (id == null)
                throw new ArgumentNullException("");
            if (m_bDirty)
                Load();
            // A probe channel built only from the ID, so that the same comparer as the sort can be
            // used.
            var ch = new QualeliaHDChannelReader(id);
            var res = m_channelsIndexedOnID.BinarySearch(ch, new ChannelComparerById());
            // A negative result means the ID is not indexed.
            if (res < 0)
                return null;
            return m_channelsIndexedOnID[res];
        }

        /// <summary>
        /// Method for querying a unique channel instance by name.
        /// </summary>
        /// <param name="name">The channel name.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="name"/> is null.</exception>
        /// <exception cref="System.Exception">The QualeliaReader object is in an invalid state and needs to be closed and restarted.</exception>
        /// <returns>A newly constructed QualeliaChannelReader object or derived object</returns>
        public override QualeliaChannelReader QueryChannelByName(string name)
        {
            QualeliaChannelReader res = null;
            if (name == null)
                throw new ArgumentNullException("");
            if (m_bDirty)
                Load();
            res = null;
            if (!m_channelsIndexedOnName.TryGetValue(name, out res))
                return null;
            return res;
        }
        #endregion
        /// <value>
        /// Gets the actually used requestedGuaranteedTimeBase after the range has been completed. For most instances where setRequestedGuaranteedTimeBase(0) has been called, this will return approximately ((rangeStopTime - rangeStartTime) * Math.Sqrt(40.0)), as the so-called reduction factor for HD is Math.Sqrt(40.0). The actual reduction factor can be different for other hierarchy levels or may be period within the store.
        /// </value>
        public TimeSpan ReqTime
        {
            get { return TimeSpan.FromTicks(m_reqTimeBase); }
        }

        #region QualeliaReader properties implementation

        /// <value>
        /// Gets the channel store name set during object construction.
        /// </value>
        public string StoreName
        {
            get {return m_storeName; }
        }

        /// <value>
        ///  Name of the post-processing server if constructed using Connect().
        /// </value>
        public string ServerName
        {
            get { return m_server; }
        }

        /// <value>
        /// Port number of the post-processing server if constructed using Connect().
        /// </value>
        public int PortNumber
        {
            get { return m_portNumber; }
        }

        /// <value>
        /// Gets if raw mode is enabled -- meaning that file channels return values without scaling or calibration.
        /// </value>
        public override bool RawMode
        {
            [return: MarshalAs(UnmanagedType.U1)] 
            get { return m_bRawMode; }
        }

        /// <value>
        /// Returns the info fields.
        /// </value>
        public override IDictionary<string, string> InfoFields
        {
            get
            {
                if (m_bDirty)
                    Load();
                // Callers get a read-only view.
                return new ReadOnlyDictionary<string, string>(m_infofields);
            }
        }

        /// <value>
        /// Returns a list of channels.
        /// </value>
        public override IList<QualeliaChannelReader> Channels
        {
            get
            {
                if (m_bDirty)
                    Load();
                // Callers get a copy of the list, so changing it does not affect the ID index.
                return new List<QualeliaChannelReader>(m_channelsIndexedOnID);
            }
        }

        #endregion
        /// <summary>
        /// Disposes all resources. Typically ends the session on the server as well.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Resources are released only on the disposing path; a finalizer call does nothing
            // here.
            if (A_0)
                this.ReleaseResources();
        }

        /// <summary>
        /// Disposes all resources. Typically ends the session on the server as well.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
