/*
 * Members shared by all channel kinds; ExecuteRequest takes a request id of the kind that derived
 * AddRequest methods return.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdChannel
    {
        HdChannelType Type { get; }
        string Id { get; }
        bool Valid { get; }
        int ErrorCode { get; }
        bool Active { get; }
        float VisualMin { get; }
        float VisualMax { get; }

        void ExecuteRequest(int requestId);
    }
}
