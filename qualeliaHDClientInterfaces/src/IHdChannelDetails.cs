/*
 * Name, unit and two comment texts that describe one channel.
 */
namespace qualelia.HD.Client.Interfaces
{
    public interface IHdChannelDetails
    {
        string Name { get; }
        string Unit { get; }
        string Comment1 { get; }
        string Comment2 { get; }
    }
}
