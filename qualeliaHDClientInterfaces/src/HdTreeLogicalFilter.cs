/*
 * Bit flags that select which kinds of signals a signal tree lists; values combine with |.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    [Flags]
    public enum HdTreeLogicalFilter
    {
        None = 0,
        Analog = 1 << 0,
        Digital = 1 << 1,
        Text = 1 << 2,
        Event = 1 << 3,
        Camera = 1 << 4,
        Vector = 1 << 5,
        Annotation = 1 << 6,
        EventNumericField = 1 << 7,
        EventTextField = 1 << 8,
        Level = 1 << 9,
        TimePeriod = 1 << 10,
        Dynamic = 1 << 11,
        Length = 1 << 12,
        All = Analog | Digital | Text | Event | Camera | Vector | Annotation | EventNumericField | EventTextField | Level | TimePeriod | Dynamic | Length,
        /// <summary>
        /// All and AllAvailable hold the same bits, and neither includes ExcludePyramidReduced,
        /// which must be added with | to take effect.
        /// </summary>
        AllAvailable = All,
        /// <summary>
        /// Leaves out the signals of reduced pyramid levels.
        /// </summary>
        ExcludePyramidReduced = 1 << 13,
    }
}
