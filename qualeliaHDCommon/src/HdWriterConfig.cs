using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Base of the writer configurations sent with IHdWriterContract.SetConfig: which store is
	/// written, by whom, with which credentials, and the signals of the store type.
	/// </summary>
	[DataContract]
	[KnownType(typeof(DynEventWriterConfig))]
	[KnownType(typeof(SourceDynEventWriterConfig))]
	[KnownType(typeof(TimeWriterConfig))]
	[KnownType(typeof(LengthWriterConfig))]
	[KnownType(typeof(SlimEventWriterConfig))]
	public abstract class HdWriterConfig
	{
		[DataMember]
		private HdWriterOrigin origin;
		[DataMember]
		private HdStoreId storeId;
		[DataMember]
		private long originStamp;
		[DataMember]
		private bool offline;
		[DataMember]
		private string username;
		[DataMember]
		private string password;
		[DataMember]
		private Dictionary<string, SortedDictionary<int, string>> infoFields;

		protected HdWriterConfig(HdWriterOrigin origin, HdStoreId storeId, long originStamp, bool offline)
		{
			this.origin = origin;
			this.storeId = storeId;
			this.originStamp = originStamp;
			this.offline = offline;
			infoFields = new Dictionary<string, SortedDictionary<int, string>>();
		}

		public HdWriterOrigin Origin
		{
			get { return origin; }
		}

		public HdStoreId StoreId
		{
			get { return storeId; }
		}

		/// <summary>
		/// UTC ticks at which the writer made this configuration.
		/// </summary>
		public long OriginStamp
		{
			get { return originStamp; }
		}

		public bool Offline
		{
			get { return offline; }
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public abstract HdStoreType Type { get; }

		protected abstract HdWriterSignal[] GetSignals();

		/// <summary>
		/// Names a numbered item of the store, e.g. key "MOD", index 3, name "Press": the name of
		/// module 3. A later call for the same key and index replaces the name.
		/// </summary>
		public void AddInfoField(string key, int index, string name)
		{
			if (infoFields == null)
				infoFields = new Dictionary<string, SortedDictionary<int, string>>();
			if (!infoFields.TryGetValue(key, out var names))
			{
				names = new SortedDictionary<int, string>();
				infoFields.Add(key, names);
			}
			names[index] = name;
		}

		/// <summary>
		/// The configured store as a reader lists it: each time or length signal becomes a last
		/// configured reader signal with its id, types, texts and info fields; a linked field (MOD,
		/// GRP, 2D, ML) gives the name set with AddInfoField, else its number. Other signals have no
		/// reader form and are left out.
		/// </summary>
		public HdReaderStore ToReaderStore()
		{
			var signals = new List<HdReaderSignal>();
			foreach (HdWriterSignal signal in GetSignals() ?? new HdWriterSignal[0])
			{
				HdReaderSignal readerSignal;
				if (signal is TimeWriterSignal time)
					readerSignal = new TimeReaderSignal(time.Id, time.TypeLogical, time.Text, false, true, false, time.TypeData.X, time.TypeData.Y);
				else if (signal is LengthWriterSignal length)
					readerSignal = new LengthReaderSignal(length.Id, length.TypeLogical, length.Text, false, true, false);
				else
					continue;
				foreach (string key in signal.InfoKeys)
					signal.GetInfoFields(key).ForEach(value => readerSignal.AddInfo(key, value));
				foreach (string key in signal.LinkedKeys)
				{
					SortedDictionary<int, string> names = null;
					infoFields?.TryGetValue(key, out names);
					signal.GetLinkedField(key).ForEach(index => readerSignal.AddInfo(key, names != null && names.TryGetValue(index, out var name) ? name : index.ToString()));
				}
				signals.Add(readerSignal);
			}
			HdReaderStore store;
			if (Type == HdStoreType.Time)
				store = new TimeReaderStore(storeId, new List<TimeReaderSignal>());
			else if (Type == HdStoreType.Length)
				store = new LengthReaderStore(storeId, new List<LengthReaderSignal>());
			else
				store = new EventReaderStore(storeId, new List<EventReaderSignal>());
			store.AddSignals(signals);
			return store;
		}

		/// <summary>
		/// Same type, store, offline flag, info fields and signals (in order); the writer's
		/// credentials and client id count only when not ignored.
		/// </summary>
		public virtual bool Equals(HdWriterConfig other, bool ignoreUserCredentials, bool ignoreClientId)
		{
			if (other == null || other.Type != Type || other.offline != offline)
				return false;
			if ((storeId == null) != (other.storeId == null))
				return false;
			if (storeId != null && (storeId.ServerHost != other.storeId.ServerHost || storeId.ServerPort != other.storeId.ServerPort || storeId.StoreName != other.storeId.StoreName))
				return false;
			if (!ignoreUserCredentials && (username != other.username || password != other.password))
				return false;
			if (!ignoreClientId && !Equals(origin, other.origin))
				return false;
			if (!InfoFieldsEqual(infoFields, other.infoFields))
				return false;
			HdWriterSignal[] mine = GetSignals() ?? new HdWriterSignal[0];
			HdWriterSignal[] theirs = other.GetSignals() ?? new HdWriterSignal[0];
			return mine.SequenceEqual(theirs);
		}

		/// <summary>
		/// Equal as above, the writer's client id counting.
		/// </summary>
		public bool Equals(HdWriterConfig other, bool ignoreUserCredentials)
		{
			return Equals(other, ignoreUserCredentials, false);
		}

		private static bool InfoFieldsEqual(Dictionary<string, SortedDictionary<int, string>> a, Dictionary<string, SortedDictionary<int, string>> b)
		{
			int countA = a == null ? 0 : a.Count;
			int countB = b == null ? 0 : b.Count;
			if (countA != countB)
				return false;
			if (countA == 0)
				return true;
			foreach (var pair in a)
			{
				if (!b.TryGetValue(pair.Key, out var names) || !names.SequenceEqual(pair.Value))
					return false;
			}
			return true;
		}
	}
}
