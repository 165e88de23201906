/*
 * Converts time stamps between local time and server time, in both directions.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdTimeSynchronizer
    {
        long LocalToServer(long localTime);
        long ServerToLocal(long timestamp);
    }
}
