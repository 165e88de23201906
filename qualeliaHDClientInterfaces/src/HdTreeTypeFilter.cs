using System;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Bit flags for store types; AllNonDiagnostic leaves out Diagnostic.
    /// </summary>
    [Flags]
    public enum HdTreeTypeFilter
    {
        None = 0,
        Time = 1,
        Event = 2,
        Length = 4,
        Diagnostic = 8,
        AllNonDiagnostic = Time | Event | Length,
        All = Time | Event | Length | Diagnostic,
        /// <summary>
        /// Standard, aggregation and recording stores.
        /// </summary>
        StandardAggregationRecording = 1 << 4,
        /// <summary>
        /// Channels and logic channels of time stores.
        /// </summary>
        ChannelsAndLogicChannelsTime = 1 << 5,
    }
}
