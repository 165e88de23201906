/*
 * Builds, for each raw timebase, a ladder of time levels where each level is 40 times the one
 * before, running up to one level past a day, and caches one instance per timebase behind a static
 * spin lock. GetRequiredLevel then picks the coarsest level that is not larger than a requested
 * timebase.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using qualelia.HD.Core;
using System;
using System.Threading;

namespace qualelia.HD.Common
{
	public class TimeLevelInfo
	{
		static SpinLock lockLevelInfos;
		static Dictionary <long, TimeLevelInfo> levelInfos;
		public static readonly long MaxLevelTimebase;
		public const int LevelFactor = 40;

		public List <long> Ticks;
		public List <TimeSpan> Spans;


		static TimeLevelInfo ()
		{
			MaxLevelTimebase = TimeSpan.FromDays (1).Ticks;
			levelInfos = new Dictionary <long, TimeLevelInfo> ();
		}

		/// <summary>
		/// Cached singleton retrieval method
		/// </summary>
		/// <param name="tb">desired tb as number of ticks</param>
		/// <returns>TimeLevelInfo singleton instance</returns>
		public static TimeLevelInfo FromRaw (int tb)
		{
			bool lockTaken = false;
			TimeLevelInfo tli = null;
			try
			{
				// Lookup and insert happen under one lock hold, so concurrent callers asking for
				// the same timebase get the same instance.
				lockLevelInfos.Enter (ref lockTaken);
				levelInfos.TryGetValue (tb, out tli);
				if (tli == null)
				{
					tli = new TimeLevelInfo (tb);
					levelInfos[tb] = tli;
				}
			}
			finally
			{
				if (lockTaken) lockLevelInfos.Exit ();
			}
			return tli;
		}

		public TimeLevelInfo (int tbRaw)
		{
			long l = tbRaw;
			Ticks = new List<long> ();
			Spans = new List<TimeSpan> ();
			// Example: tbRaw 10,000,000 (one second) gives 1 s, 40 s, 1,600 s and 64,000 s; the
			// next value, 2,560,000 s, exceeds one day and ends the loop but is still added below.
			for (;l <= MaxLevelTimebase;l *= LevelFactor)
			{
				Ticks.Add (l);
				Spans.Add (new TimeSpan (l));
			}
			// add one more for interpolation
			Ticks.Add (l);
			Spans.Add (new TimeSpan (l));
		}

		public int TbRaw
		{
			[SuppressMessage ("ReSharper", "PossibleInvalidCastException")]
			get { return (int)Ticks[0]; }
		}
		public int LevelCount
		{
			get { return Ticks.Count; }
		}

		public byte GetRequiredLevel (long tbRequest)
		{
			byte level = 0;
			// A request below the finest level still returns level 0.
			if (Ticks[level] > tbRequest) return level;
			for (level = 1; level < Ticks.Count;level++)
			{
				if (Ticks[level] > tbRequest) break;
			}
			// The loop stops at the first level larger than the request, so stepping back gives
			// the largest level that fits; if none is larger, it returns the last level.
			return --level;
		}
	}
}
