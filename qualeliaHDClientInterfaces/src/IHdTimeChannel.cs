/*
 * Time channel requests, each returning an int id: by pixel range, by level, or offline with a
 * timebase and an aggregate.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdTimeChannel : IHdChannel
    {
        int AddRequest(
            long start, long stop, int pixelRange, bool scroll,
            Action<int, IHdTimeIterator> callback);
        int AddLevelRequest(
            long start, long stop, byte level, bool scroll,
            Action<int, IHdTimeIterator> callback);
        /// <summary>
        /// The offline callback gets three iterators, and maxBytes defaults to long.MaxValue.
        /// </summary>
        int AddOfflineRequest(
            long start, long stop, long timebase, HdTimeAggregate aggregate,
            Action<int, IHdTimeIterator, IHdTimeIterator, IHdTimeIterator> callback,
            long maxBytes = long.MaxValue);
    }
}
