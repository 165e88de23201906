/*
 * Loads all samples for one channel from the HD reader's offline request inside the constructor,
 * which blocks until the Response callback signals the wait event or one minute passes. Response
 * runs under myLock and appends in-range samples in time order to values. Convert turns a slice of
 * values into a typed array and stores it in data. IncrementalRead and SkipIncrementalRead then
 * move readPosition forward through that list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using qualelia.HD.Client.Interfaces;

namespace qualelia.nordaVo
{
    /// <summary>
    /// Queries the numeric samples of one channel of the query range at the offline tier: the
    /// average, or for the ".max"/".min" channels the maximum or minimum of each time base
    /// interval. All samples are loaded at construction; the incremental reads then hand them out
    /// in portions. xBase and xOffset are in 100 ns ticks.
    /// </summary>
    internal class QualeliaHDNumericQuerier : IDisposable
    {
        private readonly QualeliaHDChannelReader m_channel;
        private readonly object myLock = new object();
        private readonly List<double> values = new List<double>();
        private readonly AutoResetEvent m_waitEvent = new AutoResetEvent(false);
        private readonly HdTimeAggregate aggregate;
        private long m_startTime;
        private long m_stopTime;
        /// <summary>
        /// firstX stays -1 until a sample is kept; lastX holds the time of the last kept sample, so
        /// a later sample with an equal or earlier time is dropped.
        /// </summary>
        private long firstX = -1;
        private long lastX = long.MinValue;
        /// <summary>
        /// The id returned by AddOfflineRequest. Response accepts this id or its bitwise
        /// complement.
        /// </summary>
        private int storedID;
        private bool loadStarted;
        private int readPosition;

        public long xBase;
        public long xOffset;
        public object data;

        public QualeliaHDNumericQuerier(QualeliaHDChannelReader channel, bool incremental)
        {
            m_channel = channel;
            string tag = channel.GetID().Tag;
            // Any other tag, including null, gives the average.
            aggregate = tag == "max" ? HdTimeAggregate.Max : tag == "min" ? HdTimeAggregate.Min : HdTimeAggregate.AggAvg;
            IHdReader reader = channel.m_qualeliaHDReader.m_hdReader;
            string[] references = new string[1] { channel.HDString() };
            try
            {
                IHdChannel[] hdChannels = reader.ChannelManager.AddReferences(references);
                // A single reference must resolve to exactly one time channel.
                IHdTimeChannel timeChannel = hdChannels.Length == 1 ? hdChannels[0] as IHdTimeChannel : null;
                if (timeChannel == null)
                    throw new ArgumentException("Error loading channel, not a time channel");

                m_startTime = channel.m_qualeliaHDReader.m_startTime;
                m_stopTime = channel.m_qualeliaHDReader.m_stopTime;
                xBase = channel.m_qualeliaHDReader.m_reqTimeBase;
                int requestId = timeChannel.AddOfflineRequest(m_startTime, m_stopTime, xBase, aggregate,
                    new Action<int, IHdTimeIterator, IHdTimeIterator, IHdTimeIterator>(Response), long.MaxValue);
                // Both fields are set under the lock before ExecuteRequest, so a Response that
                // arrives during that call is still matched.
                lock (myLock)
                {
                    storedID = requestId;
                    loadStarted = true;
                }
                timeChannel.ExecuteRequest(requestId);
                // If the wait times out, the finally block still removes the channel references.
                if (!m_waitEvent.WaitOne(TimeSpan.FromMinutes(1.0)))
                    throw new TimeoutException("Error loading channel, data request timed out");
                // Responses that arrive after this point are ignored.
                lock (myLock)
                    loadStarted = false;
            }
            finally
            {
                reader.ChannelManager.RemoveReferences(references);
            }
            // Ticks from the range start to the first kept sample. For example, a start of 1000
            // and a firstX of 1500 give 500; with no samples the value is 0.
            xOffset = firstX < 0 ? 0 : firstX - m_startTime;
            // Incremental mode starts with an empty array; IncrementalRead fills data later.
            if (incremental)
                data = Convert(0, 0);
            else
                data = Convert(0, values.Count);
        }

        private void Response(int requestId, IHdTimeIterator avgIt, IHdTimeIterator minIt, IHdTimeIterator maxIt)
        {
            lock (myLock)
            {
                // Responses with an unknown id, or that arrive outside the load, are dropped.
                if (!loadStarted || (requestId != storedID && requestId != ~storedID))
                    return;
                IHdTimeIterator it = aggregate == HdTimeAggregate.Max ? maxIt : aggregate == HdTimeAggregate.Min ? minIt : avgIt;
                // A missing iterator ends the wait with whatever samples have been collected.
                if (it == null)
                {
                    m_waitEvent.Set();
                    return;
                }
                // A fixed time base reported by the iterator replaces the requested one.
                if (it.TimebaseFixed && it.Timebase > 0)
                    xBase = it.Timebase;
                while (!it.IsEob())
                {
                    long x = it.X;
                    if (x > m_stopTime)
                        break;
                    // A sample at or before the last one added came in an earlier packet.
                    if (x >= m_startTime && x > lastX)
                    {
                        if (firstX < 0)
                            firstX = x;
                        values.Add(m_channel.Digital ? (it.Y.BoolValue ? 1.0 : 0.0) : it.Y.DoubleValue);
                        lastX = x;
                    }
                    it.Next();
                }
                // Only a response carrying the complemented id ends the wait; responses with the
                // plain id just add samples.
                if (requestId == ~storedID)
                    m_waitEvent.Set();
            }
        }

        /// <summary>
        /// The samples from index start on as an array of the type the channel reader expects: bool
        /// for digital channels, float when no type is asked for.
        /// </summary>
        private object Convert(int start, int count)
        {
            ChannelTypeEnum type = m_channel.expectedType;
            // Without a requested type, digital channels give bool and all others give float.
            if (type == ChannelTypeEnum.Unknown)
                type = m_channel.Digital ? ChannelTypeEnum.Digital : ChannelTypeEnum.Real;
            switch (type)
            {
                case ChannelTypeEnum.Digital: return Array.ConvertAll(values.GetRange(start, count).ToArray(), v => v != 0);
                case ChannelTypeEnum.Double: return values.GetRange(start, count).ToArray();
                // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
                case ChannelTypeEnum.Int16: return Array.ConvertAll(values.GetRange(start, count).ToArray(), v => (short)Math.Round(v));
                case ChannelTypeEnum.Int32: return Array.ConvertAll(values.GetRange(start, count).ToArray(), v => (int)Math.Round(v));
                case ChannelTypeEnum.Int64: return Array.ConvertAll(values.GetRange(start, count).ToArray(), v => (long)Math.Round(v));
                default: return Array.ConvertAll(values.GetRange(start, count).ToArray(), v => (float)v);
            }
        }

        public void IncrementalRead(ref int numberOfSamples)
        {
            // The count is clamped to the samples left. For example, 100 values at position 90
            // with 20 asked gives 10; at the end it gives 0.
            numberOfSamples = Math.Max(0, Math.Min(numberOfSamples, values.Count - readPosition));
            data = Convert(readPosition, numberOfSamples);
            readPosition += numberOfSamples;
        }

        public void SkipIncrementalRead(ref int numberOfSamples)
        {
            // The position advances without converting anything, so data keeps the previous block.
            numberOfSamples = Math.Max(0, Math.Min(numberOfSamples, values.Count - readPosition));
            readPosition += numberOfSamples;
        }

        public void Dispose()
        {
            m_waitEvent.Dispose();
        }
    }
}
