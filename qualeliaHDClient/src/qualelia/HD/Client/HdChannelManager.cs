/*
 * Keeps a reference-counted table of channel references for one connection and reports whether
 * they exist on the server. AddReferences creates each unknown reference once and counts further
 * additions. RemoveReferences counts them down and drops an entry at zero. Both raise
 * ReferencesChanged after the lock is released. Each Channel parses its reference once into store,
 * kind and signal id, then looks the signal up in the connection's Stores on every query, so its
 * validity follows the connection state and the server's current signal list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using HdChannelType = qualelia.HD.Client.Interfaces.HdChannelType;

namespace qualelia.HD.Client
{
    /// <summary>
    /// The channels a connection's user references, by reference "{hd:host\store\kind}[m:c]"
    /// (kind "ao" analog, "do" digital, "t" text). A channel is valid while its store on the
    /// server has its signal. Reading signal data is not offered by this client.
    /// </summary>
    internal class HdChannelManager : IHdChannelManager
    {
        private readonly hdcfck reader;
        /// <summary>
        /// Keyed by the exact reference string; the dictionary itself is the lock for every access.
        /// </summary>
        private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();

        public HdChannelManager(hdcfck reader)
        {
            this.reader = reader;
            NumericDataMode = HdNumericDataMode.Auto;
        }

        public HdNumericDataMode NumericDataMode { get; set; }

        public event Action ReferencesChanged;

        public IHdChannel[] AddReferences(string[] channelIds)
        {
            var result = new IHdChannel[channelIds.Length];
            lock (channels)
            {
                for (int i = 0; i < channelIds.Length; i++)
                {
                    Channel channel;
                    // Duplicate ids in one call share one Channel, and its count rises once per
                    // occurrence.
                    if (!channels.TryGetValue(channelIds[i], out channel))
                        channels.Add(channelIds[i], channel = new Channel(reader, channelIds[i]));
                    channel.References++;
                    result[i] = channel;
                }
            }
            ReferencesChanged?.Invoke();
            return result;
        }

        public void RemoveReferences(string[] channelIds)
        {
            lock (channels)
            {
                foreach (string id in channelIds)
                {
                    Channel channel;
                    // Unknown ids are ignored; an entry is removed once its count reaches zero or
                    // below.
                    if (channels.TryGetValue(id, out channel) && --channel.References <= 0)
                        channels.Remove(id);
                }
            }
            ReferencesChanged?.Invoke();
        }

        public bool Contains(IEnumerable<string> channelIds)
        {
            // An empty list of ids yields true.
            lock (channels)
                return channelIds.All(channels.ContainsKey);
        }

        public bool ContainsActive(IEnumerable<string> channelIds)
        {
            lock (channels)
                return channelIds.All(id => channels.ContainsKey(id) && channels[id].Active);
        }

        public int GetDimension(string channelId)
        {
            throw new NotSupportedException("This client reads no vector channels");
        }

        private class Channel : IHdChannel
        {
            private readonly hdcfck reader;
            private readonly string store;
            private readonly string signalId;
            /// <summary>
            /// Number of outstanding additions for this id, changed only under the manager's lock.
            /// </summary>
            public int References;

            public Channel(hdcfck reader, string reference)
            {
                this.reader = reader;
                Id = reference;
                // Example: {hd:srv\Plant\ao}[1:2] yields the parts srv, Plant and ao, so the store
                // is Plant, the kind is ao and the signal id is [1:2], the text after the brace.
                int close = reference.IndexOf('}');
                string[] path = reference.StartsWith("{hd:") && close > 0 ? reference.Substring(4, close - 4).Split('\\') : new string[0];
                // A reference of any other shape leaves store null, so the channel is never valid
                // and Type keeps the enum's default value.
                if (path.Length == 3)
                {
                    store = path[1];
                    signalId = reference.Substring(close + 1);
                    // Any kind other than t or do, ao included, is treated as analog.
                    Type = path[2] == "t" ? HdChannelType.TimeText : path[2] == "do" ? HdChannelType.TimeDigital : HdChannelType.TimeAnalog;
                }
            }

            public HdChannelType Type { get; }
            public string Id { get; }

            private HdReaderSignal Signal
            {
                get
                {
                    // Looked up on each access, so a dropped connection or a refreshed store list
                    // changes the result without notice to the channel.
                    if (store == null || !reader.IsConnected())
                        return null;
                    HdReaderStore hdStore = reader.Stores.FirstOrDefault(s => s.Id.StoreName == store);
                    if (hdStore == null)
                        return null;
                    for (int i = 0; i < hdStore.SignalCount; i++)
                        if (hdStore.SignalAt(i).Id == signalId)
                            return hdStore.SignalAt(i);
                    return null;
                }
            }

            public bool Valid => Signal != null;

            /// <summary>
            /// 0 for a channel the server has, 1 for a reference it does not know.
            /// </summary>
            public int ErrorCode => Valid ? 0 : 1;

            public bool Active => Valid;

            public float VisualMin => InfoFloat("VISMIN");

            public float VisualMax => InfoFloat("VISMAX");

            private float InfoFloat(string key)
            {
                HdReaderSignal signal = Signal;
                List<string> values = signal == null ? null : signal.GetInfoStrings(key);
                float value;
                // Returns NaN when the signal, the field or a number parsable in invariant culture
                // is missing; 12.5 parses the same whatever the locale.
                return values != null && values.Count > 0 && float.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.NaN;
            }

            public void ExecuteRequest(int requestId)
            {
                throw new NotSupportedException("This client reads no signal data");
            }
        }
    }
}
