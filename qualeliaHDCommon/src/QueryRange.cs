/*
 * Describes a query time window that is an infinite range, an explicit from-to range, or a span
 * ending at the current time, and turns it into a concrete TimeRangeUtc on demand. The implicit
 * conversion checks these cases in that order and reads the clock only for the relative case, so
 * the same value yields a different range each time it is converted. SaveToXml and LoadFromXml
 * write and read the fields as child elements, with the range stored as start and stop ticks and
 * the span as ticks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using qualelia.HD.Core;
using System.Xml;

namespace qualelia.HD.Common
{
	// query range is tricky because the range is relative to the current time.
	//  or it's relative to the current range

	[DataContract]
	public struct QueryRange : IEquatable < QueryRange >
	{
		[DataMember]
		public bool FromTo; // or Since / more common
		[DataMember]
		public bool Infinite;  // show all, with the range in most of the cases

		[DataMember]
		public RangeUnit Unit;
		[DataMember]
		public TimeSpan Span; // > 0 and a whole number

		[DataMember]
		public TimeRangeUtc Range;

		public QueryRange (bool fromTo, bool infinite, TimeRangeUtc range, RangeUnit unit, TimeSpan span)
		{
			Unit = unit;
			Range = range;
			FromTo = fromTo;
			Span = span;
			Infinite = infinite;
		}

		/// <summary>
		/// A range whose span is that of the time range.
		/// </summary>
		public QueryRange (bool fromTo, bool infinite, TimeRangeUtc range, RangeUnit unit)
			: this (fromTo, infinite, range, unit, range.Span)
		{
		}

		public bool Equals (QueryRange other)
		{
			return Unit == other.Unit && FromTo == other.FromTo && Infinite == other.Infinite && Span == other.Span && Range == other
					       .Range;
		}

		public bool IsVariable ()
		{
			// Variable means relative to now with no valid stored range; validity is decided by
			// TimeRangeUtc.IsValid.
			return !FromTo && !Infinite && !Range.IsValid ();
		}

		public static implicit operator TimeRangeUtc (QueryRange qRange)
		{
			if (qRange.Infinite)
			{
				return TimeRangeUtc.Infinite;
			}
			if (qRange.FromTo)
			{
				return qRange.Range;
			}

			long nowTicks = DateTime.UtcNow.Ticks;
			// A zero Span falls back to the stored range's span, so a value built without a span
			// still uses the width of its range.
			var span = qRange.Span == TimeSpan.Zero ? qRange.Range.Span : qRange.Span;
			// Start is clamped at zero ticks; for example, a one-hour span gives now minus
			// 36,000,000,000 ticks up to now.
			return new TimeRangeUtc (Math.Max (0, nowTicks - span.Ticks), nowTicks, true);
		}

		public void SaveToXml (XmlTextWriter xmlOut, bool outerTag)
		{
			if (outerTag) xmlOut.WriteStartElement ("QueryRange");
			XmlHelper.AddElement (xmlOut, "FromTo", FromTo);
			XmlHelper.AddElement (xmlOut, "Unit", (int)Unit);
			XmlHelper.AddElement (xmlOut, "Start", Range.StartTicks);
			XmlHelper.AddElement (xmlOut, "Stop", Range.StopTicks);
			XmlHelper.AddElement (xmlOut, "Span", Span.Ticks);
			XmlHelper.AddElement (xmlOut, "Infinite", Infinite);
			if (outerTag) xmlOut.WriteEndElement ();
		}

		public static QueryRange LoadFromXml (XmlNode xmlIn, bool outerTag)
		{
			QueryRange qr = new QueryRange ();
			// With outerTag, a missing QueryRange element leaves xmlIn null and the default struct
			// is returned.
			if (outerTag) xmlIn = xmlIn["QueryRange"];
			if (xmlIn != null)
			{
				qr.FromTo = XmlHelper.LoadElementBool (xmlIn, "FromTo", false);
				qr.Infinite = XmlHelper.LoadElementBool (xmlIn, "Infinite", false);
				qr.Unit = (QueryRange.RangeUnit)XmlHelper.LoadElementInt (xmlIn, "Unit", 0);
				long start = XmlHelper.LoadElementLong (xmlIn, "Start", 0);
				long stop = XmlHelper.LoadElementLong (xmlIn, "Stop", 0);
				qr.Range = new TimeRangeUtc (start, stop, true);
				// NaN marks a missing Span element, and the span is then taken from the loaded
				// range; otherwise the value is rounded to a whole tick count.
				double rSpan = XmlHelper.LoadElementDouble (xmlIn, "Span", double.NaN);
				if (double.IsNaN (rSpan))
				{
					qr.Span = qr.Range.Span;
				}
				else
				{
					qr.Span = new TimeSpan (Convert.ToInt64 (rSpan));
				}
			}

			return qr;
		}

		/// <summary>
		/// Saved to XML as its integer value, so the member order fixes the stored numbers.
		/// </summary>
		public enum RangeUnit { Minutes, Hours, Days, Weeks, Months, ExplicitUTC };
	}
}
