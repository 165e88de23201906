/*
 * Enums that choose the text a signal name shows and whether server or store names may be added.
 */
namespace qualelia.HD.Client.Interfaces
{
    public enum HdSignalNameMode
    {
        Default,
        Comment1,
        Comment2,
    }

    public enum HdSignalNameOptions
    {
        None = 0,
        Server = 1,
        Store = 2,
    }

    public enum HdSignalNamePermissions
    {
        Disallowed,
        Allowed,
        Forced,
    }
}
