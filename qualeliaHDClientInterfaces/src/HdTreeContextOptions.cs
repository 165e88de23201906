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
        Refresh = 1 << 4,
        CopyText = 1 << 5,
        BackupInfo = 1 << 6,
        /// <summary>
        /// Items the owner adds itself (AddCustomNode).
        /// </summary>
        Custom = 1 << 7,
        /// <summary>
        /// Context menu allowed, with its standard items.
        /// </summary>
        Default = Allow,
        All = 0xFF,
    }
}
