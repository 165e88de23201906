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
    }
}
