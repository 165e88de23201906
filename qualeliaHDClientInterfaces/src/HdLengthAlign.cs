/*
 * Alignment choices passed with a span request on a length channel.
 */
namespace qualelia.HD.Client.Interfaces
{
    public enum HdLengthAlign
    {
        Start,
        Center,
        Stop,
    }
}
