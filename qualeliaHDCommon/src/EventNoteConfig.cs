/*
 * Describes which signals of a store raise event notifications and how each one is shown.
 * EventNoteConfig is a named list of EventNoteSignal objects with the same version helpers as the
 * event writer config, keyed on a NoteConfigVersion info field. Each EventNoteSignal keeps nearly
 * all of its settings as string lists in an info-field dictionary from InfoFieldMap, and its typed
 * properties read and write fixed positions in those lists. Default entries are filled in at
 * construction, after copying and after deserialization. Graph signals are parsed lazily from four
 * parallel Trend info fields and written back to them just before serialization.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    ///   Event notification configuration.
    /// </summary>
    [DataContract]
    public class EventNoteConfig : IEquatable<EventNoteConfig>
    {
        public const int NoteConfigVersion = 0;
        #region IHdEvents Members
        /// <summary>
        /// This field is private but still a data member, so a deserialized config reports the
        /// version it was sent with rather than NoteConfigVersion.
        /// </summary>
        [DataMember]
        private int version;

        public int KnownConfigVersion
        {
            get { return version; }
        }

        /// <summary>
        ///   Name of the target store.
        /// </summary>
        [DataMember]
        public string StoreName;

        /// <summary>
        ///   Event notification signals.
        /// </summary>
        [DataMember]
        public List<EventNoteSignal> Signals;
        #endregion IHdEvents Members

        public EventNoteConfig(string storeName)
        {
            version = NoteConfigVersion;
            StoreName = storeName;
            Signals = new List<EventNoteSignal>();
        }

        /// <summary>
        ///   Is the other EventNoteConfig equal to this?
        /// </summary>
        /// <param name="other">The config to compare to this one.</param>
        /// <returns>True when both config are equal.</returns>
        public bool Equals(EventNoteConfig other)
        {
            if (other == null || StoreName != other.StoreName || Signals.Count != other.Signals.Count)
                return false;

            // Signals are compared in list order without sorting, so the same signals in a
            // different order count as unequal.
            for (int i = 0; i < Signals.Count; ++i)
            {
                if (!Signals[i].Equals(other.Signals[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// For a serverVersion below 1, each signal gets NoteConfigVersion set to "0". Otherwise,
        /// or for a null config or a null signal list, nothing changes.
        /// </summary>
        public static void SetConfigVersions(EventNoteConfig config, int serverVersion)
        {
            if (config?.Signals == null) return;
            foreach (EventNoteSignal signal in config.Signals)
            {
                if (serverVersion < 1)
                    signal.TrySetInfoField("NoteConfigVersion", 0, "0");
            }
        }

        public static int GetConfigVersion(EventNoteConfig config)
        {
            if (config?.Signals == null) return 0;
            // The highest parseable value wins, and the result is never below 0. Fields "1", "abc"
            // and one missing field give 1.
            int maxVersion = 0;
            foreach (EventNoteSignal signal in config.Signals)
            {
                string str;
                if (signal.TryGetInfoField("NoteConfigVersion", 0, out str))
                {
                    int iVal;
                    if (int.TryParse(str, out iVal))
                    {
                        if (iVal > maxVersion)
                            maxVersion = iVal;
                    }
                }
            }
            return maxVersion;
        }
    }

    /// <summary>
    ///   Signal configured for event notifications.
    /// </summary>
    [DataContract]
    public class EventNoteSignal : InfoFieldMap, IEquatable<EventNoteSignal>
    {
        /// <summary>
        ///   Signal identifier.
        /// </summary>
        [DataMember]
        public string Id;

        /// <summary>
        ///   Signal name.
        /// </summary>
        [DataMember]
        public string Name;

        [DataMember]
        public int FolderPos;

        [DataMember]
        public List<string> Folders;

        [DataMember]
        private Dictionary<string, List<int>> linkedFields;

        [DataMember]
        private Dictionary<string, List<string>> infoFields;

        /// <summary>
        /// This is a cache of parsed graph signals. It is not a data member, so it is null after
        /// deserialization and is rebuilt from the Trend info fields on the first read of
        /// GraphSignals.
        /// </summary>
        private List<EventWriterSignal.GraphSignal> graphSignals;

        /// <summary>
        ///   Default constructor.
        /// </summary>
        /// <param name="id">Signal identifier.</param>
        /// <param name="name">Signal name.</param>
        public EventNoteSignal(string id, string name)
        {
            Id = id;
            Name = name;
            FolderPos = -1;
            Folders = new List<string>();
            linkedFields = new Dictionary<string, List<int>>();
            infoFields = new Dictionary<string, List<string>>();
            // This call must come after infoFields is created. It seeds the Comment field with two
            // empty entries, which the text constructor then overwrites.
            SetDefaultFields();
        }

        /// <summary>
        ///   Construct from text segment.
        /// </summary>
        public EventNoteSignal(string id, HdSegmentText text)
            : this(id, text.Name)
        {
            // Comment1 and Comment2 write positions 0 and 1 of the Comment field, which already
            // exist because the chained constructor set the defaults.
            Comment1 = text.Comment1;
            Comment2 = text.Comment2;
        }

        /// <summary>
        ///   Copy constructor.
        /// </summary>
        public EventNoteSignal(EventNoteSignal other)
        {
            Id = other.Id;
            Name = other.Name;
            FolderPos = other.FolderPos;
            Folders = new List<string>(other.Folders);
            linkedFields = new Dictionary<string, List<int>>();
            infoFields = new Dictionary<string, List<string>>();
            // A null cache stays null, so the copy parses its own graph signals from the copied
            // info fields. Otherwise each graph signal is copied through the GraphSignal copy
            // constructor.
            if (other.graphSignals != null)
            {
                graphSignals = new List<EventWriterSignal.GraphSignal>();
                other.graphSignals.ForEach(s => { graphSignals.Add(new EventWriterSignal.GraphSignal(s)); });
            }
            CopyInfoFields(other.infoFields);
            CopyLinkedFields(other.linkedFields);
            // This runs after the copy, so only keys missing from the source receive default
            // values.
            SetDefaultFields();
        }

        /// <summary>
        ///   Serialization callback.
        /// </summary>
        [System.Runtime.Serialization.OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            // Reading GraphSignals first forces the cache to be parsed from the current Trend
            // fields. If those fields were removed first, a cache that had never been read would
            // parse as empty and every graph signal would be dropped.
            var graphSignals = GraphSignals;
            RemoveInfoFields("TrendSignal");
            RemoveInfoFields("TrendGraph");
            RemoveInfoFields("TrendYAxis");
            RemoveInfoFields("TrendYConfig");
            // Writes four parallel lists with one entry per graph signal at the same index, which
            // is the layout GraphSignals parses back. A missing y-axis config is stored as an
            // empty string.
            foreach (var signal in graphSignals)
            {
                AddInfoField("TrendSignal", signal.SignalId);
                AddInfoField("TrendGraph", signal.GraphIndex.ToString());
                AddInfoField("TrendYAxis", signal.YAxisIndex.ToString());
                AddInfoField("TrendYConfig", signal.YAxisConfig != null ? signal.YAxisConfig.SaveToString() : "");
            }
        }

        /// <summary>
        ///   Initialize default fields.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            // DataContractSerializer does not run constructors, so defaults for keys missing from
            // the received data must be added here.
            SetDefaultFields();
        }

        /// <summary>
        ///   Set default fields.
        /// </summary>
        private void SetDefaultFields()
        {
            // Colors are stored as ARGB integers in decimal text. The span default is 1 second,
            // written as "1000" milliseconds in the invariant culture.
            int defaultBackColor = System.Drawing.SystemColors.Window.ToArgb();
            int defaultForeColor = System.Drawing.SystemColors.WindowText.ToArgb();
            string defaultSpanX = System.TimeSpan.FromSeconds(1.0).TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            // Priority defaults to one empty entry, and each flag below defaults to one "0". The
            // defaults are copied entry by entry, so the same defaultInt list can serve several
            // keys without them sharing storage.
            var defaultInt = new List<string> { "" };
            SetDefaultFields("Priority", defaultInt);
            defaultInt = new List<string> { "0" };
            SetDefaultFields("ForceNote", defaultInt);
            SetDefaultFields("ForceAttach", defaultInt);
            SetDefaultFields("UseStyle", defaultInt);
            SetDefaultFields("UseTimeSpanX", defaultInt);
            SetDefaultFields("UseTrendSignals", defaultInt);
            SetDefaultFields("Comment", new List<string> { "", "" });
            // The Style positions are bold, italic, fore color and back color, in the order the
            // Style properties read them.
            SetDefaultFields("Style", new List<string> { "0", "0", defaultForeColor.ToString(), defaultBackColor.ToString() });
            SetDefaultFields("TimeSpanX", new List<string> { defaultSpanX, defaultSpanX });
            SetDefaultFields("TimeSpanXUnit", new List<string> { "0", "0" });
        }

        /// <summary>
        ///   Set default field.
        /// </summary>
        /// <param name="key">Info field key.</param>
        /// <param name="defaults">Default value(s) to write.</param>
        private void SetDefaultFields(string key, List<string> defaults)
        {
            bool create = false;
            List<string> value;
            infoFields.TryGetValue(key, out value);
            // A missing key and a key mapped to null are treated the same way: both get a new
            // list.
            if (value == null)
            {
                create = true;
                value = new List<string>();
            }

            // Padding starts at the current length, so existing values are never overwritten or
            // cut. A Style list of "1", "0" gains only the two colors.
            for (int i = value.Count; i < defaults.Count; ++i)
                value.Add(defaults[i]);

            if (create)
            {
                // Removing the key and then setting it replaces an entry that mapped to null.
                infoFields.Remove(key);
                infoFields[key] = value;
            }
        }

        /// <summary>
        ///   Get info fields.
        /// </summary>
        protected sealed override Dictionary<string, List<string>> InfoFields { get { return infoFields; } }

        /// <summary>
        ///   Get linked info fields.
        /// </summary>
        protected sealed override Dictionary<string, List<int>> LinkedFields { get { return linkedFields; } }
        #region IEquatable<EventNoteSignal> Members

        public bool Equals(EventNoteSignal other)
        {
            // Folders are compared entry by entry in order. The final result comes from the base
            // InfoFieldMap.Equals.
            if (other == null || Id != other.Id || Name != other.Name ||
                Comment1 != other.Comment1 || Comment2 != other.Comment2 || FolderPos != other.FolderPos || Folders.Count != other.Folders.Count)
                return false;
            for (int i = 0; i < Folders.Count; ++i)
            {
                if (Folders[i] != other.Folders[i])
                    return false;
            }
            return base.Equals(other);
        }
        #endregion

        #region Properties

        /// <summary>
        ///   Text suitable for sending as an event.
        /// </summary>
        public HdSegmentText Text
        {
            get { return new HdSegmentText(Name, Comment1, Comment2, ""); }
        }
        
        /// <summary>
        /// Returns whatever TryGetInfoField leaves in the out value. The properties below replace a
        /// null result with their own fallback.
        /// </summary>
        private string GetInfoField(string name, int index)
        {
            string val;
            TryGetInfoField(name, index, out val);
            return val;
        }

        public string Comment1
        {
            // A missing comment entry reads as an empty string.
            get { return GetInfoField("Comment", 0) ?? ""; }
            set { TrySetInfoField("Comment", 0, value); }
        }

        public string Comment2
        {
            get { return GetInfoField("Comment", 1) ?? ""; }
            set { TrySetInfoField("Comment", 1, value); }
        }

        public string Priority
        {
            get { return GetInfoField("Priority", 0) ?? ""; }
            set { TrySetInfoField("Priority", 0, value); }
        }

        public bool ForceNote
        {
            // Flags are stored as "1" or "0". Any other text reads as false, and setting a flag
            // always writes one of the two.
            get { return (GetInfoField("ForceNote", 0) ?? "0") == "1"; }
            set { TrySetInfoField("ForceNote", 0, value ? "1" : "0"); }
        }

        public bool ForceAttach
        {
            get { return (GetInfoField("ForceAttach", 0) ?? "0") == "1"; }
            set { TrySetInfoField("ForceAttach", 0, value ? "1" : "0"); }
        }

        public bool UseStyle
        {
            get { return (GetInfoField("UseStyle", 0) ?? "0") == "1"; }
            set { TrySetInfoField("UseStyle", 0, value ? "1" : "0"); }
        }

        public bool StyleBold
        {
            get { return (GetInfoField("Style", 0) ?? "0") == "1"; }
            set { TrySetInfoField("Style", 0, value ? "1" : "0"); }
        }

        public bool StyleItalic
        {
            get { return (GetInfoField("Style", 1) ?? "0") == "1"; }
            set { TrySetInfoField("Style", 1, value ? "1" : "0"); }
        }

        public int StyleForeColor
        {
            get
            {
                // With no entry, the getter falls back to the system window text color. A
                // non-numeric entry makes int.Parse throw.
                string val = GetInfoField("Style", 2);
                if (val == null)
                    val = System.Drawing.SystemColors.WindowText.ToArgb().ToString();
                return int.Parse(val);
            }
            set { TrySetInfoField("Style", 2, value.ToString()); }
        }

        public int StyleBackColor
        {
            get
            {
                // With no entry, the getter falls back to the system window color, the same value
                // SetDefaultFields stores.
                string val = GetInfoField("Style", 3);
                if (val == null)
                    val = System.Drawing.SystemColors.Window.ToArgb().ToString();
                return int.Parse(val);
            }
            set { TrySetInfoField("Style", 3, value.ToString()); }
        }

        public bool UseSpanX
        {
            get { return (GetInfoField("UseTimeSpanX", 0) ?? "0") == "1"; }
            set { TrySetInfoField("UseTimeSpanX", 0, value ? "1" : "0"); }
        }

        public TimeSpan PreSpanX
        {
            // The span is stored as milliseconds in the invariant culture. The default "1000"
            // reads as 1 second, and a missing entry reads as -1 ms.
            get { return TimeSpan.FromMilliseconds(double.Parse(GetInfoField("TimeSpanX", 0) ?? "-1.0", CultureInfo.InvariantCulture)); }
            set { TrySetInfoField("TimeSpanX", 0, value.TotalMilliseconds.ToString(CultureInfo.InvariantCulture)); }
        }

        public TimeSpan PostSpanX
        {
            get { return TimeSpan.FromMilliseconds(double.Parse(GetInfoField("TimeSpanX", 1) ?? "-1.0", CultureInfo.InvariantCulture)); }
            set { TrySetInfoField("TimeSpanX", 1, value.TotalMilliseconds.ToString(CultureInfo.InvariantCulture)); }
        }

        public int PreSpanXUnit
        {
            // The unit is stored as a plain integer, and a missing entry reads as 0.
            get { return int.Parse(GetInfoField("TimeSpanXUnit", 0) ?? "0"); }
            set { TrySetInfoField("TimeSpanXUnit", 0, value.ToString()); }
        }

        public int PostSpanXUnit
        {
            get { return int.Parse(GetInfoField("TimeSpanXUnit", 1) ?? "0"); }
            set { TrySetInfoField("TimeSpanXUnit", 1, value.ToString()); }
        }

        public bool UseGraphSignals
        {
            get { return (GetInfoField("UseTrendSignals", 0) ?? "0") == "1"; }
            set { TrySetInfoField("UseTrendSignals", 0, value ? "1" : "0"); }
        }

        public List<EventWriterSignal.GraphSignal> GraphSignals
        {
            get
            {
                // The list is parsed once and cached. The getter returns the cache itself, so
                // changes made through it are what OnSerializing writes back.
                if (graphSignals == null)
                {
                    graphSignals = new List<EventWriterSignal.GraphSignal>();
                    var ids = GetInfoFields("TrendSignal");
                    var graphIndicies = GetInfoFields("TrendGraph");
                    var yaxisIndicies = GetInfoFields("TrendYAxis");
                    var configs = GetInfoFields("TrendYConfig");
                    // The id, graph and y-axis lists are required. Without any one of them the
                    // result is an empty list.
                    if (ids != null && graphIndicies != null && yaxisIndicies != null)
                    {
                        // Only indices present in all three required lists are used: 3 ids, 2
                        // graph indices and 3 y-axis indices give 2 graph signals.
                        int len = Math.Min(Math.Min(ids.Count, graphIndicies.Count), yaxisIndicies.Count);
                        for (int i = 0; i < len; ++i)
                        {
                            var g = new EventWriterSignal.GraphSignal();
                            g.SignalId = ids[i];
                            // int.Parse throws on a non-numeric index, so one bad stored entry
                            // makes the whole getter fail.
                            g.GraphIndex = int.Parse(graphIndicies[i]);
                            g.YAxisIndex = int.Parse(yaxisIndicies[i]);
                            // A short or missing config list leaves YAxisConfig null for the
                            // indices it does not cover.
                            g.YAxisConfig = (configs != null && i < configs.Count) ? GraphConfig.AxisY.LoadFromString(configs[i]) : null;
                            graphSignals.Add(g);
                        }
                    }
                }
                return graphSignals;
            }
        }

        #endregion
    }
}
