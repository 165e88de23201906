using System.Runtime.Serialization;
using qualelia.HD.Common.Properties;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Represents the type of a signal (or events, which allows them to be unified into one type)
    /// </summary>
    [DataContract]
    public class LogicalType : Enumeration
    {
        /// <summary>
        /// Provides the readable form in the current language
        /// </summary>
        public override string ToString()
        {
            // Time and length variants share one readable name. Event (4) and any index outside
            // 0..10 give "?".
            switch (index)
            {
                case 0:
                case 5: return Resources.LogicalTypeAnalog;
                case 1:
                case 6: return Resources.LogicalTypeDigital;
                case 2:
                case 7: return Resources.LogicalTypeText;
                case 3:
                case 8: return Resources.LogicalTypeBitDec;
                case 9:
                case 10: return Resources.LogicalTypeCam;
                default: return "?";
            }
        }

        /// <summary>
        /// Each cast creates a new instance, so the same type can exist as distinct objects.
        /// IsCompatible therefore compares index values, not references.
        /// </summary>
        private LogicalType(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Convert an integer to a logical type. Use only in weel-defined places
        /// </summary>
        public static explicit operator LogicalType(int index)
        {
            // No range check is done. An unknown index shows as "?" and is compatible only with
            // the same index.
            return new LogicalType(index);
        }

        /// <summary>
        /// Defines analog time-dependant signals
        /// </summary>
        public static LogicalType TimeAnalog = new LogicalType(0);
        /// <summary>
        /// Defines digital time-dependant signals
        /// </summary>
        public static LogicalType TimeDigital = new LogicalType(1);
        /// <summary>
        /// Defines text/enumerated time-dependant signals
        /// </summary>
        public static LogicalType TimeText = new LogicalType(2);
        /// <summary>
        /// Defines bitmask/decimal time-dependant signals
        /// </summary>
        public static LogicalType TimeBitDec = new LogicalType(3);
        /// <summary>
        /// Defines events
        /// </summary>
        public static LogicalType Event = new LogicalType(4);
        /// <summary>
        /// Defines analog length-dependant signals
        /// </summary>
        public static LogicalType LengthAnalog = new LogicalType(5);
        /// <summary>
        /// Defines digital length-dependant signals
        /// </summary>
        public static LogicalType LengthDigital = new LogicalType(6);
        /// <summary>
        /// Defines text/enumerated length-dependant signals
        /// </summary>
        public static LogicalType LengthText = new LogicalType(7);
        /// <summary>
        /// Defines bitmask/decimal length-dependant signals
        /// </summary>
        public static LogicalType LengthBitDec = new LogicalType(8);
        /// <summary>
        /// Defines camera time-dependant signals
        /// </summary>
        public static LogicalType TimeCamera = new LogicalType(9);
        /// <summary>
        /// Defines camera length-dependant signals
        /// </summary>
        public static LogicalType LengthCamera = new LogicalType(10);

        /// <summary>
        /// Checks if two logical types are convertible into one another. Digital and bitdec dats can be convrted into the other
        /// </summary>
        /// <param name="other">the other type</param>
        /// <returns>true if convertible</returns>
        public bool IsCompatible(LogicalType other)
        {
            // A null type is never compatible.
            if (other == null)
            {
                return false;
            }
            // Digital (1) and BitDec (3) are interchangeable within the time family, and 6 and 8
            // within the length family. Time and length never mix, so TimeDigital against
            // LengthDigital is false.
            if (index == 1 || index == 3)
            {
                return (other.index == 1 || other.index == 3); // digital and bitdec
            }
            if (index == 6 || index == 8)
            {
                return (other.index == 6 || other.index == 8); // digital and bitdec length
            }
            return index == other.index;
        }
    }
}
