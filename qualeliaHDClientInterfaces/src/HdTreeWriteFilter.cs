namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Which stores are listed by their write status.
    /// </summary>
    public enum HdTreeWriteFilter
    {
        All,
        Active,
        Inactive,
        LastConfigured,
        /// <summary>
        /// Stores as a reader sees them.
        /// </summary>
        ReaderMode,
        /// <summary>
        /// No filter (same as All).
        /// </summary>
        None = All,
    }
}
