/*
 * Models time periods with a start, an optional end, triggers, comment, flags and named info
 * fields. TimePeriodWriterData carries the same content without Id or MetaDataId.
 * TimePeriodResponse wraps one period, a list or none with status and error text. EntryComparator
 * sorts periods or events by start or stop ticks, placing open-ended entries after closed ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using System.Diagnostics.CodeAnalysis;

namespace qualelia.HD.Common
{
	[Serializable]
	[DataContract]
	public class TimePeriod : ITimePeriodOrEvent
	{
		[DataMember] public long Id;
		[DataMember] public string Name;
		[DataMember] public DateTime StartTime;
		[DataMember] public DateTime? EndTime;
		[DataMember] public double StartTrigger;
		[DataMember] public double StopTrigger;
		[DataMember] public string Comment;
		[DataMember] public int MetaDataId;

		[DataMember] public bool AutoClosed;
		[DataMember] public bool DataMissing;

		[DataMember] public List<TimePeriodInfoField> InfoFields;

		/// <summary>
		/// The int id is widened into the long Id field.
		/// </summary>
		internal TimePeriod(int id, string name, DateTime startTime, DateTime? endTime, double startTrigger, double stopTrigger,
			string comment, int metaDataId, bool autoClosed, bool dataMissing, List<TimePeriodInfoField> infoFields)
		{
			Id = id;
			Name = name;
			StartTime = startTime;
			EndTime = endTime;
			StartTrigger = startTrigger;
			StopTrigger = stopTrigger;
			Comment = comment;
			MetaDataId = metaDataId;
			AutoClosed = autoClosed;
			DataMissing = dataMissing;
			InfoFields = infoFields;
		}

		/// <summary>
		/// Public constructors leave Id at -1.
		/// </summary>
		public TimePeriod(string name, DateTime startTime, DateTime? endTime, double startTrigger, double stopTrigger,
			string comment, bool autoClosed, bool dataMissing, int metaDataId, List<TimePeriodInfoField> infoFields) :
			this(-1, name, startTime, endTime, startTrigger, stopTrigger, comment, metaDataId, autoClosed, dataMissing, infoFields)
		{
		}

		/// <summary>
		/// MetaDataId is set to -1, and the writer's InfoFields list is shared rather than copied.
		/// </summary>
		public TimePeriod(TimePeriodWriterData writeData) :
			this(-1, writeData.Name, 
				writeData.StartTime, writeData.EndTime, 
				writeData.StartTrigger, writeData.StopTrigger, 
				writeData.Comment, -1, 
				writeData.AutoClosed, writeData.DataMissing, writeData.InfoFields)
		{
		}

		public TimePeriod()
		{
			Id = -1;
			MetaDataId = -1;
			// Starts with an empty list so GetFieldValue can search it.
			InfoFields = new List<TimePeriodInfoField>();
		}

		/// <summary>
		/// Copies into this instance; InfoFields ends up as the same list object as other's.
		/// </summary>
		public void Clone(TimePeriod other)
		{
			Id = other.Id;
			Name = other.Name;
			StartTime = other.StartTime;
			EndTime = other.EndTime;
			StartTrigger = other.StartTrigger;
			StopTrigger = other.StopTrigger;
			Comment = other.Comment;
			MetaDataId = other.MetaDataId;
			AutoClosed = other.AutoClosed;
			DataMissing = other.DataMissing;
			InfoFields = other.InfoFields;
		}

		public override string ToString()
		{
			// A null name or an open end prints as "NULL".
			return String.Format("{0} ({1:yyyy-MM-dd HH:mm:ss.fff} -> {2})", Name ?? "NULL", StartTime, EndTime?.ToString("yyyy-MM-dd HH:mm:ss.fff") ?? "NULL");
		}

		/// <summary>
		/// For Stop, two ends compare directly and a closed end sorts before an open one; two open
		/// ends, or any other type, fall back to StartTime.
		/// </summary>
		public int CompareTo(TimePeriod other, TimestampType t)
		{
			if (t == TimestampType.Stop && 
				EndTime.HasValue && other.EndTime.HasValue)
			{
				return EndTime.Value.CompareTo(other.EndTime.Value);
			} else if (t == TimestampType.Stop &&
				EndTime.HasValue && !other.EndTime.HasValue)
			{
				return -1;
			} else if (t == TimestampType.Stop &&
				!EndTime.HasValue && other.EndTime.HasValue)
			{
				return 1;
			}

			return StartTime.CompareTo(other.StartTime);
		}

		public long GetUTCTicks(TimestampType type)
		{
			// Any type other than Start gives the end ticks.
			if (type == TimestampType.Start)
			{
				return StartUtcTicks;
			}
			else
			{
				return EndUtcTicks;
			}
		}

		public long StartUtcTicks
		{
			get
			{
				// Raw ticks of StartTime, with no time-zone conversion.
				return StartTime.Ticks;
			}
		}

		public long EndUtcTicks
		{
			get
			{
				var endTime = EndTime;
				if (!endTime.HasValue)
				{
					// -1 marks an open end; EntryComparator turns it into long.MaxValue.
					return -1;
				}
				return endTime.Value.Ticks;
			}
		}

		string ITimePeriodOrEvent.Id { get { return Id.ToString(); } }

		public void GetFieldValue(int fieldIndex, string fieldName, out string textValue, out double doubleValue)
		{
			object value = null;
			// fieldIndex is only a hint: it is used when it names the right field, otherwise the
			// first field with a matching name is found.
			if (fieldIndex >= 0 && fieldIndex < InfoFields.Count && InfoFields[fieldIndex].Name == fieldName)
			{
				value = InfoFields[fieldIndex].Value;
			}
			else
			{
				int index = InfoFields.FindIndex(x => x.Name == fieldName);
				if (index >= 0)
				{
					value = InfoFields[index].Value;
				}
			}

			textValue = null;
			doubleValue = double.NaN;

			string str = value as string;
			if (str != null)
			{
				textValue = str;
			}
			else if (value != null)
			{
				doubleValue = Convert.ToDouble(value);
			}
		}
	}

	public class EntryComparator : IComparer<ITimePeriodOrEvent>
	{
		TimestampType type;
		public EntryComparator(TimestampType t)
		{
			type = t;
		}

		public int Compare(ITimePeriodOrEvent x, ITimePeriodOrEvent y)
		{
			// Nulls sort before any entry, and two nulls are equal.
			if (x == null && y == null)
				return 0;
			if (x == null && y != null)
				return -1;
			if (y == null && x != null)
				return 1;

			long xticks = x.GetUTCTicks(type);
			long yticks = y.GetUTCTicks(type);

			if (type == TimestampType.Stop)
			{
				// Open ends become the largest value, so an end of -1 sorts after an end of 500.
				if (xticks < 0)
					xticks = long.MaxValue;
				if (yticks < 0)
					yticks = long.MaxValue;
			}

			int res = xticks.CompareTo(yticks);
			// Equal stop times are ordered by start time.
			if (res == 0 && type == TimestampType.Stop)
			{
				//compare on Start
				long startX = x.GetUTCTicks(TimestampType.Start);
				long startY = y.GetUTCTicks(TimestampType.Start);
				res = startX.CompareTo(startY);
			}

			return res;
		}
	}

	[DataContract]
	public class TimePeriodWriterData
	{
		[DataMember] public string Name;
		[DataMember] public DateTime StartTime;
		[DataMember] public DateTime? EndTime;
		[DataMember] public double StartTrigger;
		[DataMember] public double StopTrigger;
		[DataMember] public string Comment;
		
		[DataMember] public bool AutoClosed;
		[DataMember] public bool DataMissing;

		[DataMember] public List<TimePeriodInfoField> InfoFields;

		/// <summary>
		/// Shares tp's InfoFields list rather than copying it.
		/// </summary>
		public TimePeriodWriterData(TimePeriod tp)
			: this(tp.Name, tp.StartTime, tp.EndTime, tp.StartTrigger, tp.StopTrigger, tp.Comment, tp.AutoClosed, tp.DataMissing, tp.InfoFields)
		{
		}

		public TimePeriodWriterData(string name, DateTime startTime, DateTime? endTime, double startTrigger, double stopTrigger,
			string comment, bool autoClosed, bool dataMissing, List<TimePeriodInfoField> infoFields)
		{
			Name = name;
			StartTime = startTime;
			EndTime = endTime;
			StartTrigger = startTrigger;
			StopTrigger = stopTrigger;
			Comment = comment;
			InfoFields = infoFields;
			AutoClosed = autoClosed;
			DataMissing = dataMissing;
		}

		public TimePeriodWriterData()
		{
			InfoFields = new List<TimePeriodInfoField>();
		}
	}

	[DataContract]
	public class TimePeriodResponse
	{
		[DataMember] public bool Success;
		[DataMember] public bool IsRecoverable;
		[DataMember] public TimePeriod TimePeriod;
		[DataMember] public List<TimePeriod> TimePeriods;
		[DataMember] public string Error;

		/// <summary>
		/// Error defaults to an empty string; only the argument given as result is filled.
		/// </summary>
		public TimePeriodResponse(TimePeriod result, bool success, bool isRecoverable = true, string error = "")
		{
			TimePeriod = result;
			Success = success;
			IsRecoverable = isRecoverable;
			Error = error;
		}

		public TimePeriodResponse(List<TimePeriod> results, bool success, bool isRecoverable = true, string error = "")
		{
			TimePeriods = results;
			Success = success;
			IsRecoverable = isRecoverable;
			Error = error;
		}

		public TimePeriodResponse(bool success, bool isRecoverable = true, string error = "")
		{
			Success = success;
			IsRecoverable = isRecoverable;
			Error = error;
		}
	}


}
