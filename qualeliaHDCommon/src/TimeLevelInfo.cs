using qualelia.HD.Core;
using System;
using System.Collections.Generic;
using System.Threading;

namespace qualelia.HD.Common
{
	/// <summary>
	/// provides raw timebase, level timebases and conversion methods
	/// </summary>
	public class TimeLevelInfo
	{
		/// <summary>
		/// SpinLock is a mutable struct, so this field must stay non-readonly. A readonly field
		/// would make Enter and Exit act on copies.
		/// </summary>
		static SpinLock lockLevelInfos = new SpinLock();
		static readonly Dictionary<long, TimeLevelInfo> AutolevelInfos = new Dictionary<long, TimeLevelInfo>();
		static readonly Dictionary<int, TimeLevelInfo> ProfilelevelInfos = new Dictionary<int, TimeLevelInfo>();
		

        /// <summary>
        /// maximum amount of compression levels 
        /// </summary>
        public static byte MaxLevelCount = 6;

        /// <summary>
        /// level steps: levelticks = 40 * prevLevel
        /// </summary>
        public const int LevelFactor = 40;

        /// <summary> timebase of maxlevel, levels above are totally reduced </summary>
        public static readonly long MaxLevelTimebase = TimeSpan.FromDays(1).Ticks;

		/// <summary> timebases of all levels </summary>
		public List<long> Ticks;

		/// <summary> timebases of all levels </summary>
		public List<TimeSpan> Spans;

		/// <summary>
		/// Gets cached TimeLevelInfo for specified raw level timebase in ROOM / LOBBY 
		/// </summary>
		/// <param name="tbRaw">raw timebase</param>
		/// <param name="profile">profile of the current document</param>
		/// <returns>cached TimeLevelInfo</returns>
		public static TimeLevelInfo FromRaw(int tbRaw, HdWriterProfile profile)
		{
			bool lockTaken = false;
			TimeLevelInfo tli = null;
			// A zero or negative raw timebase falls back to 100000 ticks (10 ms).
			if (tbRaw <= 0) tbRaw = 100000;

			try
			{
				lockLevelInfos.Enter(ref lockTaken);
				if (profile.AggregationMode == HdAggregationMode.Automatic)
				{
					AutolevelInfos.TryGetValue(tbRaw, out tli);
					if (tli == null)
					{
						tli = new TimeLevelInfo(tbRaw);
						AutolevelInfos[tbRaw] = tli;
					}
				}
				else
				{
					// Profile layers build a new table on every call and are not cached.
					tli = new TimeLevelInfo(tbRaw, profile.AggregationLayers);
				}
			}
			finally
			{
				if (lockTaken)
					lockLevelInfos.Exit();
			}

			return tli;
		}

		/// <summary>
		/// returns raw tick based on custom level
		/// </summary>
		public static int ConvertCustomToDummyRaw(long tb, byte layer)
		{
			double ticks = tb;
			// Divides by 40 once per layer and truncates. tb 160000000 with layer 2 gives 100000.
			for (int i = layer; i > 0; i--) ticks /= LevelFactor;
			return (int)ticks;
		}

		/// <summary>
		/// Constructs the timebase table for automatic compression
		/// </summary>
		/// <param name="tbRaw">raw timebase</param>
		public TimeLevelInfo(int tbRaw)
		{
			long tb = tbRaw;
			Ticks = new List<long>();
			Spans = new List<TimeSpan>();

			// With tbRaw 100000 the loop adds 100000, 4e6, 1.6e8, 6.4e9 and 2.56e11 ticks. It
			// stops at 1.024e13, which exceeds one day (8.64e11).
			while (tb <= MaxLevelTimebase)
			{
				Ticks.Add(tb);
				Spans.Add(new TimeSpan(tb));
				tb *= LevelFactor;
			}
			// The first level above one day is always appended, giving six entries in the example
			// above.
			Ticks.Add(tb);
			Spans.Add(new TimeSpan(tb));
		}



		/// <summary>
		/// Constructs the timebase table for custom layers by profile
		/// </summary>
		public TimeLevelInfo(int tbRaw, List<AggregationLayer> layers)
		{
			Ticks = new List<long>(layers.Count + 1);
			Spans = new List<TimeSpan>(layers.Count + 1);

			Ticks.Add(tbRaw);
			Spans.Add(new TimeSpan(tbRaw));

			foreach(var x in layers)
			{
				Ticks.Add(x.Tb);
				Spans.Add(new TimeSpan(x.Tb));
			}
		}

		/// <summary>
		/// get timebase of the raw signals
		/// </summary>
		public int TbRaw => (int)Ticks[0];

		/// <summary>
		/// get amount of levels
		/// </summary>
		public int LevelCount => Ticks.Count;

		/// <summary>
		/// get required compression level which supports a timebase request
		/// </summary>
		public byte GetRequiredLevel(long tbRequest)
		{
			// 1. check raw level for request "0"
			byte level = 0; 
			// The search assumes Ticks ascend. The automatic table guarantees this, while custom
			// layers keep the profile's order. With the table above, a request of 1e8 returns
			// level 1 (4e6) because level 2 (1.6e8) is larger. A request below level 1 returns 0,
			// and a request beyond the last entry returns the last index.
			if (Ticks[level] > tbRequest)
			{
				return level;
			}

			// 2. start at level1 since request would be inexact with raw data
			level = 1;
			for( ; level < Ticks.Count; level++ )
			{
				if (Ticks[level] > tbRequest)
					break;
			}
			return (byte)(level - 1);
		}
	}
}
