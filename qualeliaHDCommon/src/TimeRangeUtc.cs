using qualelia.HD.Core;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Generic class that holds a time range between two values. The time range is bound to start and stop.
	/// </summary>
	/// <remarks> Time gets converted to UTC; other DateTimeKind parameters get ignored. </remarks>
	[DataContract]
	public struct TimeRangeUtc : IEquatable<TimeRangeUtc>, IComparable<TimeRangeUtc>, IComparable, IFormattable
	{
		/// <summary>
		/// Invalid TimeRange: start = infinite.stop, stop = infinite.start
		/// </summary>
		public static readonly TimeRangeUtc Invalid = new TimeRangeUtc();

		/// <summary>
		/// Infinite range: start = DateTime.MinValue, stop = DateTime.MaxValue
		/// </summary>
		public static readonly TimeRangeUtc Infinite = new TimeRangeUtc() {start = DateTime.MinValue.ToUniversalTime(), stop = DateTime.MaxValue.ToUniversalTime()};

		/// <summary>
		/// This runs after the static field initializers, so Infinite is already set. Swapping its
		/// bounds gives start &gt; stop, which IsValid reports as false.
		/// </summary>
		static TimeRangeUtc()
		{
			Invalid.start = Infinite.stop;
			Invalid.stop = Infinite.start;
		}

		/// <summary>
		/// Instantiate a <see cref="TimeRangeUtc"/>.
		/// </summary>
		/// <param name="start">starting time</param>
		/// <param name="stop">ending time</param>
		/// <param name="utc">ticks are created with datetimekind utc or local</param>
		public TimeRangeUtc(long start, long stop, bool utc)
		{
			// Ticks outside Infinite are clamped to its bounds before the DateTime values are
			// built.
			start = Math.Max(Infinite.StartTicks, Math.Min(Infinite.StopTicks, start));
			stop = Math.Max(Infinite.StartTicks, Math.Min(Infinite.StopTicks, stop));

			if (utc)
			{
				this.start = new DateTime(start, DateTimeKind.Utc);
				this.stop = new DateTime(stop, DateTimeKind.Utc);
			}
			else
			{
				// Local ticks are converted here, so the stored values are UTC on both paths.
				this.start = new DateTime(start, DateTimeKind.Local).ToUniversalTime();
				this.stop = new DateTime(stop, DateTimeKind.Local).ToUniversalTime();
			}
		}

		[DataMember]
		private DateTime start;
		[DataMember]
		private DateTime stop;

		/// <summary>
		/// Length of the time range.
		/// </summary>
		public TimeSpan Span
		{
			get { return stop - start; }
		}

		/// <summary>
		/// Localized start time of the time range.
		/// </summary>
		public DateTime StartTimeLocal
		{
			get { return start.ToLocalTime(); }
		}

		/// <summary>
		/// Localized stop time of the time range.
		/// </summary>
		public DateTime StopTimeLocal
		{
			get { return stop.ToLocalTime(); }
		}

		public DateTime StartTime
		{
			get { return StartTimeLocal; }
		}

		public DateTime StopTime
		{
			get { return StopTimeLocal; }
		}

		/// <summary>
		/// Start time of the time range, stored as UTC.
		/// </summary>
		public DateTime StartTimeUtc
		{
			get { return start; }
		}
		/// <summary>
		/// Stop time of the time range, stored as UTC.
		/// </summary>
		public DateTime StopTimeUtc
		{
			get { return stop; }
		}

		/// <summary>
		/// Starting time, stored in UTC ticks.
		/// </summary>
		public long StartTicks
		{
			get { return start.Ticks; }
		}

		/// <summary>
		/// Stop time, stored in UTC ticks.
		/// </summary>
		public long StopTicks
		{
			get { return stop.Ticks; }
		}

		/// <summary>
		/// Checks if this time range has at least one valid UTC timestamp.
		/// </summary>
		public bool IsValid()
		{
			return start <= stop;
		}

		/// <summary>
		/// Checks if this time range is timestamp only.
		/// </summary>
		public bool IsStamp()
		{
			return start == stop;
		}

		/// <summary>
		/// Checks if time range contains given time.
		/// </summary>
		public bool Contains(DateTime dt)
		{
			// A DateTime of unspecified kind is treated as local by ToUniversalTime.
			return Contains(dt.ToUniversalTime().Ticks);
		}

		/// <summary>
		/// Checks if time range contains given time.
		/// </summary>
		public bool Contains(DateTime dt, bool includeStart, bool includeStop)
		{
			return Contains(dt.ToUniversalTime().Ticks, includeStart, includeStop);
		}

		/// <summary>
		/// Checks if time is in the interval [start, stop].
		/// </summary>
		/// <param name="utcTicks"></param>
		public bool Contains(long utcTicks)
		{
			return (start.Ticks <= utcTicks && utcTicks <= stop.Ticks);
		}

		/// <summary>
		/// Checks if time is in respective interval. (In)Equality comparison for the respective end is optional.
		/// </summary>
		/// <param name="utcTicks"></param>
		/// <param name="includeStart">true if time==start ==> return true</param>
		/// <param name="includeStop">true if time==stop ==> return true</param>
		public bool Contains(long utcTicks, bool includeStart, bool includeStop)
		{
			bool isInStart = includeStart ? start.Ticks <= utcTicks : start.Ticks < utcTicks;
			if (!isInStart)
				return false;
			bool testStop = includeStop ? utcTicks <= stop.Ticks : utcTicks < stop.Ticks;
			return testStop;
		}

		/// <summary>
		/// Checks if this time range envelopes another (identical) time range.
		/// </summary>
		public bool Contains(TimeRangeUtc other)
		{
			return (start <= other.start && stop >= other.stop);
		}

		/// <summary>
		/// Intersects this time range with another (identical) time range.
		/// </summary>
		public bool Intersects(TimeRangeUtc other)
		{
			// This is a half-open test. [10,20) and [20,30) touch at 20 but do not intersect.
			return start < other.stop && stop > other.start;
		}

		/// <summary>
		/// Intersects this time range with another (identical) time range.
		/// </summary>
		/// <param name="other"></param>
		/// <param name="includeStartStop">Assume [start, stop] interval instead of [start, stop)</param>
		public bool Intersects(TimeRangeUtc other, bool includeStartStop)
		{
			if (!includeStartStop) return Intersects(other);

			// This is a closed test, so the same touching ranges intersect here.
			return start <= other.stop && stop >= other.start;
		}

		/// <summary>
		/// Returns the time range intersection between two instances.
		/// </summary>
		public static TimeRangeUtc Intersect(TimeRangeUtc a, TimeRangeUtc b)
		{
			// Disjoint inputs yield a start after the stop. [10,20] and [30,40] give [30,20],
			// which IsValid rejects.
			return new TimeRangeUtc(Math.Max(a.StartTicks, b.StartTicks), Math.Min(a.StopTicks, b.StopTicks), true);
		}

		/// <summary>
		/// Checks whether a time range intersects with a static set of ranges. Intersection happens if an overlap exists.
		/// </summary>
		public static bool IntersectOrAdd(List<TimeRangeUtc> ranges, TimeRangeUtc range)
		{
			// Every overlapping entry is narrowed to its overlap with range. range is appended
			// only when nothing overlapped, and a true result means it was appended. Touching
			// ranges do not overlap.
			bool result = true;
			for (int i = 0; i < ranges.Count; i++)
			{
				if (ranges[i].Intersects(range))
				{
					ranges[i] = Intersect(ranges[i], range);
					result = false;
				}
			}
			if (result)
				ranges.Add(range);
			return result;
		}

		/// <summary>
		/// Returns the time range merge between two instances.
		/// </summary>
		public static TimeRangeUtc Merge(TimeRangeUtc a, TimeRangeUtc b)
		{
			return new TimeRangeUtc(Math.Min(a.StartTicks, b.StartTicks), Math.Max(a.StopTicks, b.StopTicks), true);
		}

		/// <summary>
		/// Returns an instance that calculates the merge of an enumerable set of time ranges.
		/// </summary>
		public static TimeRangeUtc MergeAll(IEnumerable<TimeRangeUtc> ranges)
		{
			// Invalid holds the largest start and the smallest stop, so the first Merge returns
			// that range unchanged. An empty sequence returns Invalid.
			TimeRangeUtc result = Invalid;
			foreach (TimeRangeUtc a in ranges)
			{
				result = Merge(result, a);
			}
			return result;
		}

		/// <summary>
		/// Adds a time range if it does not overlap with existing ones. Otherwise merge both time ranges.
		/// </summary>
		/// <returns>True if added.</returns>
		public static bool MergeOrAdd(List<TimeRangeUtc> ranges, TimeRangeUtc range)
		{
			// Each overlapping entry is widened on its own and entries are never combined with
			// each other. Two widened entries can therefore overlap afterwards. Touching ranges
			// are appended.
			bool result = true;
			for (int i = 0; i < ranges.Count; i++)
			{
				if (ranges[i].Intersects(range))
				{
					ranges[i] = Merge(ranges[i], range);
					result = false;
				}
			}
			if (result)
				ranges.Add(range);
			return result;
		}

		/// <summary>
		/// Creates a time range by padding a existing one with some specified duration
		/// </summary>
		/// <param name="range">Range to pad</param>
		/// <param name="span">Padding length</param>
		/// <returns></returns>
		public static TimeRangeUtc Inflate(TimeRangeUtc range, TimeSpan span)
		{
			// The bounds are compared before subtracting or adding, so they saturate at
			// DateTime.MinValue and MaxValue instead of leaving the valid range. A start of 5
			// ticks padded by 10 ticks gives MinValue.
			long start = (range.StartTicks < DateTime.MinValue.Ticks + span.Ticks)
				? DateTime.MinValue.Ticks
				: range.StartTicks - span.Ticks;
			long stop = (range.StopTicks > DateTime.MaxValue.Ticks - span.Ticks)
				? DateTime.MaxValue.Ticks
				: (range.StopTicks + span.Ticks);
			return new TimeRangeUtc(start, stop, true);
		}

		/// <summary>Cut the other time range from this range and returns the incomplete causal timestamp as this range. </summary>
		public TimeRangeUtc Cut(TimeRangeUtc other)
		{
			// A cut strictly inside would leave two pieces, which one range cannot hold. With this
			// = [10,50]: other [30,70] leaves [10,30], other [0,20] leaves [20,50], other [0,60]
			// gives Invalid, and a disjoint other leaves this unchanged.
			if (this.StartTicks < other.StartTicks && other.StopTicks < this.StopTicks)
				throw new NotSupportedException("Cannot cut time range in two");
			if (other.StartTicks <= this.StartTicks && this.StopTicks <= other.StopTicks)
				return Invalid;
			if (this.StartTicks < other.StartTicks && other.StartTicks < this.StopTicks)
				return new TimeRangeUtc(this.StartTicks, other.StartTicks, true);
			if (this.StartTicks < other.StopTicks && other.StopTicks < this.StopTicks)
				return new TimeRangeUtc(other.StopTicks, this.StopTicks, true);
			return this;
		}

		/// <summary>
		/// Returns a hashcode as the combined hashcode of time range start plus time range span.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash is start minus span, truncated to 32 bits. Equal ranges give equal hashes.
			return (int)(start.Ticks - (stop.Ticks - start.Ticks));
		}

		/// <summary>
		/// Returns true if this instance is equal to the given object.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is TimeRangeUtc && Equals((TimeRangeUtc)obj);
		}

		/// <summary>
		/// Returns true if this instance is equal to the given time range.
		/// </summary>
		public bool Equals(TimeRangeUtc other)
		{
			// DateTime equality compares ticks only, so Kind does not matter.
			return start == other.start && stop == other.stop;
		}

		/// <summary>
		/// Return if two instances are Equals.
		/// </summary>
		public static bool operator ==(TimeRangeUtc a, TimeRangeUtc b)
		{
			return a.Equals(b);
		}

		/// <summary>
		/// Return if two instances are not Equals.
		/// </summary>
		public static bool operator !=(TimeRangeUtc a, TimeRangeUtc b)
		{
			return !(a.Equals(b));
		}

		/// <summary>
		/// Compares two instances using their start time first, if equal their stop time.
		/// </summary>
		public static int CompareStartStop(TimeRangeUtc a, TimeRangeUtc b)
		{
			int cmp = a.start.CompareTo(b.start);
			if (cmp == 0)
				return a.stop.CompareTo(b.stop);
			return cmp;
		}

		/// <summary>
		/// Compares two instances using their start time.
		/// </summary>
		public static int CompareStart(TimeRangeUtc a, TimeRangeUtc b)
		{
			return a.start.CompareTo(b.start);
		}

		/// <summary>
		/// Compares two instances using their stop time.
		/// </summary>
		public static int CompareStop(TimeRangeUtc a, TimeRangeUtc b)
		{
			return a.stop.CompareTo(b.stop);
		}

		/// <summary>
		/// Compares two instances using their time range span.
		/// </summary>
		public static int CompareSpan(TimeRangeUtc a, TimeRangeUtc b)
		{
			return a.Span.CompareTo(b.Span);
		}

		/// <summary>
		/// Returns if instance is greater, less, or equal to a given instance.
		/// </summary>
		public int CompareTo(TimeRangeUtc other)
		{
			return TimeRangeUtc.CompareStartStop(this, other);
		}

		/// <summary>
		/// Returns if instance is greater, less, or equal to a given instance.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Throws for null or for any object that is not a TimeRangeUtc.
			return CompareTo((TimeRangeUtc)obj);
		}

		/// <summary>
		/// Returns this instance as a string.
		/// </summary>
		public override string ToString()
		{
			return ToString(DebugFormat, CultureInfo.CurrentCulture.DateTimeFormat);
		}

		public static string DebugFormat = "dd/MM/yy HH:mm:ss.fffffff";
		private static readonly string debugFormatToday = "HH:mm:ss.fffffff";

		/// <summary>
		/// Returns this instance as a string.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			// With a debugger attached, the passed format is replaced. If both ends fall on
			// today's local date, only the time of day is printed. Output is always local time.
			if (Debugger.IsAttached)
			{
				format = DebugFormat;
				if (this.StartTimeLocal.Date == DateTime.Now.Date && this.StopTimeLocal.Date == DateTime.Now.Date)
					format = debugFormatToday;
			}
			return this.StartTimeLocal.ToString(format, formatProvider) + " > " + StopTimeLocal.ToString(format, formatProvider);
		}
	}
}
