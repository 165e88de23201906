/*
 * Defines signal descriptions for a writer, each a set of typed settings plus two keyed
 * multi-value maps: text info fields and integer linked fields. InfoFieldMap implements every map
 * operation against two dictionaries that subclasses supply, and HdWriterSignal supplies them as
 * serialized members alongside the id. Each subclass level adds its own settings. It also
 * overrides Equals and GetHashCode so that it checks its own fields first and then defers to its
 * base, ending in a list-by-list comparison of both maps. Profiles carry aggregation layers, with
 * three shared built-in profiles under negative ids. The decoder classes check the element type
 * before a bit-decoded signal is built from them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace qualelia.HD.Common
{
	[DataContract]
	public abstract class InfoFieldMap : IEquatable<InfoFieldMap>
	{
		/// <summary>
		/// Every method below reads and mutates these dictionaries in place, so an override must
		/// return the same stored instance each time or added fields are lost.
		/// </summary>
		protected abstract Dictionary<string, List<int>> LinkedFields { get; }
		protected abstract Dictionary<string, List<string>> InfoFields { get; }

		[JsonIgnore]
		public string[] InfoKeys
		{
			get
			{
				// Returns a fresh array of the keys, so later adds or removes do not change an
				// array already handed out.
				string[] ret = new string[InfoFields.Keys.Count];
				InfoFields.Keys.CopyTo(ret, 0);
				return ret;
			}
		}

		#region Info fields
		/// <summary>
		/// Appends rather than replaces: a repeated key gains another entry, and the index used by
		/// TrySetInfoField and TryGetInfoField is the order of addition (first add is index 0). The
		/// list is created on first use with capacity 2.
		/// </summary>
		public void AddInfoField(string key, string value)
		{
			List<string> values;
			InfoFields.TryGetValue(key, out values);
			if (values == null)
			{
				values = new List<string>(2);
				InfoFields.Add(key, values);
			}
			values.Add(value);
		}

		public void AddInfoField(string key, double value)
		{
			// Invariant formatting (1.5 becomes "1.5", never "1,5") lets TryGetInfoField(double)
			// parse it back under any current culture.
			AddInfoField(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public void AddInfoField(string key, int value)
		{
			AddInfoField(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public void AddInfoField(string key, bool value)
		{
			// Stored as "1" or "0" to match TryGetInfoField(bool), which reads only "1" as true.
			AddInfoField(key, value? "1" : "0");
		}

		/// <summary>
		/// Overwrites an existing entry only; an absent key or an index equal to or past the count
		/// returns false and adds nothing.
		/// </summary>
		public bool TrySetInfoField(string key, int index, string value)
		{
			List<string> values;
			InfoFields.TryGetValue(key, out values);
			if (values == null)
				return false;
			if (index >= values.Count)
				return false;
			values[index] = value;
			return true;
		}

		public bool TrySetInfoField(string key, int index, bool value)
		{
			return TrySetInfoField(key, index, value ? "1" : "0");
		}

		public bool TrySetInfoField(string key, int index, double value)
		{
			return TrySetInfoField(key, index, value.ToString(CultureInfo.InvariantCulture));
		}

		public bool TrySetInfoField(string key, int index, int value)
		{
			return TrySetInfoField(key, index, value.ToString(CultureInfo.InvariantCulture));
		}


		/// <summary>
		/// Hands back the stored list itself, so a caller's changes alter the map; null when the
		/// key is absent.
		/// </summary>
		public List<string> GetInfoFields(string key)
		{
			List<string> ret;
			InfoFields.TryGetValue(key, out ret);
			return ret;
		}

		/// <summary>
		/// On every false return value stays null.
		/// </summary>
		public bool TryGetInfoField(string key, int index, out string value)
		{
			value = null;
			List<string> values;
			if (!InfoFields.TryGetValue(key, out values))
				return false;
			if (index >= values.Count)
				return false;
			value = values[index];
			return true;
		}

		public bool TryGetInfoField(string key, int index, out double value)
		{
			value = 0.0;
			string stringValue;
			if (!TryGetInfoField(key, index, out stringValue))
				return false;
			// On a parse failure TryParse leaves value at 0, so callers must check the result, not
			// the value.
			if (!Double.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				return false;

			return true;
		}

		public bool TryGetInfoField(string key, int index, out int value)
		{
			value = 0;
			string stringValue;
			if (!TryGetInfoField(key, index, out stringValue))
				return false;
			if (!Int32.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				return false;

			return true;
		}

		public bool TryGetInfoField(string key, int index, out bool value)
		{
			value = false;
			string stringValue;
			if (!TryGetInfoField(key, index, out stringValue))
				return false;
			// Any stored text other than "1" reads as false while still returning true, e.g.
			// "true" gives false.
			value = stringValue == "1";
			return true;
		}

		public void RemoveInfoFields(string key)
		{
			InfoFields.Remove(key);
		}

		/// <summary>
		/// Replaces all contents, leaving the map empty when other is null; each list is copied so
		/// later edits to other do not show here.
		/// </summary>
		public void CopyInfoFields(Dictionary<string, List<string>> other)
		{
			InfoFields.Clear();
			if (other == null)
				return;
			foreach (var d in other)
				InfoFields[d.Key] = new List<string>(d.Value);
		}
		#endregion

		#region  Linked fields
		[JsonIgnore]
		public string[] LinkedKeys
		{
			get
			{
				// Snapshot copy, like InfoKeys.
				string[] ret = new string[LinkedFields.Keys.Count];
				LinkedFields.Keys.CopyTo(ret, 0);
				return ret;
			}
		}

		/// <summary>
		/// Same append rule as AddInfoField: duplicates are kept in order of addition.
		/// </summary>
		public void AddLinkedField(string key, int value)
		{
			List<int> values;
			LinkedFields.TryGetValue(key, out values);
			if (values == null)
			{
				values = new List<int>(2);
				LinkedFields.Add(key, values);
			}
			values.Add(value);
		}

		/// <summary>
		/// Returns the stored list, not a copy, or null for an absent key.
		/// </summary>
		public List<int> GetLinkedField(string key)
		{
			List<int> ret;
			LinkedFields.TryGetValue(key, out ret);
			return ret;
		}

		public void RemoveLinkedField(string key)
		{
			LinkedFields.Remove(key);
		}

		/// <summary>
		/// Clears first; a null source leaves no linked fields.
		/// </summary>
		public void CopyLinkedFields(Dictionary<string, List<int>> other)
		{
			LinkedFields.Clear();
			if (other == null)
				return;
			foreach (var d in other)
				LinkedFields[d.Key] = new List<int>(d.Value);
		}
		#endregion
		/// <summary>
		/// Equal only with the same key counts and, per key, lists of equal length whose entries
		/// match position by position; order counts, so ["a","b"] differs from ["b","a"].
		/// </summary>
		public bool Equals(InfoFieldMap other)
		{
			if (other == null)
				return false;
			if (this.InfoFields.Count != other.InfoFields.Count || this.LinkedFields.Count != other.LinkedFields.Count)
				return false;
			foreach (var kv in this.InfoFields)
			{
				if (!other.InfoFields.ContainsKey(kv.Key))
					return false;
				var otherList = other.InfoFields[kv.Key];
				if (kv.Value.Count != otherList.Count)
					return false;
				for (int i = 0; i < kv.Value.Count; ++i)
				{
					if (kv.Value[i] != otherList[i])
						return false;
				}
			}

			foreach (var kv in this.LinkedFields)
			{
				if (!other.LinkedFields.ContainsKey(kv.Key))
					return false;
				var otherList = other.LinkedFields[kv.Key];
				if (kv.Value.Count != otherList.Count)
					return false;
				for (int i = 0; i < kv.Value.Count; ++i)
				{
					if (kv.Value[i] != otherList[i])
						return false;
				}
			}
			return true;
		}
	}

	[DataContract]
	public abstract class HdWriterSignal : InfoFieldMap, IEquatable<HdWriterSignal>
	{
		/// <summary>
		/// LengthWriterSignal declares its own KnownLinkedKeys, which hides this array when reached
		/// through that type.
		/// </summary>
		public static readonly string[] KnownLinkedKeys = new[] { "MOD", "GRP", "2D" };
		public static readonly string[] KnownInfoKeys = new[] { "GRPOS", "VISMIN", "VISMAX", "MOD_T", "SUBMOD", "SUBMOD_T", "2DPOS" , "GRP_T" };

		[DataMember]
		private string id;
		[DataMember]
		private Dictionary<string, List<int>> linkedFields;
		[DataMember]
		private Dictionary<string, List<string>> infoFields;

		public abstract LogicalType TypeLogical
		{
			get;
		}

		protected HdWriterSignal(string id)
		{
			// A null id is stored as empty, which IsValid then rejects.
			this.id = id ?? string.Empty;
			linkedFields = new Dictionary<string, List<int>>();
			infoFields = new Dictionary<string, List<string>>();
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Subclasses extend this with &amp;&amp; so the id check always applies first.
		/// </summary>
		public virtual bool IsValid()
		{
			return !String.IsNullOrEmpty(id);
		}

		#region Info fields
		/// <summary>
		/// Sealed so every InfoFieldMap operation works on the serialized dictionary.
		/// </summary>
		protected sealed override Dictionary<string, List<string>> InfoFields
		{
			get
			{
				return infoFields;
			}
		}
		#endregion

		#region  Linked fields
		protected sealed override Dictionary<string, List<int>> LinkedFields
		{
			get
			{
				return linkedFields;
			}
		}
		#endregion

		public override int GetHashCode()
		{
			// Uses the id only; this stays consistent with Equals, since equal signals always
			// share an id.
			return id.GetHashCode();
		}

		public override string ToString()
		{
			return id;
		}

		public override bool Equals(object obj)
		{
			// A non-signal gives null here, and Equals(HdWriterSignal) returns false for null.
			// Virtual dispatch reaches the most derived override.
			HdWriterSignal o = obj as HdWriterSignal;
			return Equals(o);
		}

		public virtual bool Equals(HdWriterSignal other)
		{
			if (other == null || other.id != this.id)
				return false;

			return base.Equals(other);
		}
	}

	[DataContract]
	public abstract class BaseWriterSignal : HdWriterSignal
	{
		[DataMember]
		protected LogicalType logicType;
		[DataMember]
		protected DataType dataType;
		[DataMember]
		protected HdSegmentText text;
		[DataMember]
		protected double gain;
		[DataMember]
		protected double offset;

		/// <summary>
		/// Gain 1 and offset 0 mean no scaling; fields are set directly, so the setters' checks do
		/// not run here.
		/// </summary>
		public BaseWriterSignal(string id, LogicalType logicType, DataType dataType, HdSegmentText text)
			: base(id)
		{
			this.logicType = logicType;
			this.dataType = dataType;
			this.text = text;
			this.gain = 1.0;
			this.offset = 0.0;
		}

		/// <summary>
		/// Defaults to the signal id; bit-decoded signals return a separate buffer id.
		/// </summary>
		public virtual string BufferId
		{
			get { return Id; }
		}

		public override LogicalType TypeLogical
		{
			get { return logicType; }
		}

		public DataType TypeData
		{
			get { return dataType; }
			set { dataType = value; }
		}

		public HdSegmentText Text
		{
			get { return text; }
		}

		public double Gain
		{
			get { return gain; }
			// NaN, infinity or zero fall back to 1.0, e.g. setting 0 stores 1.0, while 2.5 is
			// kept.
			set
			{ gain = Double.IsNaN(value) || Double.IsInfinity(value) || value == 0 ? 1.0 : value; }
		}

		public double Offset
		{
			get { return offset; }
			set
			{ offset = Double.IsNaN(value) || Double.IsInfinity(value) ? 0.0 : value; }
		}

		/// <summary>
		/// A stored gain of zero counts as unscaled. Otherwise any gain other than 1 or offset
		/// other than 0 counts as scaled, e.g. gain 1 with offset 5 is scaled.
		/// </summary>
		public bool IsScaled()
		{
			if (gain == 0)
				return false;
			if (gain != 1 || offset != 0)
				return true;
			return false;
		}



		public override bool Equals(HdWriterSignal other)
		{
			BaseWriterSignal bws = other as BaseWriterSignal;
			if (bws == null)
				return false;
			// object.Equals handles a null text on either side.
			if (!object.Equals(bws.text, text))
				return false;
			if (bws.logicType != logicType)
				return false;
			if (!bws.dataType.Equals(dataType))
				return false;
			// Exact comparison: 0.1+0.2 and 0.3 differ.
			if (bws.gain != gain)
				return false;
			if (bws.offset != offset)
				return false;

			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			// Folds each field into the id-based hash by multiply and xor; unchecked lets overflow
			// wrap instead of throwing.
			int res = base.GetHashCode();
			res = unchecked(res * 16777619 ^ logicType.GetHashCode());
			res = unchecked(res * 16777619 ^ dataType.GetHashCode());
			res = unchecked(res * 16777619 ^ gain.GetHashCode());
			res = unchecked(res * 16777619 ^ offset.GetHashCode());
			res = unchecked(res * 16777619 ^ (text == null ? 0 : text.GetHashCode()));
			return res;
		}

	}

	/// <summary>
	/// KnownType lets the data contract serializer read a bit-decoded signal where this type is
	/// declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(TimeWriterBitDecoded))]
	public class TimeWriterSignal : BaseWriterSignal
	{
		[DataMember]
		private int timebase;
		[DataMember]
		private int profileId;

		public TimeWriterSignal(string id, int profileId, LogicalType logicType, DataType dataType, int timebase, HdSegmentText text)
			: base(id, logicType, dataType, text)
		{
			this.timebase = timebase;
			this.profileId = profileId;
		}

		/// <summary>
		/// Without a profile id, the AutoProfile id is used.
		/// </summary>
		public TimeWriterSignal(string id, LogicalType logicType, DataType dataType, int timebase, HdSegmentText text)
			: this(id, HdWriterProfile.AutoProfile.Id, logicType, dataType, timebase, text)
		{
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// Runs before members are read, so a stream without profileId yields the AutoProfile
			// id, while a stored value overwrites it.
			profileId = HdWriterProfile.AutoProfile.Id;
		}

		public int Timebase
		{
			get { return timebase; }
		}

		public int ProfileId
		{
			get { return profileId; }
			set { profileId = value; }
		}

		public bool AllowScaling()
		{
			// Scaling is allowed only for analog time signals whose Y element type is integer.
			return logicType == LogicalType.TimeAnalog && dataType.Y.IsInt();
		}

		public virtual bool IsLogicalTypeValid()
		{
			return logicType == LogicalType.TimeAnalog ||
				logicType == LogicalType.TimeDigital ||
				logicType == LogicalType.TimeText ||
				logicType == LogicalType.TimeCamera;
		}

		private bool HasRequiredInfoFields()
		{
			// Camera signals need both "Camera" and "VideoServer" keys present; other logical
			// types pass.
			return logicType != LogicalType.TimeCamera || (GetInfoFields("Camera") != null && GetInfoFields("VideoServer") != null); 
		}

		/// <summary>
		/// IsLogicalTypeValid is virtual, so the bit-decoded subclass substitutes its own type
		/// check within this chain.
		/// </summary>
		public override bool IsValid()
		{
			return base.IsValid() &&
				IsLogicalTypeValid() &&
				dataType.CanRepresent(logicType) &&
				HasRequiredInfoFields();
		}

		public override bool Equals(HdWriterSignal other)
		{
			// ProfileId takes part neither here nor in GetHashCode.
			if (object.ReferenceEquals(this, other))
				return true;

			TimeWriterSignal tws = other as TimeWriterSignal;
			if (tws == null)
				return false;
			if (tws.timebase != timebase)
				return false;
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			int res = base.GetHashCode();
			res = unchecked(res * 16777619 ^ timebase.GetHashCode());
			return res;
		}
	}

	[DataContract]
	public class HdWriterProfile
	{
		[DataMember]
		private int id;
		[DataMember]
		private string name;
		[DataMember]
		private List<AggregationLayer> aggregationLayers;
		/// <summary>
		/// Held as int and cast to HdAggregationMode by the getter.
		/// </summary>
		[DataMember]
		private int aggregationMode;

		public HdWriterProfile(int id, string name, HdAggregationMode aggregationMode, List<AggregationLayer> layers)
		{
			this.id = id;
			this.name = name;
			this.aggregationMode = (int)aggregationMode;
			this.aggregationLayers = layers;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
		}

		public HdAggregationMode AggregationMode
		{
			get { return (HdAggregationMode)aggregationMode; }
		}

		public List<AggregationLayer> AggregationLayers
		{
			get { return aggregationLayers; }
		}

		/// <summary>
		/// Compares id, mode and each layer's Tb in order, but not Name. A null aggregationLayers
		/// list, as in AutoProfile, matches only another null list.
		/// </summary>
		public bool IsSame(HdWriterProfile other)
		{
			if (other.Id != this.id)
				return false;
			if (this.AggregationMode != other.AggregationMode)
				return false;
			if (aggregationLayers == null || other.aggregationLayers == null)
				return aggregationLayers == other.aggregationLayers;
			if (aggregationLayers.Count != other.aggregationLayers.Count)
				return false;
			for (int i = 0; i < aggregationLayers.Count; ++i)
			{
				if (this.AggregationLayers[i].Tb != other.AggregationLayers[i].Tb)
					return false;
			}

			return true;
		}
		
		public static bool IsDefaultProfile(int profileId)
		{
			// Built-in profiles use -1, -2 and -3, but any negative id counts here.
			return profileId < 0;			
		}
		/// <summary>
		/// Only the three built-in ids resolve; e.g. -4 passes IsDefaultProfile yet returns null
		/// here.
		/// </summary>
		public static HdWriterProfile GetDefaultProfile(int profileId)
		{
			if (profileId == AutoProfile.Id)
				return AutoProfile;
			if (profileId == AutoNeProfile.Id)
				return AutoNeProfile;
			if (profileId == AutoStringProfile.Id)
				return AutoStringProfile;
			return null;
		}

		/// <summary>
		/// Shared instances: Id has a setter and AggregationLayers returns the stored list, so
		/// treat them as read-only or every user sees the change.
		/// </summary>
		public static readonly HdWriterProfile AutoProfile = new HdWriterProfile(-1, "Auto", HdAggregationMode.Automatic, null);
		/// <summary>
		/// Both custom built-ins carry fixed layer lists; the string profile's list equals this one
		/// without its first layer.
		/// </summary>
		public static readonly HdWriterProfile AutoNeProfile = new HdWriterProfile(-2, "Auto", HdAggregationMode.Custom, new List<AggregationLayer>()
		{
			new AggregationLayer(2000000),
			new AggregationLayer(100000000),
			new AggregationLayer(3000000000),
			new AggregationLayer(72000000000),
			new AggregationLayer(864000000000),
		});
		public static readonly HdWriterProfile AutoStringProfile = new HdWriterProfile(-3, "Auto", HdAggregationMode.Custom, new List<AggregationLayer>()
		{
			new AggregationLayer(100000000),
			new AggregationLayer(3000000000),
			new AggregationLayer(72000000000),
			new AggregationLayer(864000000000),
		});
	}

	/// <summary>
	/// Only Run and Rle3 integer Y types are accepted; any other type throws ArgumentException
	/// before fields are set.
	/// </summary>
	public class TimeBitDecoder
	{
		public string Id;
		public int TimeBase;
		public DataTypeY Type;

		public TimeBitDecoder(string id, int timebase, DataTypeY type)
		{
			if (type != DataTypeY.RunInt16 &&
				type != DataTypeY.RunInt32 &&
				type != DataTypeY.RunInt64 &&
				type != DataTypeY.Rle3Int16 &&
				type != DataTypeY.Rle3Int32 &&
				type != DataTypeY.Rle3Int64)
			{
				throw new ArgumentException();
			}
			Id = id;
			Type = type;
			TimeBase = timebase;
		}
	}

	[DataContract]
	public class TimeWriterBitDecoded : TimeWriterSignal
	{
		[DataMember]
		private string bufferId;
		[DataMember]
		private byte bitIndex;
		[DataMember]
		private bool active;

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// Runs before members are read, so streams lacking active read back as active.
			active = true;
		}
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Restores the "[B]" prefix on older data, e.g. "abc" becomes "[B]abc", while "[B]abc"
			// stays unchanged.
			if (!bufferId.StartsWith("[B]"))
				bufferId = "[B]" + bufferId;
		}


		/// <summary>
		/// Logical type is fixed to TimeBitDec, the Y type comes from decoder.Type and the timebase
		/// passed on comes from decoder.TimeBase.
		/// </summary>
		public TimeWriterBitDecoded(string id, int timebase, int profileId, DataTypeX typeX,
			HdSegmentText text, TimeBitDecoder decoder, byte bitIndex, bool active)
			: base(id, profileId, LogicalType.TimeBitDec, new DataType(typeX, decoder.Type), decoder.TimeBase, text)
		{
			this.bitIndex = bitIndex;
			bufferId = decoder.Id;
			// Same prefix rule as OnDeserialized, so BufferId always carries "[B]" after
			// construction.
			if (!bufferId.StartsWith("[B]"))
				bufferId = "[B]" + bufferId;
			this.active = active;
		}

		public override string BufferId
		{
			get
			{
				return bufferId;
			}
		}

		public byte BitIndex
		{
			get
			{
				return bitIndex;
			}
			set
			{
				bitIndex = value;
			}
		}

		public bool Active
		{
			get
			{
				return active;
			}
		}

		public override bool Equals(HdWriterSignal other)
		{
			if (object.ReferenceEquals(this, other))
				return true;

			TimeWriterBitDecoded twbd = other as TimeWriterBitDecoded;
			if (twbd == null)
				return false;
			// Buffer id, bit index and active flag are checked before the inherited timebase, type
			// and map checks.
			if (twbd.bufferId != bufferId)
				return false;
			if (twbd.bitIndex != bitIndex)
				return false;
			if (twbd.active != active)
				return false;

			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			int res = base.GetHashCode();
			res = unchecked(res * 16777619 ^ (bufferId == null ? 0 : bufferId.GetHashCode()));
			res = unchecked(res * 16777619 ^ bitIndex.GetHashCode());
			res = unchecked(res * 16777619 ^ active.GetHashCode());
			return res;
		}

		public override bool IsLogicalTypeValid()
		{
			// Replaces the time-type list, so only TimeBitDec passes the base IsValid chain.
			return TypeLogical == LogicalType.TimeBitDec;
		}

		public override bool IsValid()
		{
			if (!base.IsValid())
				return false;
			if (string.IsNullOrEmpty(bufferId))
				return false;
			// The bit index must fit the Run width, e.g. RunInt16 allows 0 to 15 and rejects 16;
			// Rle3 types have no bound here.
			if (TypeData.Y == DataTypeY.RunInt16 && bitIndex >= 16)
				return false;
			if (TypeData.Y == DataTypeY.RunInt32 && bitIndex >= 32)
				return false;
			if (TypeData.Y == DataTypeY.RunInt64 && bitIndex >= 64)
				return false;
			return true;
		}
	}

	[DataContract]
	[KnownType(typeof(LengthWriterBitDecoded))]
	public class LengthWriterSignal : BaseWriterSignal
	{
		public static readonly string[] KnownLinkedKeys = new[] { "ML" };

		[DataMember]
		private int lengthbase;

		public LengthWriterSignal(string id, LogicalType logicType, DataType dataType, int lengthbase, HdSegmentText text)
			: base(id, logicType, dataType, text)
		{
			this.lengthbase = lengthbase;
		}

		public bool AllowScaling()
		{
			// Scaling is allowed only for analog length signals with a Run integer Y type.
			return (this.logicType == LogicalType.LengthAnalog &&
				(this.dataType.Y == DataTypeY.RunInt16 || this.dataType.Y == DataTypeY.RunInt32 || this.dataType.Y == DataTypeY.RunInt64));
		}

		public int Lengthbase
		{
			get { return lengthbase; }
		}

		public virtual bool IsLogicalTypeValid()
		{
			return logicType == LogicalType.LengthAnalog ||
				logicType == LogicalType.LengthDigital;
		}

		/// <summary>
		/// Unlike time signals, there is no required-info-field check.
		/// </summary>
		public override bool IsValid()
		{
			return base.IsValid() &&
				IsLogicalTypeValid() &&
				dataType.CanRepresent(logicType);
		}

		public override bool Equals(HdWriterSignal other)
		{
			if (object.ReferenceEquals(this, other))
				return true;

			LengthWriterSignal lws = other as LengthWriterSignal;
			if (lws == null)
				return false;
			if (lws.lengthbase != lengthbase)
				return false;
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			int res = base.GetHashCode();
			res = unchecked(res * 16777619 ^ lengthbase.GetHashCode());
			return res;
		}
	}

	/// <summary>
	/// Accepts only Run types; unlike TimeBitDecoder, Rle3 types throw.
	/// </summary>
	public class LengthBitDecoder
	{
		public string Id;
		public int LengthBase;
		public DataTypeY Type;

		public LengthBitDecoder(string id, int lengthbase, DataTypeY type)
		{
			if (type != DataTypeY.RunInt16 &&
				type != DataTypeY.RunInt32 &&
				type != DataTypeY.RunInt64)
			{
				throw new ArgumentException();
			}
			Id = id;
			Type = type;
			LengthBase = lengthbase;
		}
	}
}
