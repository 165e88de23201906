/*
 * Cursor over a channel's samples: current X and Y, step with Next, jump to a stamp, and test
 * IsEob.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdIterator
    {
        string ChannelId { get; }

        IHdChannelDetails Details { get; }

        int SampleCount { get; }
        long XStart { get; }
        long XStop { get; }
        long X { get; }
        IHdChannelValue Y { get; }

        void Next();
        void GotoX(long stamp);
        void AdvanceX(long stamp);

        bool IsEob();
    }
}
