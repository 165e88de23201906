/*
 * Bit flags that class a channel by axis (time, length or event) and by kind; values can be
 * combined, and EventField is both event field kinds together.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    [Flags]
    public enum HdChannelType
    {
        Unknown = 0,
        TimeAnalog = 1 << 0,
        TimeDigital = 1 << 1,
        TimeText = 1 << 2,
        Event = 1 << 3,
        LengthAnalog = 1 << 4,
        LengthDigital = 1 << 5,
        TimeVector = 1 << 6,
        LengthVector = 1 << 7,
        TimeCamera = 1 << 8,
        LengthCamera = 1 << 9,
        EventNumericField = 1 << 10,
        EventTextField = 1 << 11,
        EventField = EventNumericField | EventTextField,
    }
}
