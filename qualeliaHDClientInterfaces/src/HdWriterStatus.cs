namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Lifecycle state of a writer, reported through StatusChanged.
    /// </summary>
    public enum HdWriterStatus
    {
        Configuring,
        Open,
        Error,
        Closed,
        // names the callers use for an open writer that takes data
        Working = Open,
        Success = Open,
    }
}
