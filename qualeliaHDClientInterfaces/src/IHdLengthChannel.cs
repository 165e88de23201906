/*
 * Length channel requests, each returning an int id and passing a length iterator to its callback:
 * by length range, by time range, or by a span aligned at a stamp.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdLengthChannel : IHdChannel
    {
        int AddLengthRequest(
            long start, long stop, bool scroll,
            Action<int, IHdLengthIterator> callback);
        
        int AddTimeRequest(
            long start, long stop, bool scroll,
            Action<int, IHdLengthIterator> callback);
        
        int AddSpanRequest(long timeStamp, long lengthSpan, HdLengthAlign align,
            Action<int, IHdLengthIterator> callback);
    }
}
