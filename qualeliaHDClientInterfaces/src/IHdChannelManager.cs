/*
 * Adds and removes channel references by id in batches, with a ReferencesChanged event;
 * AddReferences hands back channel objects, and NumericDataMode sets how values are converted.
 */
using System;
using System.Collections.Generic;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdChannelManager
    {
        HdNumericDataMode NumericDataMode { get; set; }

        event Action ReferencesChanged;
        IHdChannel[] AddReferences(string[] channelIds);
        void RemoveReferences(string[] channelIds);

        bool Contains(IEnumerable<string> channelIds);
        bool ContainsActive(IEnumerable<string> channelIds);

        int GetDimension(string channelId);
    }
}
