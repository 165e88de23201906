/*
 * Iterator that tracks a length position L beside X, with its own goto and advance, length and
 * time bases, and value ranges on either axis.
 */
using System.Collections.Generic;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdLengthIterator : IHdIterator
    {
        bool LengthbaseFixed { get; }
        int Lengthbase { get; }
        int GetLengthbaseMin(long start, long stop);

        long LStart { get; }
        long LStop { get; }
        long L { get; }

        void GotoL(long stamp);
        void AdvanceL(long stamp);
        /// <summary>
        /// NextY returns the X and L spans of the step through out parameters.
        /// </summary>
        void NextY(out long xSpan, out long lSpan);

        bool TimebaseFixed { get; }
        long Timebase { get; }

        /// <summary>
        /// The gap and product range methods fill a collection that the caller passes in, for the
        /// given start and stop.
        /// </summary>
        void AddGapsL(ICollection<long> gaps, long start, long stop);
        void AddProductRangesL(ICollection<ProductRangeInfo> infos, long start, long stop);

        void GetValueRangeL(long start, long stop, out float min, out float max);
        void GetValueRangeL(long start, long stop, out double min, out double max);
        void GetValueRangeX(long start, long stop, out float min, out float max);
        void GetValueRangeX(long start, long stop, out double min, out double max);
    }
}
