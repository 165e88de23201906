using System;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Kind of data a store holds. Saved as its int value, 0 (Time) being the default.
	/// </summary>
	public enum HdStoreType
	{
		Time = 0,
		Event = 1,
		Length = 2,
		DynEvent = 3,
	}

	/// <summary>
	/// Whether a store or time period store records, and why not.
	/// </summary>
	public enum StoreEnabledState
	{
		Enabled = 0,
		TemporarilyDisabled = 1,
		Disabled_License = 2,
		Disabled_GuidLicense = 3,
	}

	/// <summary>
	/// Kind of sub store beneath a store.
	/// </summary>
	public enum HdSubStoreType
	{
		TimePeriod = 0,
	}

	/// <summary>
	/// Severity of a validation message; saved as its int value.
	/// </summary>
	public enum HdValidationType
	{
		Debug = 0,
		Info = 1,
		Warning = 2,
		Error = 3,
		// the names the status program's newer files use for the same values
		UNKNOWN = Debug,
		Success = Debug,
		INFO = Info,
		Information = Info,
		OK = Info,
		WARNING = Warning,
		ERROR = Error,
	}

	/// <summary>
	/// Unit of a retention time.
	/// </summary>
	public enum TimeSpanUnit
	{
		Days = 0,
		Weeks = 1,
		Months = 2,
		Years = 3,
	}

	/// <summary>
	/// Which end of a period or event a time stamp is taken from.
	/// </summary>
	public enum TimestampType
	{
		Start = 0,
		Stop = 1,
	}

	/// <summary>
	/// Order in which found time periods come back.
	/// </summary>
	public enum HdSortOrder
	{
		NewestFirst = 0,
	}

	/// <summary>
	/// How a time period request is answered.
	/// </summary>
	public enum RequestMode
	{
		Continuous = 0,
	}

	/// <summary>
	/// Aggregate of a time signal named in a hd id; the value indexes the id characters ~ - + % |.
	/// </summary>
	public enum HdSignalAggregate
	{
		Average = 0,
		Minimum = 1,
		Maximum = 2,
		Compound = 3,
		EdgeCount = 4,
	}

	/// <summary>
	/// Whether a writer profile uses the automatic level table or its own aggregation layers.
	/// </summary>
	public enum HdAggregationMode
	{
		Automatic = 0,
		Custom = 1,
	}

	/// <summary>
	/// Layout of the bytes of a writer blob: Standard data starts with a 4 byte header, ProtoBuf
	/// data with 8 bytes.
	/// </summary>
	public enum HdWriterFormat
	{
		Standard = 0,
		ProtoBuf = 1,
	}

	/// <summary>
	/// Kind of a dynamic event signal.
	/// </summary>
	public enum DynEventType
	{
		Event = 0,
	}

	/// <summary>
	/// How an event stream delivers events.
	/// </summary>
	public enum EventStreamingMode
	{
		Live = 0,
	}

	/// <summary>
	/// How a time stream aggregates values; the level and preferred timebase go with it.
	/// </summary>
	public enum StreamingAggMode
	{
		Level = 0,
	}

	/// <summary>
	/// How a time request reads the data of its level.
	/// </summary>
	public enum TimeRequestMode
	{
		Level = 0,
	}

	/// <summary>
	/// What a time period writer does with one column of the schema.
	/// </summary>
	public enum HdWriterSchemaAction
	{
		Add = 0,
	}

	/// <summary>
	/// Result of a write: zero and positive values mean success, negative values above -10000 a
	/// recoverable fault (see HdWriteFaultsExtensions).
	/// </summary>
	public enum HdWriteFault
	{
		Ok = 0,
	}

	/// <summary>
	/// Result of setting a writer configuration; values above 10000 are recoverable (see
	/// HdWriterConfigErrorExtensions).
	/// </summary>
	public enum WriterConfigError
	{
		Ok = 0,
	}

	/// <summary>
	/// How signals of a time period store are chosen.
	/// </summary>
	public enum HdTreeMode
	{
		SignalIDs = 0,
		DataAccess = 1,
	}

	/// <summary>
	/// Type of a channel named by a hd id.
	/// </summary>
	[Flags]
	public enum HdChannelType
	{
		Unknown = 0,
		TimeAnalog = 1 << 0,
		TimeDigital = 1 << 1,
		TimeText = 1 << 2,
		Event = 1 << 3,
		LengthAnalog = 1 << 4,
		LengthDigital = 1 << 5,
		TimeVector = 1 << 6,
		LengthVector = 1 << 7,
		TimeCamera = 1 << 8,
		LengthCamera = 1 << 9,
		EventNumericField = 1 << 10,
		EventTextField = 1 << 11,
		EventField = EventNumericField | EventTextField,
		TimePeriod = 1 << 12,
		TimePeriodNumericField = 1 << 13,
		TimePeriodDigitalField = 1 << 14,
		TimePeriodTextField = 1 << 15,
	}
}
