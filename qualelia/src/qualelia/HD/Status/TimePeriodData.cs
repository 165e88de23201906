/*
 * Display copy of a TimePeriod whose start and end times are converted to local time; a missing
 * end time stays null.
 */
using System;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    class TimePeriodData
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public DateTimeOffset StartTime { get; }
        public DateTimeOffset? EndTime { get; }

        public TimePeriodData(TimePeriod tp)
        {
            Id = tp.Id;
            Name = tp.Name;
            StartTime = tp.StartTime.ToLocalTime();
            DateTime? tmp = tp.EndTime;
            EndTime = tmp?.ToLocalTime();
        }
    }
}
