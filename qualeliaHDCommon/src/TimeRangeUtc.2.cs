using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	#region TimeRangeUtc

	/// <summary>
	/// This class represents a time range in utc.  This class is immutable.
	/// The ToString method returns absolute time in local time; when running
	/// in the debugger a fixed debug format is used.
	/// </summary>
	[DataContract]
	public struct TimeRangeUtc : IEquatable<TimeRangeUtc>, IComparable<TimeRangeUtc>, IComparable, IFormattable
	{
        /// <summary>
        /// Both ends are stored as UTC, so equality, ordering and containment work in UTC ticks.
        /// </summary>
        [DataMember]
        private DateTime start;
        [DataMember]
        private DateTime stop;

		#region Static

        public static string DebugFormat = "dd/MM/yy HH:mm:ss.fffffff";

        private static string debugFormatToday = "HH:mm:ss.fffffff";

        public static readonly TimeRangeUtc Invalid;

        public static readonly TimeRangeUtc Infinite;

        /// <summary>
        /// Readonly static fields can be assigned field by field only here, in the static
        /// constructor.
        /// </summary>
        static TimeRangeUtc()
		{
            // ToUniversalTime treats MinValue/MaxValue as local and clamps at the DateTime range.
            // The exact bounds of Infinite therefore depend on the local offset.
            Infinite.start = DateTime.MinValue.ToUniversalTime();
            Infinite.stop = DateTime.MaxValue.ToUniversalTime();
			// Invalid is Infinite reversed, so start > stop. Merging it with any range inside
			// Infinite yields that range, which makes it the starting value of MergeAll.
			Invalid.start = Infinite.stop;
			Invalid.stop = Infinite.start;
		}

		#endregion

		#region C'tors

		public TimeRangeUtc(long start, long stop, bool utc)
		{
			// Clamping into Infinite keeps the DateTime constructors below from throwing on
			// out-of-range ticks. Start and stop are not swapped, so a reversed input stays
			// invalid.
			start = Math.Max(TimeRangeUtc.Infinite.StartTicks, Math.Min(TimeRangeUtc.Infinite.StopTicks, start));
			stop = Math.Max(TimeRangeUtc.Infinite.StartTicks, Math.Min(TimeRangeUtc.Infinite.StopTicks, stop));

			if (utc)
			{
				this.start = new DateTime(start, DateTimeKind.Utc);
				this.stop = new DateTime(stop, DateTimeKind.Utc);
			}
			else
			{
				this.start = new DateTime(start, DateTimeKind.Local).ToUniversalTime();
				this.stop = new DateTime(stop, DateTimeKind.Local).ToUniversalTime();
			}
		}

		#endregion

        #region Properties
        /// <summary>
        /// Returns the time span.
        /// </summary>
        public TimeSpan Span
        {
            // Negative for invalid ranges.
            get { return stop - start; }
        }

		/// <summary>
		/// Returns the start date/time in local time.
		/// </summary>
		public DateTime StartTime
		{
			get { return start.ToLocalTime(); }
		}

		/// <summary>
		/// Returns the stop date/time in local time.
		/// </summary>
		public DateTime StopTime
		{
			get { return stop.ToLocalTime(); }
		}
        /// <summary>
        /// Returns the start date/time in utc ticks.
        /// </summary>
        public long StartTicks
        {
            get { return start.Ticks; }
        }

        /// <summary>
        /// Returns the stop date/time in utc ticks.
        /// </summary>
        public long StopTicks
        {
            get { return stop.Ticks; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true if start is less or equal stop.
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
		{
			return start <= stop;
		}

		/// <summary>
		/// Returns true if this time range represents a time stamp,
		/// that is if the start and stop values are the same.
		/// </summary>
		/// <returns></returns>
		public bool IsStamp()
		{
			return start == stop;
		}

		/// <summary>
		/// Returns true if dt is located between start and stop.
		/// </summary>
		/// <returns></returns>
		public bool Contains(DateTime dt)
		{
			// A DateTime of unspecified kind is treated as local here.
			return this.Contains(dt.ToUniversalTime().Ticks);
		}

		/// <summary>
		/// Returns true if dt is located between start and stop.
		/// </summary>
		/// <returns></returns>
		public bool Contains(DateTime dt, bool includeStart, bool includeStop)
		{
			return this.Contains(dt.ToUniversalTime().Ticks, includeStart, includeStop);
		}

		/// <summary>
		/// Returns true if the time is located between start and stop.
		/// </summary>
		/// <returns></returns>
		public bool Contains(long utcTicks)
		{
			// Both ends are inclusive. An invalid range contains no time.
			return start.Ticks <= utcTicks && utcTicks <= stop.Ticks;
		}

		/// <summary>
		/// Returns true if the time is located between start and stop.
		/// </summary>
		/// <returns></returns>
		public bool Contains(long utcTicks, bool includeStart, bool includeStop)
		{
			return (includeStart ? start.Ticks <= utcTicks : start.Ticks < utcTicks) &&
				(includeStop ? utcTicks <= stop.Ticks : utcTicks < stop.Ticks);
		}

		/// <summary>
		/// Returns true if other is within this time range.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Contains(TimeRangeUtc other)
		{
			return start <= other.start && stop >= other.stop;
		}

		/// <summary>
		/// Returns true if other intersects this time range.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Intersects(TimeRangeUtc other)
		{
			// Strict comparison: ranges that only touch do not intersect, and a stamp on a
			// boundary or two equal stamps never intersect.
			return start < other.stop && stop > other.start;
		}

		/// <summary>
		/// Returns true if other intersects this time range.
		/// </summary>
		/// <param name="other"></param>
		/// <param name="includeStartStop">if false, behaves like intersects</param>
		/// <returns></returns>
		public bool Intersects(TimeRangeUtc other, bool includeStartStop)
		{
			return includeStartStop ? start <= other.stop && stop >= other.start : Intersects(other);
		}

		/// <summary>
		/// Intersects the two time ranges.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static TimeRangeUtc Intersect(TimeRangeUtc a, TimeRangeUtc b)
		{
			// Disjoint inputs give a reversed, invalid range rather than Invalid. [10,20] and
			// [30,40] give [30,20].
			return new TimeRangeUtc(
				Math.Max(a.StartTicks, b.StartTicks),
				Math.Min(a.StopTicks, b.StopTicks),
				utc: true);
		}

        /// <summary>
        /// Intersects the range with every intersecting range of the list; if none intersects, it is added to the list
        /// </summary>
        /// <param name="ranges"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool IntersectOrAdd(List<TimeRangeUtc> ranges, TimeRangeUtc range)
        {
            // Each intersecting entry is narrowed separately, in place. The range is appended only
            // when no entry intersected, and the return value tells whether it was.
            bool added = true;
            for (int i = 0; i < ranges.Count; ++i)
            {
                if (ranges[i].Intersects(range))
                {
                    ranges[i] = Intersect(ranges[i], range);
                    added = false;
                }
            }
            if (added)
            {
                ranges.Add(range);
            }
            return added;
        }

		/// <summary>
		/// Merges the two time ranges. The resulting range
		/// contains a time span from the start of the first to
		/// the stop of the second range, i.e. the two input 
		/// ranges do not need to intersect.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static TimeRangeUtc Merge(TimeRangeUtc a, TimeRangeUtc b)
		{
			return new TimeRangeUtc(
				Math.Min(a.StartTicks, b.StartTicks),
				Math.Max(a.StopTicks, b.StopTicks),
				utc: true);
		}

		/// <summary>
		/// Merges all ranges. The resulting range
		/// contains a time span from the start of the first to
		/// the stop of the last range. If none are specified,
		/// <see cref="Invalid"/> is returned.
		/// </summary>
		public static TimeRangeUtc MergeAll(IEnumerable<TimeRangeUtc> ranges)
		{
			// An empty sequence returns Invalid. Gaps between the ranges are included in the
			// result.
			var result = Invalid;
			foreach (var range in ranges)
			{
				result = Merge(result, range);
			}
			return result;
		}

        /// <summary>
        /// Merges the range with an overall range if intersecting, if not it is added to the overall range
        /// </summary>
        /// <param name="ranges"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool MergeOrAdd(List<TimeRangeUtc> ranges, TimeRangeUtc range)
        {
            // Each intersecting entry is widened separately. Two entries bridged by the range end
            // up overlapping but stay separate entries.
            bool added = true;
            for (int i = 0; i < ranges.Count; ++i)
            {
                if (ranges[i].Intersects(range))
                {
                    ranges[i] = Merge(ranges[i], range);
                    added = false;
                }
            }
            if (added)
            {
                ranges.Add(range);
            }
            return added;
        }

        /// <summary>
        /// Inflates range, but not over start and stop of "Infinity". If start is smaller than start of "Infinity" this gets set to start of "Infinity".
        /// </summary>
        /// <param name="range"></param>
        /// <param name="span"></param>
        /// <returns></returns>
        public static TimeRangeUtc Inflate(TimeRangeUtc range, TimeSpan span)
        {
            // Bounds are compared before subtracting or adding, so tick arithmetic cannot leave
            // the DateTime range. With start at 100 ticks and a span of 200, start becomes 0; the
            // constructor then clamps into Infinite.
            return new TimeRangeUtc(range.StartTicks < DateTime.MinValue.Ticks + span.Ticks ? DateTime.MinValue.Ticks : range.StartTicks - span.Ticks,
                range.StopTicks > (DateTime.MaxValue.Ticks - span.Ticks) ? DateTime.MaxValue.Ticks : range.StopTicks + span.Ticks,
                utc: true);
        }

		/// <summary>
		/// Cuts the given time range from this time range, 
		/// resulting in the remaining time range.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public TimeRangeUtc Cut(TimeRangeUtc other)
		{
			// Removing a strictly inner part would leave two pieces, which one range cannot hold.
			if (this.StartTicks < other.StartTicks && other.StopTicks < this.StopTicks)
			{
				throw new NotSupportedException("Cannot cut time range in two");
			}
			// Fully covered: nothing remains.
			if (other.StartTicks <= this.StartTicks && this.StopTicks <= other.StopTicks)
			{
				return Invalid;
			}
			// Other overlaps the end of this range. With this [10,50] and other [30,60], the
			// result is [10,30].
			if (this.StartTicks < other.StartTicks && other.StartTicks < this.StopTicks)
			{
				return new TimeRangeUtc(this.StartTicks, other.StartTicks, utc: true);
			}
			if (this.StartTicks < other.StopTicks && other.StopTicks < this.StopTicks)
			{
				return new TimeRangeUtc(other.StopTicks, this.StopTicks, utc: true);
			}
			// Disjoint or only touching ranges are returned unchanged.
			return this;
		}

		#endregion

		#region IEquatable

		public override int GetHashCode()
		{
			// Start minus span, truncated to int. Equal ranges always hash equally.
			return (int)(start.Ticks - (stop.Ticks - start.Ticks));
		}

		public override bool Equals(object obj)
		{
			return obj is TimeRangeUtc && Equals((TimeRangeUtc) obj);
		}

		public bool Equals(TimeRangeUtc other)
		{
			// DateTime equality compares ticks only, not Kind.
			return this.start == other.start && this.stop == other.stop;
		}

		public static bool operator ==(TimeRangeUtc a, TimeRangeUtc b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(TimeRangeUtc a, TimeRangeUtc b)
		{
			return !a.Equals(b);
		}

		#endregion

		#region IComparable

        /// <summary>
        /// Compares start first and stop second.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int CompareStartStop(TimeRangeUtc a, TimeRangeUtc b)
        {
            int result = a.start.CompareTo(b.start);
            return result == 0 ? a.stop.CompareTo(b.stop) : result;
        }

        /// <summary>
        /// Compares start values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int CompareStart(TimeRangeUtc a, TimeRangeUtc b)
        {
            return a.start.CompareTo(b.start);
        }

        /// <summary>
        /// Compares stop values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int CompareStop(TimeRangeUtc a, TimeRangeUtc b)
        {
            return a.stop.CompareTo(b.stop);
        }

        /// <summary>
        /// Compares span values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int CompareSpan(TimeRangeUtc a, TimeRangeUtc b)
        {
            return a.Span.CompareTo(b.Span);
        }

        public int CompareTo(TimeRangeUtc other)
        {
            return CompareStartStop(this, other);
        }

        public int CompareTo(object obj)
        {
            // The unboxing cast throws when obj is null or not a TimeRangeUtc.
            return CompareTo((TimeRangeUtc)obj);
        }

		#endregion

		#region ToString

		public override string ToString()
		{
			// The debug format is used even without a debugger, with the current culture.
			return ToString(DebugFormat, CultureInfo.CurrentCulture.DateTimeFormat);
		}

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // With a debugger attached, the caller's format is replaced. When both ends fall on
            // today's local date, only the time of day is shown.
            if (Debugger.IsAttached)
            {
                format = DebugFormat;

                if (StartTime.Date == DateTime.Now.Date)
                {
                    if (StopTime.Date == DateTime.Now.Date)
                    {
                        format = debugFormatToday;
                    }
                }
            }
			// Shows local times, though the range is stored in UTC.
			return StartTime.ToString(format, formatProvider) + " > " + StopTime.ToString(format, formatProvider);
		}

		#endregion
    }

	#endregion
}
