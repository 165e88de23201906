namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Flags-like values: All equals Min | Max.
    /// </summary>
    public enum HdTimeAggregate
    {
        None = 0,
        Min = 1,
        Max = 2,
        All = 3,
        /// <summary>
        /// Average over each time base interval.
        /// </summary>
        AggAvg = 4,
    }
}
