/*
 * A channel with a name and sub-channels, plus an event for their updates.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdVectorChannel : IHdChannel
    {
        string Name { get; }

        event Action SubChannelsUpdated;
        IHdChannel[] SubChannels { get; }
    }
}
