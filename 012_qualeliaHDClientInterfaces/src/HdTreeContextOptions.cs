using System;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Bit flags; All sets all eight low bits, including bits not named here.
    /// </summary>
    [Flags]
    public enum HdTreeContextOptions
    {
        None = 0,
        Allow = 1 << 0,
        ItemSubsignals = 1 << 1,
        ItemDiagnosticSignals = 1 << 2,
        ItemAttachSignals = 1 << 3,
        All = 0xFF,
    }
}
