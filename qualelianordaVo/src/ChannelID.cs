using System;
using System.Globalization;

namespace qualelia.nordaVo
{
    /// <summary>
    /// The x axis a channel's samples are spaced on. TIME, TimeAxis and Time name the same axis
    /// (the names of the different library versions), as do the length names.
    /// </summary>
    public enum XBaseType
    {
        DEFAULT = 0,
        Time = 1,
        Length = 2,
        StandardVirtual = 3,
        X4 = 4,
        TIME = Time,
        TimeAxis = Time,
        LENGTH = Length,
        LengthAxis = Length,
    }

    /// <summary>
    /// Value type of a channel's samples.
    /// </summary>
    public enum ChannelTypeEnum
    {
        Unknown,
        Digital,
        Real,
        Double,
        Int16,
        Int32,
        Int64,
        Text,
    }

    /// <summary>
    /// Identifies a channel: module and number in the module ("[3:7]"), optionally a sub channel
    /// ("[3:7.2]"). A negative module number marks an expression channel, numbered by
    /// ExpressionNumber. The tag ("max", "min") names a derived channel of the same signal.
    /// </summary>
    public class ChannelID
    {
        private int module;
        private int number;
        private int sub;
        private bool digital;
        private string tag;
        internal bool m_bSuppresTag;

        public ChannelID(int moduleNumber, int numberInModule, bool digital)
            : this(moduleNumber, numberInModule, -1, digital)
        {
        }

        public ChannelID(int moduleNumber, int numberInModule, int subNumber, bool digital)
        {
            module = moduleNumber;
            number = numberInModule;
            sub = subNumber;
            this.digital = digital;
        }

        public int ModuleNumber
        {
            get { return module; }
            set { module = value; }
        }

        public int NumberInModule
        {
            get { return number; }
        }

        public bool Digital
        {
            get { return digital; }
        }

        public bool Valid
        {
            get { return number >= 0; }
        }

        public bool IsExpression
        {
            get { return module < 0; }
        }

        public int ExpressionNumber
        {
            get { return IsExpression ? number : -1; }
        }

        public bool IsSubChannel
        {
            get { return sub >= 0; }
        }

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public override string ToString()
        {
            string text = IsSubChannel
                ? string.Format(CultureInfo.InvariantCulture, "[{0}:{1}.{2}]", module, number, sub)
                : string.Format(CultureInfo.InvariantCulture, "[{0}:{1}]", module, number);
            if (!m_bSuppresTag && !string.IsNullOrEmpty(tag))
                text += "." + tag;
            return text;
        }

        internal static int Compare(ChannelID a, ChannelID b)
        {
            int result = a.module.CompareTo(b.module);
            if (result == 0)
                result = a.number.CompareTo(b.number);
            if (result == 0)
                result = a.sub.CompareTo(b.sub);
            if (result == 0)
                result = a.digital.CompareTo(b.digital);
            if (result == 0)
                result = string.CompareOrdinal(a.tag ?? string.Empty, b.tag ?? string.Empty);
            return result;
        }
    }
}
