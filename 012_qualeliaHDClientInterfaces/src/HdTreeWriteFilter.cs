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
    }
}
