/*
 * Works out when backups run. An abstract trigger holds an id, a name, an enabled flag and a UTC
 * start moment. Four trigger kinds compute the next run after a given time: every so many hours,
 * every so many days, on chosen weekdays every so many weeks, or on chosen days or
 * weekday-and-week slots of chosen months. Hourly counts in UTC ticks; the other three convert to
 * local time so a run keeps its local time of day, then convert back to UTC. BackupTaskSchedule
 * pairs triggers with tasks by list index and picks the earliest next run across all enabled,
 * valid triggers. Triggers, tasks and schedules round-trip through XML, with a numeric Type
 * element choosing which trigger class to build.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    #region Trigger : Abstract
    /// <summary>
    /// Trigger abstract base class
    /// </summary>
    [DataContract]
    [KnownType(typeof(BackupTriggerHourly))]
    [KnownType(typeof(BackupTriggerDaily))]
    [KnownType(typeof(BackupTriggerWeekly))]
    [KnownType(typeof(BackupTriggerMonthly))]
    public abstract class BackupTrigger : IEquatable<BackupTrigger>
    {
        /// <summary />
        [DataMember] private Guid id;
        /// <summary />
        [DataMember] private string name;
        /// <summary />
        [DataMember] private bool disabled;
        /// <summary />
        [DataMember] private DateTime start;

        /// <summary>
        /// Check if trigger is valid
        /// </summary>
        public abstract bool IsValid();
        /// <summary>
        /// Calculate next trigger time
        /// </summary>
        public abstract DateTime Calculate(DateTime from);
        /// <summary />
        protected BackupTrigger()
        {
            // A new trigger gets a fresh id and an empty name, and it starts enabled.
            id = Guid.NewGuid();
            name = String.Empty;
            disabled = false;
            DateTime now = DateTime.Now.Date;
            // DateTime.Now.Date is already midnight, so subtracting its TimeOfDay changes nothing
            // and adding eight hours gives 08:00 local today. ToUniversalTime then stores that
            // moment as UTC, e.g. 06:00 UTC on a machine two hours ahead of UTC.
            start = (now - now.TimeOfDay + TimeSpan.FromHours(8)).ToUniversalTime();
        }
        /// <summary>
        /// Clone instance
        /// </summary>
        public BackupTrigger Clone()
        {
            // Clones by writing this trigger to an in-memory XML stream and reading it back. The
            // copy therefore keeps the same id and carries only what SaveToXml writes. Any failure
            // is swallowed and null is returned.
            BackupTrigger clone = null;
            try
            {
                using (Stream ms = new MemoryStream())
                {   // save to xml writer and load
                    using (XmlTextWriter xw = new XmlTextWriter(ms, Encoding.UTF8))
                    {
                        SaveToXml(xw, true);
                        xw.Flush();
                        // The stream is rewound after flushing so XmlDocument.Load reads from the
                        // start of what was just written.
                        ms.Position = 0;
                        XmlDocument doc = new XmlDocument();
                        doc.Load(ms);
                        // The Trigger element is found with a descendant search and passed with
                        // outerTag false, because it already is the element holding the fields.
                        clone = LoadFromXml(doc.SelectSingleNode("descendant::Trigger"),false);
                    }
                }
            }
            catch
            {   // ignore error
            }
            return clone;
        }
        /// <summary>
        /// Check for equal
        /// </summary>
        public virtual bool Equals(BackupTrigger other)
        {
            if (other == null) return false;
            // Only name and start are compared here; id and the enabled flag are ignored, so a
            // clone or a disabled copy still counts as equal. Subclasses add their own fields on
            // top.
            return name == other.name && start == other.start;
        }
        /// <summary>
        /// Id
        /// </summary>
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Name (label)
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// UTC start timestamp
        /// </summary>
        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }
        /// <summary>
        /// True if trigger is enabled, false otherwise
        /// </summary>
        public bool Enabled
        {
            // Stored inverted as disabled, so the field's default value false means enabled.
            get { return !disabled; }
            set { disabled = !value; }
        }
        /// <summary>
        /// Save to xml node
        /// </summary>
        public virtual void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            // Only opens the Trigger element and writes the common fields. Every subclass override
            // calls this first, appends its own fields and then closes the element, so this method
            // alone leaves the element open.
            if (outerTag) xmlOut.WriteStartElement("Trigger");
            // The type code 0 to 3 written here is what LoadFromXml switches on to pick the class.
            int type = -1;
            if (this is BackupTriggerHourly) type = 0;
            else if (this is BackupTriggerDaily) type = 1;
            else if (this is BackupTriggerWeekly) type = 2;
            else if (this is BackupTriggerMonthly) type = 3;
            XmlHelper.AddElement(xmlOut, "Type", type);
            XmlHelper.AddElement(xmlOut, "Id", id.ToString());
            XmlHelper.AddElement(xmlOut, "Name", name);
            XmlHelper.AddElement(xmlOut, "Disabled", disabled);
            // Start is saved as raw ticks; its kind is not written and is set to UTC on load.
            XmlHelper.AddElement(xmlOut, "Start", start.Ticks);
        }
        /// <summary>
        /// Load from node
        /// </summary>
        protected virtual void InternalLoadFromXml(XmlNode xmlIn)
        {
            // Each value falls back to the current field when its element is missing, so a partial
            // node keeps the constructor's defaults, including the freshly generated id.
            id = new Guid(XmlHelper.LoadElementString(xmlIn, "Id", id.ToString()));
            name = XmlHelper.LoadElementString(xmlIn, "Name", name);
            disabled = XmlHelper.LoadElementBool(xmlIn, "Disabled", disabled);
            long ticks = XmlHelper.LoadElementLong(xmlIn, "Start", start.Ticks);
            // Ticks are clamped into the range bounded by DateTime.MinValue and MaxValue converted
            // to UTC, so an out-of-range number in the file cannot make the DateTime constructor
            // throw.
            ticks = Math.Max(DateTime.MinValue.ToUniversalTime().Ticks,
                    Math.Min(DateTime.MaxValue.ToUniversalTime().Ticks, ticks));
            start = new DateTime(ticks, DateTimeKind.Utc);
        }
        /// <summary>
        /// Create from xml node
        /// </summary>
        public static BackupTrigger LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            if (outerTag) xmlIn = xmlIn["Trigger"];
            BackupTrigger trigger = null;
            // A missing or unknown Type leaves trigger null, and null is returned without reading
            // any fields.
            switch (XmlHelper.LoadElementInt(xmlIn, "Type", -1))
            {
                case 0:
                    trigger = new BackupTriggerHourly();
                    break;
                case 1:
                    trigger = new BackupTriggerDaily();
                    break;
                case 2:
                    trigger = new BackupTriggerWeekly();
                    break;
                case 3:
                    trigger = new BackupTriggerMonthly();
                    break;
            }
            if (trigger != null)
            {
                // InternalLoadFromXml is virtual, so this fills the base fields and then those of
                // the chosen subclass.
                trigger.InternalLoadFromXml(xmlIn);
            }
            return trigger;
        }
        /// <summary>
        /// Calculate next task time from UTC ticks
        /// </summary>
        /// <returns>UTC ticks</returns>
        public long Calculate(long utcTicks)
        {
            // The ticks are taken as UTC and only the ticks of the result are returned, letting
            // callers work purely in long values.
            return Calculate(new DateTime(utcTicks, DateTimeKind.Utc)).Ticks;
        }
    }
    #endregion

    #region Trigger
    /// <summary>
    /// Periodical trigger
    /// </summary>
    [DataContract]
    public class BackupTriggerHourly : BackupTrigger, IEquatable<BackupTriggerHourly>
    {
        /// <summary>
        /// Period in hours (1.. int.MaxValue)
        /// </summary>
        [DataMember] public int Period;
        /// <summary />
        public BackupTriggerHourly()
        {
            // Period starts at 1 so a new hourly trigger is already valid.
            Period = 1;
        }
        /// <summary />
        public override bool Equals(BackupTrigger other)
        {
            return Equals(other as BackupTriggerHourly);
        }
        /// <summary />
        public bool Equals(BackupTriggerHourly other)
        {
            if (other == null) return false;
            return base.Equals(other) && Period == other.Period;
        }
        /// <summary />
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            base.SaveToXml(xmlOut, outerTag);
            XmlHelper.AddElement(xmlOut, "Period", Period);
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary />
        protected override void InternalLoadFromXml(XmlNode xmlIn)
        {
            base.InternalLoadFromXml(xmlIn);
            Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
        }
        /// <summary />
        public override bool IsValid()
        {
            return Period > 0;
        }
        /// <summary />
        public override DateTime Calculate(DateTime from)
        {
            // An invalid trigger throws instead of returning a time; BackupTaskSchedule.Calculate
            // checks IsValid before calling.
            if (!IsValid()) throw new InvalidOperationException();
            // n counts whole periods from Start to from. With Start 08:00, Period 3 and from
            // 10:30, 2.5 / 3 floors to 0 and the result is 11:00. With from exactly 11:00, n is 1
            // and the result is 14:00, so the result is always strictly after from.
            long n = (long)Math.Floor((from.Ticks - Start.Ticks) / (double)TimeSpan.FromHours(Period).Ticks);
            // Any from before Start collapses to -1, so the first run is Start itself. For
            // example, from 10 hours early gives -3.33, floored to -4, clamped to -1, then
            // incremented to 0.
            if (n < -1) n = -1;
            return Start.AddHours((++n) * Period);
        }
    }
    /// <summary>
    /// Daily trigger
    /// </summary>
    [DataContract]
    public class BackupTriggerDaily : BackupTrigger, IEquatable<BackupTriggerDaily>
    {
        /// <summary>
        /// Period in days (1.. int.MaxValue)
        /// </summary>
        [DataMember] public int Period;
        /// <summary />
        public BackupTriggerDaily()
        {
            Period = 1;
        }
        /// <summary />
        public override bool Equals(BackupTrigger other)
        {
            return Equals(other as BackupTriggerDaily);
        }
        /// <summary />
        public bool Equals(BackupTriggerDaily other)
        {
            if (other == null) return false;
            return base.Equals(other) && Period == other.Period;
        }
        /// <summary />
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            base.SaveToXml(xmlOut, outerTag);
            XmlHelper.AddElement(xmlOut, "Period", Period);
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary />
        protected override void InternalLoadFromXml(XmlNode xmlIn)
        {
            base.InternalLoadFromXml(xmlIn);
            Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
        }
        /// <summary />
        public override bool IsValid()
        {
            return Period > 0;
        }
        /// <summary />
        public override DateTime Calculate(DateTime from)
        {
            if (!IsValid()) throw new InvalidOperationException();
            // Counting days in local time keeps the local time of day fixed across daylight-saving
            // changes, unlike Hourly, which counts plain UTC hours.
            DateTime dt0 = Start.ToLocalTime();
            from = from.ToLocalTime();
            // Uses the same floor-and-clamp count as the hourly trigger, in steps of Period days.
            // With Start Monday 08:00, Period 2 and from Wednesday 09:00, 2 days 1 hour over 2
            // days floors to 1, so the run is Friday 08:00.
            long n = (long)Math.Floor((from.Ticks - dt0.Ticks) / (double)TimeSpan.FromDays(Period).Ticks);
            if (n < -1) n = -1;
            return dt0.AddDays((++n) * Period).ToUniversalTime();
        }
    }
    /// <summary>
    /// Weekly trigger
    /// </summary>
    [DataContract]
    public class BackupTriggerWeekly : BackupTrigger, IEquatable<BackupTriggerWeekly>
    {
        /// <summary>
        /// Period in weeks (1.. int.MaxValue)
        /// </summary>
        [DataMember] public int Period;
        /// <summary>
        /// Selected days (bitmask of DayOfWeek, bit index = DayOfWeek value, Sunday = 1)
        /// </summary>
        [DataMember] public byte SelectedDays;
        /// <summary />
        public BackupTriggerWeekly()
        {
            Period = 1;
            // With no day selected IsValid is false until at least one day is set.
            SelectedDays = 0;
        }
        /// <summary>
        /// Check if day is selected
        /// </summary>
        public bool IsDaySelected(DayOfWeek day)
        {
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, so bits 0 to 6 are used; Monday plus
            // Friday gives 2 + 32 = 34.
            return (SelectedDays & (1 << (int)day)) != 0;
        }
        /// <summary>
        /// Select day
        /// </summary>
        public void SetDaySelected(DayOfWeek day,bool value)
        {
            if (value) SelectedDays |=  (byte)(1 << (int)day);
            else       SelectedDays &= (byte)~(1 << (int)day);
        }
        /// <summary />
        public override bool Equals(BackupTrigger other)
        {
            return Equals(other as BackupTriggerWeekly);
        }
        /// <summary />
        public bool Equals(BackupTriggerWeekly other)
        {
            if (other == null) return false;
            return base.Equals(other) && Period == other.Period
                   && SelectedDays == other.SelectedDays;
        }
        /// <summary />
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            base.SaveToXml(xmlOut, outerTag);
            XmlHelper.AddElement(xmlOut, "Period", Period);
            // The byte mask is written as an int and cast back to byte on load.
            XmlHelper.AddElement(xmlOut, "Days", (int)SelectedDays);
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary />
        protected override void InternalLoadFromXml(XmlNode xmlIn)
        {
            base.InternalLoadFromXml(xmlIn);
            Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
            SelectedDays = (byte)XmlHelper.LoadElementInt(xmlIn, "Days", SelectedDays);
        }
        /// <summary />
        public override bool IsValid()
        {
            return Period > 0 && SelectedDays > 0;
        }
        // returns the first day of the week that dt occurs in 
        private DateTime GetFirstDayOfWeek(DateTime dt)
        {
            // Walks back one day at a time to the current culture's first day of the week. The
            // time of day is kept, so the result still compares correctly with other values
            // carrying Start's time.
            DayOfWeek fdow = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
            while (dt.DayOfWeek != fdow) dt = dt.AddDays(-1);
            return dt;
        }
        // returns the last day of the week that dt occurs in 
        private DateTime GetLastDayOfWeek(DateTime dt)
        {
            DayOfWeek ldow = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
            // The last day is the one just before the culture's first day: Monday-first gives
            // Sunday, and Sunday-first gives (0 + 6) % 7 = 6, Saturday. The loop walks forward to
            // that day.
            int iLow = ((int)ldow + 6) % 7;
            while (dt.DayOfWeek != (DayOfWeek)iLow) dt = dt.AddDays(1);
            return dt;
        }


        /// <summary />
        public override DateTime Calculate(DateTime from)
        {
            if (!IsValid()) throw new InvalidOperationException();
            DateTime weekCalc;
            DateTime dtLast;
            DateTime dt0 = Start.ToLocalTime();
            from = from.ToLocalTime();
            // A from before Start counts as just before Start, so the first run is never before it.
            if (from < dt0) from = dt0.AddTicks(-1);
            // Checks whether the part of Start's week from Start to the week's end has any
            // selected day; if not, counting begins one week later.
            weekCalc = dt0;
            dtLast = GetLastDayOfWeek(weekCalc);
            bool foundSelected = false;
            while (weekCalc <= dtLast)
            {
                if (IsDaySelected(weekCalc.DayOfWeek))
                {   // first day found in initial week														
                    foundSelected = true;
                    break;
                }
                weekCalc = weekCalc.AddDays(1);
            }
            if (!foundSelected) dt0 = dt0.AddDays(7); // go to next week, start calculation there on first selected day

            // n counts whole Period-week blocks from dt0 to from. When Start's week has a selected
            // day, n is decremented so the increment below lands back on block n. Otherwise dt0
            // was already shifted a week and the increment moves one block further.
            long n = (long)Math.Floor((from.Ticks - dt0.Ticks) / (double)TimeSpan.FromDays(7 * Period).Ticks);
            if (foundSelected) n--;
            // first go to the needed week
            weekCalc = dt0.AddDays((++n) * 7 * Period);
            // Candidates cover the whole culture week of that block, so selected days earlier in
            // the week than Start's weekday are found too.
            weekCalc = GetFirstDayOfWeek(weekCalc);
            dtLast = GetLastDayOfWeek(weekCalc);
            while (weekCalc <= dtLast)
            {   // browse through days in the week
                // A day must be strictly after from and selected. In the example, that week's
                // Wednesday 08:00 is before from, so nothing is returned here.
                if (weekCalc > from && IsDaySelected(weekCalc.DayOfWeek))
                    return weekCalc.ToUniversalTime();
                weekCalc = weekCalc.AddDays(1);
            }
            // If nothing in that block qualified, the next Period block is tried; in the example
            // this returns Wednesday 08:00 of the third week.
            weekCalc = dt0.AddDays((++n) * 7 * Period);
            weekCalc = GetFirstDayOfWeek(weekCalc);
            dtLast = GetLastDayOfWeek(weekCalc);
            while (weekCalc <= dtLast)
            {   // browse through days in the week
                if (weekCalc > from && IsDaySelected(weekCalc.DayOfWeek))
                    return weekCalc.ToUniversalTime();
                weekCalc = weekCalc.AddDays(1);
            }
            // should never happen..
            throw new InvalidOperationException();
        }
    }
    /// <summary>
    /// Monthly trigger
    /// </summary>
    [DataContract]
    public class BackupTriggerMonthly : BackupTrigger, IEquatable<BackupTriggerMonthly>
    {
        /// <summary>
        /// Mode (0=days, 1=weeks)
        /// </summary>
        [DataMember] public byte Mode;
        /// <summary>
        /// Selected months (bitmask of Jan, Feb, ... Dec, (Lastmonth))
        /// </summary>
        [DataMember] public short SelectedMonths;
        /// <summary>
        /// Selected month days (bitmask of 1, 2, ..., 31, (lastday))
        /// </summary>
        [DataMember] public uint SelectedMonthDays;
        /// <summary>
        /// Selected week days (bitmask of DayOfWeek, bit index = DayOfWeek value, Sunday = 1)
        /// </summary>
        [DataMember] public byte SelectedWeekDays;
        /// <summary>
        /// Selected month weeks (bitmask of Week1, Week2, Week3, Week4, (Lastweek))
        /// </summary>
        [DataMember] public byte SelectedWeekNumbers;
        /// <summary />
        public BackupTriggerMonthly()
        {
            // All masks start empty, so a new monthly trigger is invalid until a month and either
            // days or week slots are chosen.
            Mode = 0;
            SelectedMonths = 0;
            SelectedMonthDays = 0;
            SelectedWeekDays = 0;
            SelectedWeekNumbers = 0;
        }
        /// <summary>
        /// True if days will be used
        /// </summary>
        public bool UseDays
        {
            // UseDays and UseWeeks are two views of Mode; setting either one to false switches to
            // the other mode.
            get { return Mode == 0; }
            set { Mode = (byte)(value ? 0 : 1); }
        }
        /// <summary>
        /// True if weeks will be used
        /// </summary>
        public bool UseWeeks
        {
            get { return Mode == 1; }
            set { Mode = (byte)(value ? 1 : 0); }
        }
        /// <summary>
        /// Check if month is selected (index = 1..Dec or 13 for LastMonth)
        /// </summary>
        public bool IsMonthSelected(int index)
        {
            if (index < 1 || index > 13) throw new IndexOutOfRangeException();
            // Index 1 maps to bit 0, so January is bit 0 and index 13 is bit 12.
            return (SelectedMonths & (1 << --index)) != 0;
        }
        /// <summary>
        /// Select/deselect month (index = 1..Dec or 13 for LastMonth)
        /// </summary>
        public void SetMonthSelected(int index,bool value)
        {
            if (index < 1 || index > 13) throw new IndexOutOfRangeException();
            if (value) SelectedMonths |= (short)(1 << (--index));
            else       SelectedMonths &= (short)~(1 << (--index));
        }
        /// <summary>
        /// Check if monthday is selected (index = 1..31 or 32 for LastMonthDay)
        /// </summary>
        public bool IsMonthDaySelected(int index)
        {
            if (index < 1 || index > 32) throw new IndexOutOfRangeException();
            // Day 1 is bit 0, and the last-day flag, index 32, is bit 31, the top bit of the uint.
            return (SelectedMonthDays & (1UL << --index)) != 0;
        }
        /// <summary>
        /// Select/deselect monthday (index = 1..31 or 32 for LastMonthDay)
        /// </summary>
        public void SetMonthDaySelected(int index,bool value)
        {
            if (index < 1 || index > 32) throw new IndexOutOfRangeException();
            if (value) SelectedMonthDays |= (uint)(1 << (--index));
            else       SelectedMonthDays &= (uint)~(1 << (--index));
        }
        /// <summary>
        /// Check if weekday is selected
        /// </summary>
        public bool IsWeekDaySelected(DayOfWeek day)
        {
            return (SelectedWeekDays & (1 << (int)day)) != 0;
        }
        /// <summary>
        /// Select/deselect weekday
        /// </summary>
        public void SetWeekDaySelected(DayOfWeek day,bool value)
        {
            if (value) SelectedWeekDays |=  (byte)(1 << (int)day);
            else       SelectedWeekDays &= (byte)~(1 << (int)day);
        }
        /// <summary>
        /// Check if week number is selected (index = 1..4 or 5 for LastWeek)
        /// </summary>
        public bool IsWeekNumberSelected(int index)
        {
            if (index < 1 || index > 5) throw new IndexOutOfRangeException();
            // Weeks 1 to 4 are bits 0 to 3, and the last-week flag, index 5, is bit 4.
            return (SelectedWeekNumbers & (1 << --index)) != 0;
        }
        /// <summary>
        /// Select/deselect week number (index = 1..4 or 5 for LastWeek)
        /// </summary>
        public void SetWeekNumberSelected(int index,bool value)
        {
            if (index < 1 || index > 5) throw new IndexOutOfRangeException();
            if (value) SelectedWeekNumbers |= (byte)(1 << (--index));
            else       SelectedWeekNumbers &= (byte)~(1 << (--index));
        }
        /// <summary />
        public override bool Equals(BackupTrigger other)
        {
            return Equals(other as BackupTriggerMonthly);
        }
        /// <summary />
        public bool Equals(BackupTriggerMonthly other)
        {
            if (other == null) return false;
            return base.Equals(other) && Mode == other.Mode 
                   && SelectedMonths == other.SelectedMonths
                   && SelectedMonthDays == other.SelectedMonthDays
                   && SelectedWeekDays == other.SelectedWeekDays
                   && SelectedWeekNumbers == other.SelectedWeekNumbers;
        }
        /// <summary />
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            base.SaveToXml(xmlOut, outerTag);
            XmlHelper.AddElement(xmlOut, "Mode", (int)Mode);
            XmlHelper.AddElement(xmlOut, "Months", (int)SelectedMonths);
            // MonthDays is written as a long so its top bit, the last-day flag, is stored as a
            // positive number.
            XmlHelper.AddElement(xmlOut, "MonthDays", (long)SelectedMonthDays);
            XmlHelper.AddElement(xmlOut, "WeekDays", (int)SelectedWeekDays);
            XmlHelper.AddElement(xmlOut, "WeekNumbers", (int)SelectedWeekNumbers);
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary />
        protected override void InternalLoadFromXml(XmlNode xmlIn)
        {
            base.InternalLoadFromXml(xmlIn);
            Mode = (byte)XmlHelper.LoadElementInt(xmlIn, "Mode", Mode);
            SelectedMonths = (short)XmlHelper.LoadElementInt(xmlIn, "Months", SelectedMonths);
            // It is read back as a double and cast to uint, so values across the whole uint range
            // come back.
            SelectedMonthDays = (uint)XmlHelper.LoadElementDouble(xmlIn, "MonthDays", SelectedMonthDays);
            SelectedWeekDays = (byte)XmlHelper.LoadElementInt(xmlIn, "WeekDays", SelectedWeekDays);
            SelectedWeekNumbers = (byte)XmlHelper.LoadElementInt(xmlIn, "WeekNumbers", SelectedWeekNumbers);
        }
        /// <summary />
        public override bool IsValid()
        {
            // At least one month bit must be set. Day mode then needs some month day, and week
            // mode needs both a weekday and a week number; any other Mode is invalid.
            if (SelectedMonths <= 0) return false;
            if (Mode == 0) return SelectedMonthDays != 0;
            if (Mode == 1) return SelectedWeekDays > 0 && SelectedWeekNumbers > 0;
            return false;
        }
        /// <summary />
        public override DateTime Calculate(DateTime from)
        {
            if (!IsValid()) throw new InvalidOperationException();
            DateTime dt0 = Start.ToLocalTime();
            from = from.ToLocalTime();
            // The first candidate is from's date at Start's local time of day, never earlier than
            // Start, moved to the next day when not strictly after from. With Start 5 January
            // 08:00 and from 10 March 09:00, this gives 10 March 08:00, then 11 March 08:00.
            DateTime time = from - from.TimeOfDay + dt0.TimeOfDay;
            if (time < dt0) time = dt0;
            if (time <= from) time = time.AddDays(1);
            if (UseDays)
            {
                // Day mode searches at most one year ahead; if nothing matches in that span, the
                // method ends in the exception below.
                DateTime end = time.AddYears(1);
                for (; time <= end; )
                {
                    int dim = DateTime.DaysInMonth(time.Year, time.Month);
                    if (IsMonthSelected(time.Month))
                    {
                        // Days before the month's last day match only their own bit.
                        while (time.Day < dim)
                        {
                            if (IsMonthDaySelected(time.Day)) return time.ToUniversalTime();
                            time = time.AddDays(1);
                        }
                        // On the month's last day, either its own bit or the last-day flag
                        // matches: day 28 of a 28-day February fires for bit 28 or bit 32. Bits
                        // for days past the month's length are not matched in that month.
                        if (IsMonthDaySelected(time.Day) || IsMonthDaySelected(32)) return time.ToUniversalTime();
                        time = time.AddDays(1);
                    }
                    else
                    {
                        // Skips an unselected month in one step: from 11 March, 31 - 11 + 1 = 21
                        // days lands on 1 April.
                        time = time.AddDays(dim - time.Day + 1); // 1st day of next month
                    }
                }
            }
            else if (UseWeeks)
            {
                // Week mode scans at most fourteen months, starting with the current one.
                for (int i = 0; i <= 13; i++)
                {
                    int dim = DateTime.DaysInMonth(time.Year, time.Month);
                    DateTime end = time.AddDays(dim - time.Day); // last day of month
                    if (IsMonthSelected(time.Month))
                    {
                        while (time <= end)
                        {
                            // Weeks are fixed 7-day blocks counted from the 1st: days 1-7 are week
                            // 1, 8-14 week 2, and days 29-31 fall into week 5, which is left to
                            // the last-week step below.
                            int weekday = (time.Day - 1) / 7 + 1;
                            if (weekday > 4) break; // remaining days of month
                            if (IsWeekNumberSelected(weekday))
                            {
                                // Walks the rest of the current block, from the day's position in
                                // it up to its 7th day, and returns the first day whose weekday is
                                // selected; day 10 starts at position 3.
                                for (int j = time.Day - (weekday - 1) * 7; j <= 7; j++)
                                {
                                    if (IsWeekDaySelected(time.DayOfWeek)) return time.ToUniversalTime();
                                    time = time.AddDays(1);
                                }
                            }
                            else
                            {   // go to next week
                                // Jumps to the first day of the next block: on day 10, in week 2,
                                // this adds 14 - 10 + 1 = 5 days, reaching day 15.
                                time = time.AddDays(weekday * 7 - time.Day + 1); // 1st day of next week
                            }
                        }
                        // Without the last-week flag the search moves on to the 1st of the next
                        // month.
                        if (!IsWeekNumberSelected(5)) { time = end.AddDays(1); continue; }
                        // last week may be in the middle of this month or overlap to next month
                        DateTime lastWeek = end.AddDays(-6);
                        time = lastWeek > time ? lastWeek : time;
                        for (; time <= end; time = time.AddDays(1))
                        {
                            if (IsWeekDaySelected(time.DayOfWeek)) return time.ToUniversalTime();
                        }
                    }
                    else
                    {
                        // An unselected month is skipped to the 1st of the following month.
                        time = end.AddDays(1);
                    }
                }
            }
            // Reached when no run is found within the searched span; BackupTaskSchedule.Calculate
            // catches this and treats the trigger as having no next run.
            throw new InvalidOperationException();
        }
    }
    #endregion

    #region Schedule
    /// <summary>
    /// Schedule of tasks
    /// </summary>
    public class BackupTaskSchedule : IEquatable<BackupTaskSchedule>
    {
        /// <summary />
        private readonly List<BackupTask> tasks;
        /// <summary />
        private readonly List<BackupTrigger> triggers;

        /// <summary />
        public BackupTaskSchedule()
        {
            tasks = new List<BackupTask>();
            triggers = new List<BackupTrigger>();
        }
        /// <summary />
        public BackupTaskSchedule(List<BackupTrigger> triggers,List<BackupTask> tasks)
        {
            // The given lists are copied into new lists, so adding or removing entries in them
            // later does not change the schedule; the trigger and task objects themselves are
            // shared.
            this.tasks = new List<BackupTask>(tasks);
            this.triggers = new List<BackupTrigger>(triggers);
        }
        /// <summary>
        /// Get tasks
        /// </summary>
        public List<BackupTask> Tasks
        {
            // The live list is returned, so callers edit the schedule through it; entries at the
            // same index in Tasks and Triggers belong together.
            get { return tasks; }
        }
        /// <summary>
        /// Get triggers
        /// </summary>
        public List<BackupTrigger> Triggers
        {
            get { return triggers; }
        }
        /// <summary>
        /// Clear tasks and triggers
        /// </summary>
        public void Clear()
        {
            tasks.Clear();
            triggers.Clear();
        }
        /// <summary>
        /// Calculate tasks to run after 'from'
        /// </summary>
        public bool Calculate(DateTime from,List<BackupTask> calcTasks,List<BackupTrigger>calcTriggers,out DateTime calcStamp)
        {
            // DateTime.MaxValue doubles as the marker for "no next run", both here and in each
            // slot of next.
            calcStamp = DateTime.MaxValue;
            DateTime[] next = new DateTime[triggers.Count];
            for (int i = 0;i<triggers.Count;i++)
            {
                next[i] = DateTime.MaxValue;
                try
                {
                    // Disabled or invalid triggers, and a from of DateTime.MaxValue, keep
                    // MaxValue; an exception from a trigger's Calculate is swallowed with the same
                    // effect.
                    if (triggers[i].Enabled && triggers[i].IsValid() && from!=DateTime.MaxValue)
                        next[i] = triggers[i].Calculate(from);
                }
                catch
                {
                    // ignore error
                }
                // After the loop, calcStamp holds the earliest next time across all triggers.
                if (next[i] < calcStamp) calcStamp = next[i];
            }
            for (int i = 0;i<triggers.Count;i++)
            {
                // Every trigger tied at that earliest time is reported along with the task at the
                // same index. Results are appended to the caller's lists, which are not cleared
                // here. With triggers due at 10:00, 09:00 and 09:00, the second and third pairs
                // are added and calcStamp is 09:00.
                if (next[i] == calcStamp)
                {
                    calcTasks.Add(tasks[i]);
                    calcTriggers.Add(triggers[i]);
                }
            }
            // False means no trigger has a next run, and calcStamp is then DateTime.MaxValue.
            return calcStamp != DateTime.MaxValue;
        }

        /// <summary />
        public bool Equals(BackupTaskSchedule other)
        {
            try
            {
                // Both lists must match in length and element by element in order, and trigger
                // equality ignores ids and the enabled flag. A null other throws inside the try
                // and yields false.
                if (triggers.Count != other.triggers.Count || tasks.Count != other.tasks.Count)
                    return false;
                for (int i = 0; i < triggers.Count; i++)
                {
                    if (!triggers[i].Equals(other.triggers[i])) return false;
                }
                for (int i = 0; i < tasks.Count; i++)
                {
                    if (!tasks[i].Equals(other.tasks[i])) return false;
                }
                return true;
            }
            catch
            {   // ignore error
            }
            return false;
        }

        /// <summary>
        /// Save to xml node
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag) xmlOut.WriteStartElement("Schedule");
            // All triggers are written before all tasks. LoadFromXml reads each group in document
            // order, which keeps the index pairing intact.
            foreach (BackupTrigger trigger in triggers)
                trigger.SaveToXml(xmlOut, true);
            foreach (BackupTask task in tasks)
                task.SaveToXml(xmlOut, true);
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary>
        /// Load from xml node
        /// </summary>
        public static BackupTaskSchedule LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            BackupTaskSchedule s = new BackupTaskSchedule();
            if (outerTag) xmlIn = xmlIn["Schedule"];
            // Each Trigger element is read with outerTag false because it already is the trigger's
            // element; a trigger with an unknown Type is added as null.
            foreach (XmlNode n in xmlIn.SelectNodes("child::Trigger"))
                s.triggers.Add(BackupTrigger.LoadFromXml(n, false));
            foreach (XmlNode n in xmlIn.SelectNodes("child::Task"))
                s.tasks.Add(BackupTask.LoadFromXml(n, false));
            return s;
        }
    }
    #endregion
}
