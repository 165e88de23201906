/*
 * Measures a moving-average data rate over a fixed time window. Callers Add byte counts as they
 * happen, each stamped with the elapsed ticks of one stopwatch shared by all instances, and read
 * Bitrate to get the rate over the window. Old samples are pruned on every Add, Clear and read,
 * and the sum is recomputed only when a read finds that samples were added or removed since the
 * last computation. A spin lock guards the two parallel queues and the cached result.
 * ByteSizeCalulator supplies byte counts for strings as UTF-16 sizes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace qualelia.HD.Common
{
    public class BitrateCalculator
    {
        /// <summary>
        /// Started once in the static constructor so that every calculator stamps samples on the
        /// same clock.
        /// </summary>
        static private Stopwatch Watch;

        static BitrateCalculator()
        {
            Watch = Stopwatch.StartNew();
        }

        public BitrateCalculator(TimeSpan span)
        {
            added = removed = false;
            this.span = span.Ticks;
            spinLock = new SpinLock();
            bytes = new Queue<float>();
            stamps = new Queue<long>();
        }

        /// <summary>
        /// Drops samples stamped at or before now minus the window. With calc set, it recomputes
        /// the cached rate, but only when the added/removed flags show the queues changed. Every
        /// caller in this class calls it while holding the spin lock.
        /// </summary>
        private void Update(bool calc)
        {
            long tooOld = Watch.Elapsed.Ticks - span;
            while (stamps.Count > 0 && stamps.Peek() <= tooOld)
            {
                stamps.Dequeue();
                bytes.Dequeue();
                removed = true;
            }
            if (calc)
            {
                if (added || removed)
                {
                    added = false;
                    removed = false;
                    if (stamps.Count == 0)
                        bitRate.Bps = 0;
                    else
                    {
                        if (stamps.Count > 1)
                            tooOld = stamps.Peek();
                        float total = 0;
                        foreach (float b in bytes)
                            total += b;
                        // The byte total is divided by the full window length, not by the time the
                        // samples cover: with a 2 s window holding 1000 and 3000 bytes, 4000 *
                        // 10,000,000 / 20,000,000 = 2000 bytes per second.
                        bitRate.Bps = total * TimeSpan.TicksPerSecond / span;
                    }
                }
            }
        }

        public void Add(float byteSize)
        {
            bool taken = false;
            try
            {
                spinLock.Enter(ref taken);
                stamps.Enqueue(Watch.Elapsed.Ticks);
                bytes.Enqueue(byteSize);
                added = true;
                Update(false);
            }
            finally
            {
                if (taken)
                    spinLock.Exit();
            }
        }

        public void Clear()
        {
            bool taken = false;
            try
            {
                spinLock.Enter(ref taken);
                stamps.Clear();
                bytes.Clear();
                // Marking a removal forces the next read to recompute, which then finds no samples
                // and sets the rate to zero.
                removed = true;
                Update(false);
            }
            finally
            {
                if (taken)
                    spinLock.Exit();
            }
        }

        public Bitrate Bitrate
        {
            get
            {
                bool taken = false;
                try
                {
                    spinLock.Enter(ref taken);
                    Update(true);
                }
                finally
                {
                    if (taken)
                        spinLock.Exit();
                }
                return bitRate;
            }
        }

        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.AppendLine(Bitrate.ToString());
            // The stamps are stopwatch ticks, so each prints as a time of day measured from when
            // the shared stopwatch started.
            foreach (long miliseconds in stamps)
                ret.AppendLine(new DateTime(miliseconds, DateTimeKind.Utc).ToString("HH:mm:ss.fff"));
            foreach (float b in bytes)
                ret.AppendLine(b.ToString());
            return ret.ToString();
        }

        private long span;
        private Bitrate bitRate;
        private SpinLock spinLock;
        private bool added;
        private bool removed;
        Queue<long> stamps;
        Queue<float> bytes;

    }

    public static class ByteSizeCalulator
    {
        public static Int32 Calculate(string text)
        {
            if (text == null)
                return 0;
            // Counts UTF-16 bytes, two per char, so "abc" gives 6; null counts as 0.
            return Encoding.Unicode.GetByteCount(text);
        }

        public static Int32 Calculate(IEnumerable<string> texts)
        {
            Int32 size = 0;
            if (texts != null)
            {
                foreach (var text in texts)
                    size += Calculate(text);
            }
            return size;
        }

        public static Int32 Calculate(HdSegmentText text)
        {
            if (text == null)
                return 0;
            return Calculate(text.Name) + Calculate(text.Unit) + Calculate(text.Comment1) + Calculate(text.Comment2);
        }

        public static Int32 Calculate(HdSegmentText[] texts)
        {
            Int32 size = 0;
            if (texts != null)
            {
                foreach (var text in texts)
                    size += Calculate(text);
            }
            return size;
        }
    }
}
