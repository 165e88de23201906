namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Result of ConnectEx; only Connected means the connection was made.
    /// </summary>
    public enum HdConnectResult
    {
        Connected,
        ConnectionFailure,
        AbortedByUser,
        ConnectionRefused,
        // names the callers use for the same results
        Success = Connected,
        OK = Connected,
        Failed = ConnectionFailure,
        Cancelled = AbortedByUser,
        Denied = ConnectionRefused,
    }
}
