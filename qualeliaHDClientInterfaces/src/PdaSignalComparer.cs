/*
 * Sorts signals first by logical type, with text and BitDec types grouped under analog and
 * digital. Events then sort by name, and other signals by module, signal and subsignal numbers
 * parsed from the id, falling back to string order of the id when parsing fails. SetIdNrs stores
 * the parsed numbers on the signal, so later comparisons skip the parse.
 */
using System.Collections.Generic;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public class PdaSignalComparer : IComparer<HdReaderSignal>, IComparer<HdSegmentFileInfo.SignalInfo>
    {
        /// <summary>
        /// Maps TimeText and LengthText to the analog type, and TimeBitDec and LengthBitDec to the
        /// digital type, of the same axis so that each pair shares a sort slot.
        /// </summary>
        private int MapLogicalType(LogicalType type)
        {
            if(type == LogicalType.TimeText)
                return (int)LogicalType.TimeAnalog;
            else if(type == LogicalType.TimeBitDec)
                return (int)LogicalType.TimeDigital;
            else if(type == LogicalType.LengthText)
                return (int)LogicalType.LengthAnalog;
            else if(type == LogicalType.LengthBitDec)
                return (int)LogicalType.LengthDigital;
            else
                return (int)type;
        }

        /// <summary>
        /// Parses only when a number is still -1 and the id holds ':' or '.'; otherwise the stored
        /// numbers stand. Returns true only when all three are set.
        /// </summary>
        public static bool SetIdNrs(HdReaderSignal s)
        {
            if (s.IdModuleNr == -1 || s.IdSignalNr == -1 || s.IdSubSignalNr == -1)
            {
                try
                {
                    if (s.Id.Contains(":") || s.Id.Contains("."))
                    {
                        string[] splitted = s.Id.Split(new[] { ':', '.' });
                        splitted[0] = splitted[0].TrimStart(new[] { '[' });
                        splitted[splitted.Length - 1] = splitted[splitted.Length - 1].TrimEnd(new[] { ']' });
                        s.IdModuleNr = int.Parse(splitted[0]);
                        // Missing parts become 0: "[3:7]" gives module 3, signal 7 and subsignal
                        // 0.
                        s.IdSignalNr = splitted.Length > 1 ? int.Parse(splitted[1]) : 0;
                        s.IdSubSignalNr = splitted.Length > 2 ? int.Parse(splitted[2]) : 0;
                    }
                }
                catch
                {
                    // Any bad part marks all three as unparsed, so the comparer falls back to the
                    // id string.
                    s.IdModuleNr = -1;
                    s.IdSignalNr = -1;
                    s.IdSubSignalNr = -1;
                }
            }
            return s.IdModuleNr != -1 && s.IdSignalNr != -1 && s.IdSubSignalNr != -1;
        }

        public int Compare(HdReaderSignal x, HdReaderSignal y)
        {
            // compare by type first
            int tx = MapLogicalType(x.Type);
            int ty = MapLogicalType(y.Type);
            if (tx != ty)
                return tx.CompareTo(ty);
            // Events skip the id order and sort by their text name.
            if (x.Type == LogicalType.Event)
                return x.Text.Name.CompareTo(y.Text.Name);
            // then compare by module/signal/subsignal
            if (SetIdNrs(x) && SetIdNrs(y))
            {
                if (x.IdModuleNr != y.IdModuleNr)
                    return x.IdModuleNr.CompareTo(y.IdModuleNr);
                else if (x.IdSignalNr != y.IdSignalNr)
                    return x.IdSignalNr.CompareTo(y.IdSignalNr);
                else
                    return x.IdSubSignalNr.CompareTo(y.IdSubSignalNr);
            }
            else
                return x.Id.CompareTo(y.Id);
        }

        /// <summary>
        /// Parses module and signal only, and does so on every call; an id with fewer than two
        /// parts, or a part that is not a number, throws and lands in the string fallback. For
        /// example, "[2:5]" gives 2 and 5.
        /// </summary>
        public int Compare(HdSegmentFileInfo.SignalInfo x, HdSegmentFileInfo.SignalInfo y)
        {
            // compare by type first
            int tx = MapLogicalType(x.Type);
            int ty = MapLogicalType(y.Type);
            if (tx != ty)
                return tx.CompareTo(ty);
            if (x.Type == LogicalType.Event)
                return x.Text.Name.CompareTo(y.Text.Name);
            // then compare by module/signal
            try
            {
                string[] columnId_x = x.SignalId.Split(new[] { ':', '.' });
                string[] columnId_y = y.SignalId.Split(new[] { ':', '.' });
                columnId_x[0] = columnId_x[0].TrimStart(new[] { '[' });
                columnId_x[1] = columnId_x[1].TrimEnd(new[] { ']' });
                columnId_y[0] = columnId_y[0].TrimStart(new[] { '[' });
                columnId_y[1] = columnId_y[1].TrimEnd(new[] { ']' });

                // module
                int module_x = int.Parse(columnId_x[0]);
                int module_y = int.Parse(columnId_y[0]);
                if (module_x != module_y)
                    return module_x.CompareTo(module_y);

                // signal
                int signal_x = int.Parse(columnId_x[1]);
                int signal_y = int.Parse(columnId_y[1]);
                return signal_x.CompareTo(signal_y);
            }
            catch
            {
                // unparseable id? fall back to default string comparison
            }
            // Reached after any parse failure above.
            return x.SignalId.CompareTo(y.SignalId);
        }
    }
}
