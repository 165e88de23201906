/*
 * Keeps a dynamic-event writer config as a list of source ids whose positions matter, rather than
 * as signal objects, so GetSignals returns an empty array. Ids are either placed at given indexes
 * with null padding or appended for signals not yet listed; both paths lock on sourceLock.
 * Equality adds a comparison of the id sets to the base comparison. Each constructor, the copy
 * constructor included, stamps the origin with the current UTC ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class SourceDynEventWriterConfig : HdWriterConfig
    {
        [DataMember]
        private List<string> sourceIDs;

        /// <summary>
        /// Not a DataMember, so it is not serialized and reads false after deserialization.
        /// </summary>
        private bool updating;

        //lock
        private System.Object sourceLock;

        /// <summary>
        /// DataContractSerializer does not run constructors, so the lock object has to be created
        /// here or the lock statements would receive null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            sourceLock = new object();
        }


        public SourceDynEventWriterConfig() : this(null, null, null, false) { }
        public SourceDynEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, List<string> sourceIDs) : this(origin, storeId, sourceIDs, false) { }
        public SourceDynEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, List<string> sourceIDs, bool offline)
            : base(origin, storeId, DateTime.UtcNow.Ticks, offline)
        {
            this.sourceLock = new object();
            this.sourceIDs = sourceIDs;
        }

        public SourceDynEventWriterConfig(SourceDynEventWriterConfig other) :
            base(other.Origin, other.StoreId, DateTime.UtcNow.Ticks, other.Offline)
        {
            this.sourceLock = new object();

            // Copies the list so later additions to either config do not reach the other.
            this.sourceIDs = new List<string>(other.SourceIDs);

            this.Username = other.Username;
            this.Password = other.Password;
        }

        public IEnumerable<string> SourceIDs
        {
            get { return sourceIDs; }
        }
        public int GetActiveSignalCount()
        {

            // Counts every slot, including the null padding left by the index-based overload.
            return sourceIDs.Count;
        }

        /// <summary>
        /// Each key is an id and each value the slot index it must occupy.
        /// </summary>
        public void AddSourceIDs(Dictionary<string, int> iConfs)
        {
            lock(sourceLock)
            {
                HashSet<string> tmp = new HashSet<string>(sourceIDs);


                foreach (var keyValue in iConfs)
                {
                    // Pads with nulls until the index exists; with 2 entries and index 4, three
                    // nulls are added and slot 4 is set. An id already in that slot is
                    // overwritten.
                    if (sourceIDs.Count <= keyValue.Value)
                        while (sourceIDs.Count <= keyValue.Value)
                            sourceIDs.Add(null);
                    sourceIDs[keyValue.Value] = keyValue.Key;
                }
             }               
        }

        public void AddSourceIDs(List<DynEventWriterSignal> newSignals, out List<DynEventWriterSignal> updatedSigs)
        {
            updatedSigs = new List<DynEventWriterSignal>();
            lock (sourceLock)
            {
                HashSet<string> tmp = new HashSet<string>(sourceIDs);

                // Walks backwards so that RemoveAt does not shift the entries still to be visited.
                for (int i = newSignals.Count - 1; i >= 0; --i)
                {
                    var dEWS = newSignals[i];
                    // Add fails for ids already listed or already met in this walk, which runs
                    // from the end, so of two equal ids the later stays new. Failing signals move
                    // to updatedSigs and are removed from the caller's newSignals, which then
                    // holds only the new ones.
                    if (!tmp.Add(dEWS.SourceId))
                    {
                        updatedSigs.Add(dEWS);
                        newSignals.RemoveAt(i);
                    }
                }
                // New ids are appended so existing slots, including null padding, keep their
                // positions, which matters to the index-based overload.
                sourceIDs.AddRange(newSignals.Select(s => s.SourceId));
            }
        }

        public bool Updating
        {
            get
            {
                return updating;
            }
            set
            {
                updating = value;
            }
        }

        public override HdStoreType Type
        {
            get { return HdStoreType.DynEvent; }
        }

        public override bool Equals(HdWriterConfig other, bool ignoreUserCredentials, bool ignoreClientId)
        {
            SourceDynEventWriterConfig dEWC = other as SourceDynEventWriterConfig;
            // The count check rejects lists of different length before the set comparison.
            if (dEWC == null || (this.sourceIDs.Count != dEWC.sourceIDs.Count))
                return false;

            if (!base.Equals(other, ignoreUserCredentials, ignoreClientId))
                return false;

            HashSet<string> tmp = new HashSet<string>(dEWC.SourceIDs);
            foreach (var sID in this.sourceIDs)
            {
                // An id absent from the other config's set means the configs differ; order is
                // ignored, so [a, b] equals [b, a].
                if (tmp.Add(sID))
                    return false;
            }
            return true;
        }

        protected override HdWriterSignal[] GetSignals()
        {
            return Array.Empty<HdWriterSignal>();
        }
    }
}
