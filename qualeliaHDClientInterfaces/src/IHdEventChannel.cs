/*
 * Event channel whose request callback gets an int and an event iterator.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdEventChannel : IHdChannel
    {
        int AddRequest(
            long start, long stop, int pixelRange, bool scroll,
            Action<int, IHdEventIterator> callback);
    }
}
