/*
 * A channel that also names its camera and its camera server.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdCameraChannel : IHdChannel
    {
        string CameraName { get; }
        string CameraServer { get; }
    };
}
