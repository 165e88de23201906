/*
 * Iterator over time data with its timebase and level, NextY stepping that returns a long, and
 * float or double value ranges.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdTimeIterator : IHdIterator
    {
        bool TimebaseFixed { get; }
        long Timebase { get; }
        long GetTimebaseMin(long start, long stop);
        byte Level { get; }

        long NextY();

        void GetValueRange(long start, long stop, out float min, out float max);
        void GetValueRange(long start, long stop, out double min, out double max);
    }
}
