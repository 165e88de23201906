/*
 * Text channel whose request callback gets an int and a plain iterator.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdTextChannel : IHdChannel
    {
        int AddRequest(
            long start, long stop, int pixelRange, bool scroll,
            Action<int, IHdIterator> callback);
    }
}
