namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Which aggregate the signal tree offers.
    /// </summary>
    public enum HdTreeAggregateOptions
    {
        Average,
        Minimum,
        Maximum,
        Compound,
        All,
    }
}
