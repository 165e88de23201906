/*
 * Drag object that also says whether its signals are text or numeric.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IChannelDragObject : IDragObject
    {
        bool IsText { get; }
        bool IsNumeric { get; }
    }
}
