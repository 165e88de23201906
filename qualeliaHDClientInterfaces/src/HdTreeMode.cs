/*
 * The three views a signal tree can show, set through its Mode.
 */
namespace qualelia.HD.Client.Interfaces
{
    public enum HdTreeMode
    {
        Modules,
        Groups,
        Signals,
    }
}
