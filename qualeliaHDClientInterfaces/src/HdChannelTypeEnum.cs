/*
 * Predicates that test whether a channel type belongs to a group by masking its bits. A combined
 * value answers true when any one of its flags falls in the group, so one value can pass several
 * tests, and Unknown passes none.
 */
namespace qualelia.HD.Client.Interfaces
{
    public static class HdChannelTypeEnum
    {
        public static bool IsTime(HdChannelType type)
        {
            // The time group also takes both event field kinds but not the plain Event flag, so
            // IsTime(Event) is false while IsTime(EventTextField) is true.
            const HdChannelType timeMask = HdChannelType.TimeAnalog | HdChannelType.TimeDigital | HdChannelType.TimeText | HdChannelType.TimeVector | HdChannelType.TimeCamera | HdChannelType.EventNumericField | HdChannelType.EventTextField;
            return (type & timeMask) != 0;
        }

        /// <summary>
        /// Example: LengthVector is true here and also in IsVector.
        /// </summary>
        public static bool IsLength(HdChannelType type)
        {
            const HdChannelType lengthMask = HdChannelType.LengthAnalog | HdChannelType.LengthDigital | HdChannelType.LengthVector | HdChannelType.LengthCamera;
            return (type & lengthMask) != 0;
        }

        public static bool IsAnalog(HdChannelType type)
        {
            const HdChannelType analogMask = HdChannelType.TimeAnalog | HdChannelType.LengthAnalog;
            return (type & analogMask) != 0;
        }
        
        public static bool IsDigital(HdChannelType type)
        {
            const HdChannelType digitalMask = HdChannelType.TimeDigital | HdChannelType.LengthDigital;
            return (type & digitalMask) != 0;
        }
        
        public static bool IsVector(HdChannelType type)
        {
            const HdChannelType vectorMask = HdChannelType.TimeVector | HdChannelType.LengthVector;
            return (type & vectorMask) != 0;
        }

        public static bool IsCamera(HdChannelType type)
        {
            const HdChannelType cameraMask = HdChannelType.TimeCamera | HdChannelType.LengthCamera;
            return (type & cameraMask) != 0;
        }
    }
}
