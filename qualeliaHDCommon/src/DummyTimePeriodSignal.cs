/*
 * Provides a placeholder time-period signal whose text carries only its name, with the other three
 * text parts empty.
 */
using System;

namespace qualelia.HD.Common
{
    public class DummyTimePeriodSignal : HdReaderSignal
    {
        private readonly HdSegmentText text;

        /// <summary>
        /// Passes true, true, false to the base, so the placeholder is active and last-configured
        /// but not attached.
        /// </summary>
        public DummyTimePeriodSignal(String name)
            : base(name, true, true, false)
        {
            this.text = new HdSegmentText(name, "", "", "");
        }

        public override LogicalType Type
        {
            get
            {
                return LogicalType.TimePeriod;
            }
        }

        public override HdSegmentText Text
        {
            get
            {
                return this.text;
            }
        }
    }
}
