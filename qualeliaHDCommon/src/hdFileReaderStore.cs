/*
 * Defines the serializable stores and signals that describe what a reader can deliver.
 * HdReaderStore holds a store's header: its id, a disabled flag, a backup range, attachment ranges
 * and info fields. Its subclasses add a typed signal list for time, event or length data, and the
 * diagnostic store reuses the time list. GetSignals and every Clone go through
 * GetSignalRangeCount, which clamps a start/count window before a slice of the list is taken.
 * HdReaderSignal keeps an id, three flags and multi-valued string info fields, which are parsed on
 * request with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Linq;

namespace qualelia.HD.Common
{
	/// <summary>
	/// The KnownType attributes let the data contract serializer accept the four concrete store
	/// classes wherever HdReaderStore is the declared type.
	/// </summary>
	[DataContract]
    [KnownType(typeof(TimeReaderStore))]
    [KnownType(typeof(EventReaderStore))]
    [KnownType(typeof(LengthReaderStore))]
    [KnownType(typeof(DiagnosticReaderStore))]
	public abstract class HdReaderStore
	{
		[DataMember] public HdStoreId Id;
		[DataMember] public bool Disabled;
		/// <summary>
		/// Set to TimeRangeUtc.Invalid by the id constructor. IsBackup counts a store as a backup
		/// only when this range is valid and not a stamp.
		/// </summary>
		[DataMember] public TimeRangeUtc BackupRange;
        /// <summary>
        /// Null unless assigned. HasAttachments treats null and an empty list alike.
        /// </summary>
        [DataMember] public List<TimeRangeUtc> AttachRanges;
        /// <summary>
        /// The id constructor never sets this, so it stays null until a caller assigns it, and the
        /// copy constructor keeps it null in that case.
        /// </summary>
        [DataMember] public Dictionary<string, string> InfoFields;

        /// <summary>
        /// Returns a copy of the header holding the signals from start onward, at most maxSignals
        /// of them, where -1 means all. The window is clamped by GetSignalRangeCount. List.GetRange
        /// makes a new list, but the signal objects in it are the same instances as in the source.
        /// </summary>
        public abstract HdReaderStore Clone(int start = 0, int maxSignals = -1);

		// dynamically determined
		public abstract HdStoreType Type { get; }
		public abstract int SignalCount { get; }
		/// <summary>
		/// Indexes the typed list directly, so an index outside 0..SignalCount-1 throws from the
		/// List indexer.
		/// </summary>
		public abstract HdReaderSignal SignalAt(int index);
        /// <summary>
        /// GetSignals calls this only after GetSignalRangeCount has returned true and trimmed count
        /// to fit the list.
        /// </summary>
        protected abstract IEnumerable<HdReaderSignal> GetSignalRange(int start, int count);
		/// <summary>
		/// Implementations silently skip entries that are not of the store's own signal type.
		/// </summary>
		public abstract void AddSignals(ICollection<HdReaderSignal> signals);

        protected HdReaderStore(HdStoreId id)
        {
			Id = id;
			Disabled = false;
			AttachRanges = null;
			BackupRange = TimeRangeUtc.Invalid;
        }

        protected HdReaderStore(HdReaderStore src)
        {
            // The id is rebuilt through new HdStoreId rather than shared with the source store.
            Id = new HdStoreId(src.Id);
            Disabled = src.Disabled;
            BackupRange = src.BackupRange;
            // The clone gets new containers, so adding ranges or info fields to it leaves the
            // source unchanged.
            AttachRanges = src.AttachRanges == null ? null : new List<TimeRangeUtc>(src.AttachRanges);
            InfoFields = src.InfoFields == null ? null : new Dictionary<string, string>(src.InfoFields);
        }

		public bool IsEnabled()
		{
            return !Disabled;
        }

        public bool IsBackup()
        {
            return BackupRange.IsValid() && !BackupRange.IsStamp();
        }

        public bool IsDatFile()
        {
            // The check ignores case because of ToLower, so "A.DAT" also matches. A null StoreName
            // throws here.
            return Id.StoreName.ToLower().EndsWith(".dat");
        }

		public bool HasAttachments()
		{
			return AttachRanges != null && AttachRanges.Count > 0;
		}

        /// <summary>
        /// Turns count -1 into the full SignalCount, then trims count so start + count does not
        /// pass the end. Example with 10 signals: start 8 and count -1 gives count 10, then 8 + 10
        /// &gt; 10, so count becomes 2 and the method returns true. Start 10 returns false. Count 0
        /// returns true with 0 left.
        /// </summary>
        protected bool GetSignalRangeCount(int start, ref int count)
        {
            int totalCount = SignalCount;
            if (count == -1)
            {
                count = totalCount;
            }
            if (start >= totalCount)
            {
                return false;
            }
            else if (start + count > totalCount)
            {
                count = totalCount - start;
            }
            return true;
        }

        /// <summary>
        /// A start at or past the end yields an empty list instead of an exception.
        /// </summary>
        public IEnumerable<HdReaderSignal> GetSignals(int start = 0, int count = -1)
		{
            if (!GetSignalRangeCount(start, ref count))
            {
                return new List<HdReaderSignal>();
            }
            return GetSignalRange(start, count);
		}
	}

	[DataContract]
    public class TimeReaderStore : HdReaderStore
	{
        /// <summary>
        /// The constructor stores the caller's list itself, not a copy, so AddSignals appends to
        /// that same list.
        /// </summary>
        [DataMember] public List<TimeReaderSignal> Signals;

        public TimeReaderStore(HdStoreId id, List<TimeReaderSignal> signals) : base(id)
        {
            Signals = signals;
        }

        protected TimeReaderStore(TimeReaderStore src, int start, int maxSignals) : base(src)
        {
            // The window is measured against the source store's SignalCount. maxSignals is passed
            // by ref and comes back already clamped.
            if (src.GetSignalRangeCount(start, ref maxSignals))
            {
                // Example: a source with 5 signals, start 3 and maxSignals -1 yields GetRange(3,
                // 2).
                Signals = src.Signals.GetRange(start, maxSignals);
            }
            else
            {
                Signals = new List<TimeReaderSignal>();
            }
        }

        public override HdReaderStore Clone(int start = 0, int maxSignals = -1)
        {
            return new TimeReaderStore(this, start, maxSignals);
        }

        public override HdStoreType Type { get { return HdStoreType.Time; } }
        public override int SignalCount { get { return Signals.Count; } }

        protected override IEnumerable<HdReaderSignal> GetSignalRange(int start, int count)
        {
            return Signals.GetRange(start, count);
        }

        public override HdReaderSignal SignalAt(int index)
        {
            return Signals[index];
        }

        public override void AddSignals(ICollection<HdReaderSignal> signals)
        {
            foreach (HdReaderSignal signal in signals)
            {
                // The as cast gives null for other signal types and for null entries, so both are
                // left out.
                TimeReaderSignal timeSignal = signal as TimeReaderSignal;
                if (timeSignal != null)
                {
                    Signals.Add(timeSignal);
                }
            }
        }
	}

    /// <summary>
    /// Does not override Type, so it reports HdStoreType.Time. It overrides Clone so that copies
    /// stay DiagnosticReaderStore.
    /// </summary>
    [DataContract]
    public class DiagnosticReaderStore : TimeReaderStore
    {
        public DiagnosticReaderStore(HdStoreId id, List<TimeReaderSignal> signals) : base(id, signals) {}
        protected DiagnosticReaderStore(DiagnosticReaderStore src, int start, int maxSignals)
            : base(src, start, maxSignals) { }
        public override HdReaderStore Clone(int start = 0, int maxSignals = -1)
        {
            return new DiagnosticReaderStore(this, start, maxSignals);
        }
    }

	[DataContract]
    public class EventReaderStore : HdReaderStore
	{
        /// <summary>
        /// Like the time store, this keeps the list passed to the constructor as is.
        /// </summary>
        [DataMember] public List<EventReaderSignal> Signals;

        public EventReaderStore(HdStoreId id, List<EventReaderSignal> signals)
            : base(id)
		{
			Signals = signals;
        }

        protected EventReaderStore(EventReaderStore src, int start, int maxSignals) : base(src)
        {
            // The same clamping as the time store, here applied to the event list.
            if (src.GetSignalRangeCount(start, ref maxSignals))
            {
                Signals = src.Signals.GetRange(start, maxSignals);
            }
            else
            {
                Signals = new List<EventReaderSignal>();
            }
        }

        public override HdReaderStore Clone(int start = 0, int maxSignals = -1)
        {
            return new EventReaderStore(this, start, maxSignals);
        }

		public override HdStoreType Type { get { return HdStoreType.Event; } }
		public override int SignalCount { get { return Signals.Count; } }

        public override HdReaderSignal SignalAt(int index)
        {
            return Signals[index];
        }

        protected override IEnumerable<HdReaderSignal> GetSignalRange(int start, int count)
        {
            return Signals.GetRange(start, count);
        }

        public override void AddSignals(ICollection<HdReaderSignal> signals)
        {
            foreach (HdReaderSignal signal in signals)
            {
                // Entries that are not EventReaderSignal, and null entries, are dropped without
                // notice.
                EventReaderSignal eventSignal = signal as EventReaderSignal;
                if (eventSignal != null)
                {
                    Signals.Add(eventSignal);
                }
            }
        }
	}

	[DataContract]
    public class LengthReaderStore : HdReaderStore
	{
        /// <summary>
        /// Holds the caller's list directly, and AddSignals appends to it.
        /// </summary>
        [DataMember] public List<LengthReaderSignal> Signals;

        public LengthReaderStore(HdStoreId id, List<LengthReaderSignal> signals) : base(id)
        {
            Signals = signals;
        }

        protected LengthReaderStore(LengthReaderStore src, int start, int maxSignals) : base(src)
        {
            // Example: a source with 4 signals, start 5 makes GetRangeCount return false, so the
            // clone has an empty list.
            if (src.GetSignalRangeCount(start, ref maxSignals))
            {
                Signals = src.Signals.GetRange(start, maxSignals);
            }
            else
            {
                Signals = new List<LengthReaderSignal>();
            }
        }

        public override HdReaderStore Clone(int start = 0, int maxSignals = -1)
        {
            return new LengthReaderStore(this, start, maxSignals);
        }

		public override HdStoreType Type { get { return HdStoreType.Length; } }
		public override int SignalCount { get { return Signals.Count; } }

        protected override IEnumerable<HdReaderSignal> GetSignalRange(int start, int count)
        {
            return Signals.GetRange(start, count);
        }

        public override HdReaderSignal SignalAt(int index)
        {
            return Signals[index];
        }

        public override void AddSignals(ICollection<HdReaderSignal> signals)
        {
            foreach (HdReaderSignal signal in signals)
            {
                // Only LengthReaderSignal instances are appended. Any other entry is ignored.
                LengthReaderSignal lengthSignal = signal as LengthReaderSignal;
                if (lengthSignal != null)
                {
                    Signals.Add(lengthSignal);
                }
            }
        }
	}

	/// <summary>
	/// Lets the serializer resolve the three concrete signal classes where HdReaderSignal is
	/// declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(TimeReaderSignal))]
	[KnownType(typeof(EventReaderSignal))]
	[KnownType(typeof(LengthReaderSignal))]
	public abstract class HdReaderSignal
	{
		[DataMember] private string id;
		[DataMember] private bool active;
		[DataMember] private bool lastConfigured;
		[DataMember] private bool attached;
		/// <summary>
		/// Maps each key to every value added for it, in the order AddInfo was called. Duplicate
		/// values are kept.
		/// </summary>
		[DataMember] protected Dictionary<string, List<string>> infoFields;

		public static readonly string[] KnownInfoKeys = { "MOD", "GRP", "GRPOS", "VISMIN", "VISMAX", "2D", "2DPOS", "REV_NR" };

        protected HdReaderSignal(string id, bool active, bool lastConfigured, bool attached)
        {
            this.id = id;
            this.active = active;
            this.attached = attached;
            this.lastConfigured = lastConfigured;
            // Created here, so every signal built through a constructor starts with an empty,
            // non-null info dictionary.
            infoFields = new Dictionary<string, List<string>>();
        }

		// dynamically determined
		public abstract LogicalType Type { get; }
		public abstract HdSegmentText Text { get; }

        public string Id { get { return id; } }

        /// <summary>
        /// The base version reports -1 and discards any value set. Time and length signals override
        /// these three properties with real backing fields.
        /// </summary>
        public virtual int IdModuleNr { get { return -1; } set { /* do nothing */ } }
        public virtual int IdSignalNr { get { return -1; } set { /* do nothing */ } }
        public virtual int IdSubSignalNr { get { return -1; } set { /* do nothing */ } }
        public bool Active { get { return active; } }
        public bool LastConfigured { get { return lastConfigured; } }
		public bool Attached { get { return attached; } }

		/// <summary>
		/// The first value for a key creates a list with room for two. Later values for the same
		/// key are appended to it.
		/// </summary>
		public void AddInfo(string key, string value)
        {
            List<string> values = null;
            infoFields.TryGetValue(key, out values);
            if (values == null)
            {
                values = new List<string>(2);
                infoFields.Add(key, values);
            }
            values.Add(value);
        }

        public string[] InfoKeys
        {
            get 
            {
                // Returns a snapshot array, so changing it does not touch the dictionary.
                string[] keys = new string[infoFields.Keys.Count];
                infoFields.Keys.CopyTo(keys, 0);
                return keys; 
            }
        }

        /// <summary>
        /// Returns null for a null or unknown key. Each stored string goes through Int32.Parse, so
        /// a single non-numeric value throws FormatException for the whole call.
        /// </summary>
        public virtual List<int> GetInfoInts(string key)
        {
            List<int> arrInts = null;
            List<string> values = null;
            if (key != null) infoFields.TryGetValue(key, out values);
            if (values != null)
            {
                arrInts = new List<int>(values.Count);
                for (int i = 0; i < values.Count; i++)
                    arrInts.Add(Int32.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture));
            }
            return arrInts;
        }

        public virtual long[] GetInfoLongs(string key)
        {
            long[] arrLongs = null;
            List<string> values = null;
            if (key != null) infoFields.TryGetValue(key, out values);
            if (values != null)
            {
                arrLongs = new long[values.Count];
                for (int i = 0; i < values.Count; i++)
                    arrLongs[i] = Int64.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return arrLongs;
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse as 1.5 whatever the machine's locale is.
        /// </summary>
        public virtual float[] GetInfoFloats(string key)
        {
            float[] arrFloats = null;
            List<string> values = null;
            if (key != null) infoFields.TryGetValue(key, out values);
            if (values != null)
            {
                arrFloats = new float[values.Count];
                for (int i = 0; i < values.Count; i++)
                    arrFloats[i] = Single.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return arrFloats;
        }

        public virtual List<string> GetInfoStrings(string key)
        {
            List<string> values = null;
            if (key != null) infoFields.TryGetValue(key, out values);
            // Hands back a new list, so callers cannot change the stored values through it.
            return (values == null) ? null : new List<string>(values);
        }

        /// <summary>
        /// Reads only the first REV_NR value. A missing key, an empty list or a value that fails
        /// TryParse all give 0.
        /// </summary>
        public ulong GetRevisionNumber()
        {
            ulong revisionNumber = 0;
            List<string> stringValues = GetInfoStrings("REV_NR");
            if (stringValues == null || stringValues.Count == 0)
                return revisionNumber;
            UInt64.TryParse(stringValues[0], out revisionNumber);
            return revisionNumber;
        }

        /// <summary>
        /// Unlike GetInfoStrings, this exposes the live dictionary, so changes made through it stay
        /// on the signal.
        /// </summary>
        public Dictionary<string, List<string>> InfoFields { get { return infoFields; } }
	}

	[DataContract]
    public class TimeReaderSignal : HdReaderSignal
	{
		[DataMember] private LogicalType type;
		[DataMember] private HdSegmentText text;

		/// <summary>
		/// These are not data members and are not serialized. The data contract serializer does not
		/// run constructors, so OnDeserialized puts them back to -1 instead of leaving them at 0.
		/// </summary>
		private int idModuleNr;
		private int idSignalNr;
		private int idSubSignalNr;

		public TimeReaderSignal(string id, LogicalType type, HdSegmentText text, bool active, bool lastConfigured, bool attached, DataTypeX dataTypeX, DataTypeY dataTypeY)
            : base(id, active, lastConfigured, attached)
        {
            DataTypeX = dataTypeX;
            DataTypeY = dataTypeY;
			this.type = type;
			this.text = text;
			idModuleNr = -1;
			idSignalNr = -1;
			idSubSignalNr = -1;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			idModuleNr = -1;
			idSignalNr = -1;
			idSubSignalNr = -1;
        }

		public override LogicalType Type { get { return type; } }
		public override HdSegmentText Text { get { return text; } }
        /// <summary>
        /// These auto-properties carry no DataMember attribute, so they are not part of the
        /// serialized contract.
        /// </summary>
        public DataTypeX DataTypeX { get; set; }
        public DataTypeY DataTypeY { get; set; }

        public override int IdModuleNr { get { return idModuleNr; } set { idModuleNr = value; } }
        public override int IdSignalNr { get { return idSignalNr; } set { idSignalNr = value; } }
        public override int IdSubSignalNr { get { return idSubSignalNr; } set { idSubSignalNr = value; } }
	}

    [DataContract]
    public class LengthReaderSignal : HdReaderSignal
    {
		[DataMember] private LogicalType type;
        [DataMember] private HdSegmentText text;

        /// <summary>
        /// Hides the base KnownInfoKeys. ML is the key that Location reads.
        /// </summary>
        public static readonly string[] KnownInfoKeys = { "ML" };

        private int idModuleNr;
        private int idSignalNr;
        private int idSubSignalNr;

        public LengthReaderSignal(
            string id,
            LogicalType type,
            HdSegmentText text,
            bool active,
            bool lastConfigured,
            bool attached)
            : base(id, active, lastConfigured, attached)
        {
			this.type = type;
            this.text = text;
            idModuleNr = -1;
            idSignalNr = -1;
            idSubSignalNr = -1;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            idModuleNr = -1;
            idSignalNr = -1;
            idSubSignalNr = -1;
        }

		public override LogicalType Type { get { return type; } }
        public override HdSegmentText Text { get { return text; } }

        public override int IdModuleNr { get { return idModuleNr; } set { idModuleNr = value; } }
        public override int IdSignalNr { get { return idSignalNr; } set { idSignalNr = value; } }
        public override int IdSubSignalNr { get { return idSubSignalNr; } set { idSubSignalNr = value; } }

        /* ML may contain more than just the curve location + name, but it is
         * always in the form of "ID. NAME". We use locationId and locationName as a convenient
         * form for accessing these. */
        public string Location
        {
            get
            {
                // Uses only the first ML value and returns "" when there is none, so Location is
                // never null.
                List<string> mlInfo = GetInfoStrings("ML");
                if (mlInfo == null || mlInfo.Count == 0) return "";
                return mlInfo[0] ?? "";
            }
        }
        public int LocationId
        {
            get
            {
                // Example: "12. Main" has its dot at index 2, so Substring(0, 2) gives "12" and
                // the result is 12. With no dot, IndexOf gives -1 and Substring throws, which
                // returns -1, as does a prefix that is not a number.
                int retVal = -1;
                string loc = Location;
                try
                {
                    int idx = loc.IndexOf('.');
                    retVal = int.Parse(loc.Substring(0, idx));
                }
                catch { /* swallow */ retVal = - 1; }
                return retVal;
            }
        }
        public string LocationName
        {
            get
            {
                // Example: "12. Main" gives "Main". With no dot, idx is -1, so Substring(0)
                // returns the whole string, trimmed.
                string locName = null;
                string loc = Location;
                try
                {
                    int idx = loc.IndexOf('.');
                    locName = loc.Substring(idx + 1).Trim();
                }
                catch { /* swallow */ locName = null; }
                return locName;
            }
        }
    }
}
