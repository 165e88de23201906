/*
 * Loads the string samples of one HD time channel between the reader's start and stop times into
 * two parallel lists, TimeStamps and Data. The constructor registers the channel reference, issues
 * one offline averaging request with Response as its callback, starts it and blocks for up to one
 * minute on an event. Response runs under a shared lock, appends each new sample, and sets the
 * event when a null iterator or the chunk tagged with the complemented request id arrives. The
 * reference is removed again whether loading succeeds or throws.
 */
using System;
using System.Collections.Generic;


namespace qualelia.nordaVo
{

    /*
     query time strings from HD at the offline tier.
      */
    internal class QualeliaHDTextQuerier
    {

        private QualeliaHDChannelReader m_channel = null;

        //callback processing
        private long lastX;
        /// <summary>
        /// Id of the offline request; Response also accepts its bitwise complement, which marks the
        /// final delivery.
        /// </summary>
        private int storedID;
        private long m_startTime;
        private long m_stopTime;
        private long m_reqTimeBase;

        private object myLock;
        /// <summary>
        /// True only while the constructor is waiting, so callbacks that arrive before setup or
        /// after the wait ends are ignored.
        /// </summary>
        private bool LoadStarted = false;
        private System.Threading.AutoResetEvent m_waitEvent;

        /// <summary>
        /// Parallel to Data: entry i is the offset of Data[i] from m_startTime, scaled by 1e-07.
        /// </summary>
        public List<double> TimeStamps;
        public List<string> Data;

        private void Response(int requestId, qualelia.HD.Client.Interfaces.IHdTimeIterator AvgIt, qualelia.HD.Client.Interfaces.IHdTimeIterator MinIt, qualelia.HD.Client.Interfaces.IHdTimeIterator MaxIt)
        {
            lock (myLock)
            {
                if (!LoadStarted)
                    return;

                // Ignore deliveries for other requests; for example, storedID 5 accepts ids 5 and
                // ~5, which is -6.
                if (requestId != storedID && requestId != ~(storedID))
                    return;

                // A null average iterator ends loading at once by waking the waiting constructor.
                if (AvgIt == null)
                {
                    m_waitEvent.Set();
                    return;
                }

                long timeAvg;
                long lastPacketRequest = lastX;
                // Skip samples earlier than lastX so they are not read again. lastX is advanced
                // past each sample that is added.
                if(AvgIt.XStart < lastPacketRequest)
                    AvgIt.GotoX(lastPacketRequest);
                if (!AvgIt.IsEob()){
                     do
                    {
                        timeAvg = AvgIt.X;
                        // Only samples at or past lastX are kept, so a sample repeated in
                        // overlapping chunks is added once.
                        if (lastX <= timeAvg)
                        {
                            // make sure the x is in range
                            if (timeAvg > m_stopTime) break;

                            Data.Add(AvgIt.Y.StringValue);

                            // For example, a sample 25,000,000 units after m_startTime is stored
                            // as 2.5.
                            TimeStamps.Add((timeAvg - m_startTime) * 1e-07);
                            lastX = timeAvg + 1;
                        }

                        AvgIt.Next();

                    } while (!AvgIt.IsEob());

                    
                }


                // Only the final chunk wakes the constructor; earlier chunks just append their
                // samples.
                if (requestId == ~(storedID)){
                    m_waitEvent.Set();
                }
            }
        }

        public QualeliaHDTextQuerier(QualeliaHDChannelReader channel)
        {
            myLock = new object();
            qualelia.HD.Client.Interfaces.IHdReader reader = channel.m_qualeliaHDReader.m_hdReader;
            string[] references = new string[1] {channel.HDString()}; //To add another reference just add it as comma separated item of this array
            try
            {
                qualelia.HD.Client.Interfaces.IHdChannel[] hdChannels = reader.ChannelManager.AddReferences(references); 
                // One reference was added, so exactly one non-null channel is expected back.
                if (hdChannels.Length == 1 && hdChannels[0] != null)
                {
                    qualelia.HD.Client.Interfaces.IHdTimeChannel textChannel = hdChannels[0] as qualelia.HD.Client.Interfaces.IHdTimeChannel;

                    if (textChannel == null)
                        throw new ArgumentException("Error loading channel, not a time text channel");

                    m_startTime = channel.m_qualeliaHDReader.m_startTime;
                    lastX = m_startTime;

                    m_stopTime = channel.m_qualeliaHDReader.m_stopTime;
                    m_reqTimeBase = channel.m_qualeliaHDReader.m_reqTimeBase;

                    //
                    // just one request to receive all data in a loooong time
                    //
                    int requestId =
                        textChannel.AddOfflineRequest(m_startTime, m_stopTime, m_reqTimeBase,
                        qualelia.HD.Client.Interfaces.HdTimeAggregate.AggAvg,
                        new Action<int, qualelia.HD.Client.Interfaces.IHdTimeIterator, qualelia.HD.Client.Interfaces.IHdTimeIterator
                        , qualelia.HD.Client.Interfaces.IHdTimeIterator>(Response), Int64.MaxValue);
                    // Lists and id are set after AddOfflineRequest but before ExecuteRequest;
                    // LoadStarted keeps any earlier callback from touching them.
                    TimeStamps = new List<double>();
                    Data = new List<string>();
                    storedID = requestId;
                    LoadStarted = true;
                    m_waitEvent = new System.Threading.AutoResetEvent(false);

                    textChannel.ExecuteRequest(requestId);

                    TimeSpan timeOut = System.TimeSpan.FromMinutes(1.0);
                    // If neither a null iterator nor the final chunk arrives within one minute,
                    // the constructor throws a TimeoutException.
                    if (!m_waitEvent.WaitOne(timeOut))
                    {
                        lock (myLock)
                        {
                            throw new TimeoutException("Error loading channel, data request timed out");
                        }
                    }
                    // Clearing the flag under the lock makes any later callback return without
                    // touching the lists.
                    lock (myLock)
                    {
                        LoadStarted = false;
                    }
                }
                else
                {
                    throw new ArgumentException("channel not found");
                }
            }
            finally
            {
                // Runs on success, timeout, or a missing or wrongly typed channel, so the
                // reference is removed in each case.
                reader.ChannelManager.RemoveReferences(references);
            }
        }

    }
}
