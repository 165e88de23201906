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
        /// <summary>
        /// Only the aggregate asked for, no substitute. This and the values below combine with |.
        /// </summary>
        Exact = 1 << 3,
        /// <summary>
        /// Aggregate names displayed as version 5 did.
        /// </summary>
        DisplayV5 = 1 << 4,
        /// <summary>
        /// The aggregation signals are listed as well.
        /// </summary>
        IncludeAggregationSignals = 1 << 5,
    }
}
