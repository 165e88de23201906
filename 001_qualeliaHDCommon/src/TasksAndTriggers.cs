using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace qualelia.HD.Common
{
	[DataContract]
	public class BackupType : Enumeration
	{
		private BackupType(int index)
		{
			this.index = index;
		}

		public static explicit operator BackupType(int index)
		{
			return new BackupType(index);
		}

		public static BackupType Hot = new BackupType(0); // a backup made by backuptool, i.e. without stopping the HD
		public static BackupType Cold = new BackupType(1); // a backup made without the backuptool, i.e. with stopping the HD
	}

	[DataContract]
	public class BackupTask : IEquatable<BackupTask>
	{
		[DataMember]
		public bool Manual; // indicates a manual backup task
		[DataMember]
		public UncPath UncPath; // local dir or unc path
		[DataMember]
		public BackupType Type;
		[DataMember]
		public TimeRangeUtc Range; // range of files to include, can be relative or absolute

		[DataMember]
		public List<string> StoreNames; // names of stores to backup

		[DataMember]
		public Bitrate DataCap; // zero is no limit
		[DataMember]
		public BackupTrigger FullTrigger; // if not null it is the trigger for full backups while this is a differential backup

		// cleanup options
		[DataMember]
		public int CleanMode; // bit 1 -> cleanup enabled, bit 2 -> use space limit, bit 3 -> use space required
		[DataMember]
		public int CleanSizeGb;
		[DataMember]
		public int CleanFreeGb;
		[DataMember]
		public int CleanTimeDays;
		[DataMember]
		public int CleanTimeMonths;
		[DataMember]
		public int CleanTimeYears;

		// constructor for a new task
		public BackupTask(bool manual)
		{
			this.Manual = manual;
			this.FullTrigger = null;
			Type = BackupType.Hot;
			DataCap = Bitrate.Zero;
			UncPath = new UncPath("");
			Range = TimeRangeUtc.Infinite;
			this.StoreNames = new List<string>();

			CleanMode = 2;
			CleanSizeGb = 100;
			CleanFreeGb = 100;
			CleanTimeDays = 0;
			CleanTimeMonths = 0;
			CleanTimeYears = 1;
		}

		// constructor for a new manual task with custom parameters
		public BackupTask(BackupType type, UncPath uncPath, TimeRangeUtc range)
		{
			this.Type = type;
			this.Range = range;
			UncPath = new UncPath(uncPath);

			this.Manual = true;
			this.FullTrigger = null;
			this.DataCap = Bitrate.Zero;
			this.StoreNames = new List<string>();

			CleanMode = 2;
			CleanSizeGb = 100;
			CleanFreeGb = 100;
			CleanTimeDays = 0;
			CleanTimeMonths = 0;
			CleanTimeYears = 1;
		}

		/// <summary>
		/// Any task with an infinite range counts as full, whether manual or not. A finite range
		/// makes a task either Custom (manual) or Differential (scheduled).
		/// </summary>
		public bool Full
		{
			get { return Range == TimeRangeUtc.Infinite; }
		}

		public bool Custom
		{
			get { return Manual && Range != TimeRangeUtc.Infinite; }
		}

		public bool Differential
		{
			get { return !Manual && Range != TimeRangeUtc.Infinite; }
		}

		public bool CleanupEnabled
		{
			// Bit 0 of CleanMode switches cleanup on. The default of 2 leaves cleanup off while
			// the space-limit bit is already set.
			get { return (CleanMode & 1) != 0; }
		}

		public bool Equals(BackupTask other)
		{
			if (other == null)
				return false;

			// Equality ignores StoreNames and the CleanTime fields, so tasks that differ only in
			// those count as equal.
			return (Manual == other.Manual) &&
				(Type == other.Type) &&
				(UncPath.Equals(other.UncPath)) &&
				(Range.Equals(other.Range)) &&
				(CleanMode == other.CleanMode) &&
				(CleanFreeGb == other.CleanFreeGb) &&
				(CleanSizeGb == other.CleanSizeGb) &&
				(DataCap == other.DataCap) &&
				(FullTrigger == null ? other.FullTrigger == null : FullTrigger.Equals(other.FullTrigger));
		}

		public void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			if (outerTag)
				xmlOut.WriteStartElement("Task");

			XmlHelper.AddElement(xmlOut, "Manual", Manual);

			XmlHelper.AddElement(xmlOut, "Dir", UncPath.Dir);
			XmlHelper.AddElement(xmlOut, "User", UncPath.User);
			XmlHelper.AddElement(xmlOut, "Pass", UncPath.Pass);

			XmlHelper.AddElement(xmlOut, "Type", (int)Type);

			XmlHelper.AddElement(xmlOut, "Start", Range.StartTicks);
			XmlHelper.AddElement(xmlOut, "Stop", Range.StopTicks);

			XmlHelper.AddElement(xmlOut, "DataCap", (double)DataCap.Bps);

			foreach (string s in StoreNames)
				XmlHelper.AddElement(xmlOut, "Store", s);

			if (FullTrigger != null)
			{
				xmlOut.WriteStartElement("FullTrigger");

				FullTrigger.SaveToXml(xmlOut, false);

				xmlOut.WriteEndElement();
			}

			// cleanup
			XmlHelper.AddElement(xmlOut, "CleanMode", CleanMode);
			XmlHelper.AddElement(xmlOut, "CleanSize", CleanSizeGb);
			XmlHelper.AddElement(xmlOut, "CleanFree", CleanFreeGb);
			XmlHelper.AddElement(xmlOut, "CleanTimeDays", CleanTimeDays);
			XmlHelper.AddElement(xmlOut, "CleanTimeMonths", CleanTimeMonths);
			XmlHelper.AddElement(xmlOut, "CleanTimeYears", CleanTimeYears);

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		public static BackupTask LoadFromXml(XmlNode xmlIn, bool outerTag)
		{
			// Starts from the defaults of a new task, so cleanup values absent from older XML keep
			// those defaults. Manual is then overwritten from the XML, with a default of false.
			BackupTask task = new BackupTask(true);

			if (outerTag)
				xmlIn = xmlIn["Task"];

			task.Manual = XmlHelper.LoadElementBool(xmlIn, "Manual", false);

			task.UncPath.Dir = XmlHelper.LoadElementString(xmlIn, "Dir", "");
			task.UncPath.User = XmlHelper.LoadElementString(xmlIn, "User", "");
			task.UncPath.Pass = XmlHelper.LoadElementString(xmlIn, "Pass", "");

			task.Type = (BackupType)XmlHelper.LoadElementInt(xmlIn, "Type", 0);

			// DataCap is stored as a double and narrowed to float here, so very large or precise
			// values can lose precision on a round trip.
			task.DataCap = new Bitrate((float)XmlHelper.LoadElementDouble(xmlIn, "DataCap", 0d));

			long start = XmlHelper.LoadElementLong(xmlIn, "Start", 0);
			long stop = XmlHelper.LoadElementLong(xmlIn, "Stop", 0);
			task.Range = new TimeRangeUtc(start, stop, true);

			foreach (XmlNode child in xmlIn.SelectNodes("child::Store"))
				task.StoreNames.Add(child.InnerText);

			XmlNode fullTriggerNode = xmlIn.SelectSingleNode("child::FullTrigger");
			// The nested trigger is written without its own Trigger element, so it is loaded with
			// outerTag false.
			task.FullTrigger = fullTriggerNode == null ? null : BackupTrigger.LoadFromXml(fullTriggerNode, false);

			task.CleanMode = XmlHelper.LoadElementInt(xmlIn, "CleanMode", task.CleanMode);
			task.CleanSizeGb = XmlHelper.LoadElementInt(xmlIn, "CleanSize", task.CleanSizeGb);
			task.CleanFreeGb = XmlHelper.LoadElementInt(xmlIn, "CleanFree", task.CleanFreeGb);
			task.CleanTimeDays = XmlHelper.LoadElementInt(xmlIn, "CleanTimeDays", task.CleanTimeDays);
			task.CleanTimeMonths = XmlHelper.LoadElementInt(xmlIn, "CleanTimeMonths", task.CleanTimeMonths);
			task.CleanTimeYears = XmlHelper.LoadElementInt(xmlIn, "CleanTimeYears", task.CleanTimeYears);

			return task;
		}

		/// <summary>
		/// Deep copy by a round trip through XML. Returns null if saving or loading throws, and
		/// copies only what SaveToXml writes.
		/// </summary>
		public BackupTask Clone()
		{
			BackupTask task = null;
			try
			{
				using (Stream stream = new MemoryStream())
				{
					using (XmlTextWriter xmlOut = new XmlTextWriter(stream, Encoding.UTF8))
					{
						SaveToXml(xmlOut, true);
						xmlOut.Flush();
						stream.Position = 0;

						XmlDocument settingsDoc = new XmlDocument();
						settingsDoc.Load(stream);

						// SaveToXml wrote an outer Task element, which is located here, so the
						// loader is called with outerTag false.
						task = BackupTask.LoadFromXml(settingsDoc.SelectSingleNode("descendant::Task"), false);
					}
				}
			}
			catch
			{
				//not necessary, task just and up as null
			}
			return task;
		}


	}

	// a complete result of a backup
	/// <summary>
	/// Contains a complete backup result with all the detailed messages.
	/// </summary>
	[DataContract]
	public class BackupResult
	{
		[DataMember]
		public BackupTask Task;
		[DataMember]
		public TimeRangeUtc Range; // the calculated range
		[DataMember]
		public string TriggerName;
		[DataMember]
		public List<HdValidationMessage> Messages;
		[DataMember]
		public List<HdValidationMessage> Summary; // additional messages printed as "summary" in the backup report

		// constructor for an xml Load
		private BackupResult()
		{
		}

		public BackupResult(string triggerName, BackupTask task, TimeRangeUtc range)
		{
			this.Task = task;
			this.Range = range;
			TriggerName = triggerName;
			Messages = new List<HdValidationMessage>();
			Summary = new List<HdValidationMessage>();
		}
		public BackupResult(string triggerName, BackupTask task, TimeRangeUtc range, List<HdValidationMessage> messages, List<HdValidationMessage> summary)
			: this(triggerName, task, range)
		{
			Messages = messages;
			Summary = summary;
		}

		public void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			if (outerTag)
				xmlOut.WriteStartElement("Result");

			Task.SaveToXml(xmlOut, true);
			XmlHelper.AddElement(xmlOut, "Trigger", TriggerName);
			XmlHelper.AddElement(xmlOut, "Start", Range.StartTicks);
			XmlHelper.AddElement(xmlOut, "Stop", Range.StopTicks);

			foreach (HdValidationMessage msg in Messages)
			{
				xmlOut.WriteStartElement("Msg");

				XmlHelper.AddElement(xmlOut, "Type", (int)msg.Type);
				XmlHelper.AddElement(xmlOut, "Text", msg.Text);

				xmlOut.WriteEndElement();
			}
			foreach (HdValidationMessage msg in Summary)
			{
				xmlOut.WriteStartElement("Res");

				XmlHelper.AddElement(xmlOut, "Type", (int)msg.Type);
				XmlHelper.AddElement(xmlOut, "Text", msg.Text);

				xmlOut.WriteEndElement();
			}

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		public static BackupResult LoadFromXml(XmlNode xmlIn, bool outerTag)
		{
			BackupResult result = new BackupResult();

			if (outerTag)
				xmlIn = xmlIn["Result"];

			// The task is stored inside its own Task element, hence outerTag true.
			result.Task = BackupTask.LoadFromXml(xmlIn, true);
			result.TriggerName = XmlHelper.LoadElementString(xmlIn, "Trigger", "");

			// Start and Stop are written as longs but read through double. Tick values above 2^53
			// can lose their lowest digits.
			long start = (long)XmlHelper.LoadElementDouble(xmlIn, "Start", 0);
			long stop = (long)XmlHelper.LoadElementDouble(xmlIn, "Stop", 0);
			result.Range = new TimeRangeUtc(start, stop, true);

			result.Messages = new List<HdValidationMessage>();
			foreach (XmlNode child in xmlIn.SelectNodes("child::Msg"))
			{
				HdValidationMessage msg = new HdValidationMessage((HdValidationType)XmlHelper.LoadElementInt(child, "Type", 0),
					 XmlHelper.LoadElementString(child, "Text", ""));
				result.Messages.Add(msg);
			}

			result.Summary = new List<HdValidationMessage>();
			foreach (XmlNode child in xmlIn.SelectNodes("child::Res"))
			{
				HdValidationMessage msg = new HdValidationMessage((HdValidationType)XmlHelper.LoadElementInt(child, "Type", 0),
					 XmlHelper.LoadElementString(child, "Text", ""));
				result.Summary.Add(msg);
			}

			return result;
		}
	}



	// an active task (backup is running)
	/// <summary>
	/// Contains a backup task that is currently running.
	/// </summary>
	[DataContract]
	public class BackupActive
	{
		[DataMember]
		public int TaskId; // this was the backup id in V1
		[DataMember]
		public float PctProgress;
		[DataMember]
		public DateTime EndTimeEstimation;
		[DataMember]
		public BackupResult Result; // result so far

		public BackupActive(int taskId, float pctProgress, DateTime endTimeEstimation, BackupResult result)
		{
			this.TaskId = taskId;
			this.Result = result;
			this.EndTimeEstimation = endTimeEstimation;
			this.PctProgress = pctProgress;
		}
	}

	[DataContract]
	[KnownType(typeof(BackupTriggerHourly))]
	[KnownType(typeof(BackupTriggerDaily))]
	[KnownType(typeof(BackupTriggerWeekly))]
	[KnownType(typeof(BackupTriggerMonthly))]
	public abstract class BackupTrigger : IEquatable<BackupTrigger>
	{
		[DataMember]
		private string name;
		[DataMember]
		private bool disabled; // remapped to/from Enabled
		[DataMember]
		private DateTime start;

		public abstract bool IsValid();

		public abstract DateTime Calculate(DateTime from); // parameter and result are in UTC

		protected BackupTrigger()
		{
			name = "";
			disabled = false;

			// use 8 o'clock today as the start time
			DateTime now = DateTime.Now;
			// Default start is 08:00 local time today, stored in UTC.
			start = (now - now.TimeOfDay + TimeSpan.FromHours(8d)).ToUniversalTime();
		}

		public BackupTrigger Clone()
		{
			BackupTrigger trigger = null;
			try
			{
				using (Stream stream = new MemoryStream())
				{
					using (XmlTextWriter xmlOut = new XmlTextWriter(stream, Encoding.UTF8))
					{
						SaveToXml(xmlOut, true);
						xmlOut.Flush();
						stream.Position = 0;

						XmlDocument settingsDoc = new XmlDocument();
						settingsDoc.Load(stream);

						// Reads the Trigger element written just above. A null result from
						// LoadFromXml is returned unchanged.
						trigger = BackupTrigger.LoadFromXml(settingsDoc.SelectSingleNode("descendant::Trigger"), false);
					}
				}
			}
			catch
			{
				//not necessary, trigger just and up as null
			}
			return trigger;
		}

		/// <summary>
		/// The enabled flag is not compared, so triggers that differ only in Enabled count as
		/// equal.
		/// </summary>
		public virtual bool Equals(BackupTrigger other)
		{
			return (other != null) && // must not be null
					 (name == other.name) && // must have same name
					 (start == other.start); // must have same start
		}

		#region Properties

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public DateTime Start
		{
			get { return start; }
			set { start = value; }
		}

		public bool Enabled
		{
			get { return !disabled; }
			set { disabled = !value; }
		}

		#endregion

		#region Save and load

		public virtual void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			if (outerTag)
				xmlOut.WriteStartElement("Trigger");

			// The numeric type written here must match the switch in LoadFromXml. An unknown
			// subclass writes -1 and loads back as null.
			int type = -1;
			if (this is BackupTriggerHourly) type = 0;
			else if (this is BackupTriggerDaily) type = 1;
			else if (this is BackupTriggerWeekly) type = 2;
			else if (this is BackupTriggerMonthly) type = 3;
			XmlHelper.AddElement(xmlOut, "Type", type);

			XmlHelper.AddElement(xmlOut, "Name", name);
			XmlHelper.AddElement(xmlOut, "Disabled", disabled);
			XmlHelper.AddElement(xmlOut, "Start", start.Ticks);
		}

		protected virtual void InternalLoadFromXml(XmlNode xmlIn)
		{
			// load

			name = XmlHelper.LoadElementString(xmlIn, "Name", name);
			disabled = XmlHelper.LoadElementBool(xmlIn, "Disabled", disabled);
			long startTicks = XmlHelper.LoadElementLong(xmlIn, "Start", start.Ticks);

			// clamp start to year 1..9999

			DateTime minDt = DateTime.MinValue; minDt = minDt.ToUniversalTime();
			long minTicks = minDt.Ticks;

			DateTime maxDt = DateTime.MaxValue; maxDt = maxDt.ToUniversalTime();
			long maxTicks = maxDt.Ticks;

			startTicks = Math.Max(minTicks, Math.Min(maxTicks, startTicks));
			start = new DateTime(startTicks, DateTimeKind.Utc);
		}

		public static BackupTrigger LoadFromXml(XmlNode xmlIn, bool outerTag)
		{
			if (outerTag)
				xmlIn = xmlIn["Trigger"];

			BackupTrigger trigger = null;
			// A missing or unknown Type yields null instead of an exception. Callers, including
			// Clone, must handle null.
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
				trigger.InternalLoadFromXml(xmlIn);

			return trigger;
		}

		public long Calculate(long utcTicks)
		{
			return Calculate(new DateTime(utcTicks, DateTimeKind.Utc)).Ticks;
		}

		#endregion

	}

	[DataContract]
	public class BackupTriggerHourly : BackupTrigger, IEquatable<BackupTriggerHourly>
	{
		[DataMember]
		public int Period; // in hours, >0

		public BackupTriggerHourly()
		{
			this.Period = 1;
		}

		public override bool Equals(BackupTrigger other)
		{
			return Equals(other as BackupTriggerHourly);
		}

		public bool Equals(BackupTriggerHourly other)
		{
			return
				 (other != null) && // must not be null
				 base.Equals(other) && // must derived classes be equal
				 (this.Period == other.Period); // must have same period
		}

		#region Save and load

		public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			// type and general
			base.SaveToXml(xmlOut, outerTag);

			// specific
			XmlHelper.AddElement(xmlOut, "Period", Period);

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		protected override void InternalLoadFromXml(XmlNode xmlIn)
		{
			// general
			base.InternalLoadFromXml(xmlIn);

			// load
			Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
		}

		#endregion


		public override bool IsValid()
		{
			return Period > 0;
		}


		// parameter and result are in UTC
		public override DateTime Calculate(DateTime from)
		{
			if (!IsValid())
				throw new InvalidOperationException();

			// from the formula: Start2 <= from < Start2 + Period

			double f = from.Ticks;
			// Index of the first period boundary strictly after 'from'. Example: start 08:00,
			// period 2 h, from 11:00 gives floor(3 / 2) + 1 = 2, so the result is 12:00. When
			// 'from' falls exactly on a boundary, the next boundary is returned.
			long iPeriod2 = (long)Math.Floor((f - Start.Ticks) / TimeSpan.FromHours(Period).Ticks) + 1L;

			return Start.AddHours(iPeriod2 * Period);
		}
	}

	[DataContract]
	public class BackupTriggerDaily : BackupTrigger, IEquatable<BackupTriggerDaily>
	{
		[DataMember]
		public int Period; // in days, >0

		public BackupTriggerDaily()
		{
			this.Period = 1;
		}

		public override bool Equals(BackupTrigger other)
		{
			return Equals(other as BackupTriggerDaily);
		}

		public bool Equals(BackupTriggerDaily other)
		{
			return
				 (other != null) && // must not be null
				 base.Equals(other) && // must derived classes be equal
				 (this.Period == other.Period); // must have same period
		}

		#region Save and load

		public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			// type and general
			base.SaveToXml(xmlOut, outerTag);

			// specific
			XmlHelper.AddElement(xmlOut, "Period", Period);

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		protected override void InternalLoadFromXml(XmlNode xmlIn)
		{
			// general
			base.InternalLoadFromXml(xmlIn);

			// load
			Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
		}

		#endregion


		public override bool IsValid()
		{
			return Period > 0;
		}


		// parameter and result are in UTC
		public override DateTime Calculate(DateTime from)
		{
			if (!IsValid())
				throw new InvalidOperationException();

			// from the formula: Start + iPeriod * Period < from <= Start + (iPeriod + 1) * Period

			double f = from.Ticks;
			// Same as the hourly rule with whole days. A 'from' before the start gives a negative
			// floor, so the result is still the first boundary after 'from', which may be the
			// start itself.
			long iPeriod2 = (long)Math.Floor((f - Start.Ticks) / TimeSpan.FromDays(Period).Ticks) + 1L;

			return Start.AddDays(iPeriod2 * Period);
		}
	}

	[DataContract]
	public class BackupTriggerWeekly : BackupTrigger, IEquatable<BackupTriggerWeekly>
	{
		[DataMember]
		public int Period; // in weeks, >0
		[DataMember]
		public byte SelectedDays; // bitfield: start at bit 0 for sunday, bit 1 for monday, etc.

		public BackupTriggerWeekly()
		{
			this.Period = 1;
			SelectedDays = 0; // none selected
		}

		// returns true if the given day is selected
		public bool IsDaySelected(DayOfWeek day)
		{
			// Bit n stands for DayOfWeek n, with Sunday as bit 0.
			return 0 != (SelectedDays & (1 << (int)day));
		}

		// sets or clears the selection flag
		public void SetDaySelected(DayOfWeek day, bool value)
		{
			// set it
			if (value)
				SelectedDays |= (byte)(1 << (int)day);

			// clear it
			else
				SelectedDays &= (byte)~(1 << (int)day);
		}

		public override bool Equals(BackupTrigger other)
		{
			return Equals(other as BackupTriggerWeekly);
		}

		public bool Equals(BackupTriggerWeekly other)
		{
			return
				 (other != null) && // must not be null
				 base.Equals(other) && // must derived classes be equal
				 (this.Period == other.Period) && // must have same period
				 (this.SelectedDays == other.SelectedDays); // must have same days
		}

		#region Save and load

		public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			// type and general
			base.SaveToXml(xmlOut, outerTag);

			// specific
			XmlHelper.AddElement(xmlOut, "Period", Period);
			XmlHelper.AddElement(xmlOut, "Days", (int)SelectedDays);

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		protected override void InternalLoadFromXml(XmlNode xmlIn)
		{
			// general
			base.InternalLoadFromXml(xmlIn);

			// load
			Period = XmlHelper.LoadElementInt(xmlIn, "Period", Period);
			SelectedDays = (byte)XmlHelper.LoadElementInt(xmlIn, "Days", SelectedDays);
		}

		#endregion


		public override bool IsValid()
		{
			return (Period > 0) && (SelectedDays > 0);
		}

		// returns the first day of the week that the passed day belongs to
		private DateTime GetFirstDayOfWeek(DateTime dt)
		{
			DayOfWeek startDay = System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;

			while (dt.DayOfWeek != startDay)
				dt = dt.AddDays(-1);
			return dt;
		}

		// returns the last day of the week that the passed day belongs to
		private DateTime GetLastDayOfWeek(DateTime dt)
		{
			// The last day of the week is the day six days after the culture's first day of week.
			// Example: first day Monday (1) gives (1 + 6) % 7 = 0, which is Sunday.
			DayOfWeek endDay = (DayOfWeek)(((int)System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek + (int)DayOfWeek.Saturday) % 7);

			while (dt.DayOfWeek != endDay)
				dt = dt.AddDays(1);
			return dt;
		}


		// parameter and result are in UTC
		public override DateTime Calculate(DateTime from)
		{
			if (!IsValid())
				throw new InvalidOperationException();

			DateTime comp, start;

			// start <= 'when'
			bool found = false;
			// Weekday selection uses local calendar days, so both values are converted from UTC
			// before the day-of-week tests.
			DateTime start2 = Start.ToLocalTime();
			from = from.ToLocalTime();

			// determine starting point
			comp = start2;
			start = GetLastDayOfWeek(comp);
			// Checks whether any selected weekday occurs from the start day up to the end of its
			// week. If none does, the first run can only be in a later week, so the reference
			// moves forward by 7 days.
			for (; comp <= start; comp = comp.AddDays(1))
			{
				if (IsDaySelected(comp.DayOfWeek))
				{
					found = true;
					break;
				}
			}
			if (!found)
				start2 = start2.AddDays(7d);

			// calculate weeks
			double iWeek = (from.Ticks - (double)start2.Ticks) / TimeSpan.FromDays(7 * Period).Ticks;
			long iWeek2 = (long)Math.Floor(iWeek);

			// if there were any selected days in the same week as start, decrement
			if (found)
				iWeek2--;

			// start + iWeek * Period * 7 < from <= start + (iWeek + 1) * Period * 7
			comp = start2.AddDays((++iWeek2) * 7L * Period);
			// Widens the candidate to its whole week, using the current culture's first day of
			// week, so all selected weekdays of that week are tested.
			comp = GetFirstDayOfWeek(comp);
			start = GetLastDayOfWeek(comp);
			for (; comp <= start; comp = comp.AddDays(1))
			{
				// Only days strictly after 'from' count. Candidates keep the start's time of day.
				if (comp > from && IsDaySelected(comp.DayOfWeek))
					return comp.ToUniversalTime();
			}

			// not found in this week, try next week
			comp = start2.AddDays((++iWeek2) * 7L * Period);
			comp = GetFirstDayOfWeek(comp);
			start = GetLastDayOfWeek(comp);
			for (; comp <= start; comp = comp.AddDays(1))
			{
				if (comp > from && IsDaySelected(comp.DayOfWeek))
					return comp.ToUniversalTime();
			}

			// not possible
			throw new InvalidOperationException();
		}
	}

	[DataContract]
	public class BackupTriggerMonthly : BackupTrigger, IEquatable<BackupTriggerMonthly>
	{
		[DataMember]
		public byte Mode; // 0 = select month days, 1 = select weekday + week

		[DataMember]
		public short SelectedMonths; // bitfield: start at bit 0 for january, ...
		[DataMember]
		public uint SelectedMonthDays; // bitfield: start at bit 0 for 1st, ..., bit 30 for 31st, bit 31 for "last day"

		[DataMember]
		public byte SelectedWeekDays; // bitfield: start at bit 0 for sunday, bit 1 for monday, etc.
		[DataMember]
		public byte SelectedWeekNumbers; // bitfield: start at bit 0 for 1, bit 1 for 2, etc., bit 4 for last

		public BackupTriggerMonthly()
		{
			Mode = 0;
			SelectedMonths = 0; // none selected
			SelectedMonthDays = 0u; // none selected
			SelectedWeekDays = 0; // none selected
			SelectedWeekNumbers = 0; // none selected
		}

		public bool UseDays
		{
			get { return Mode == 0; }
			set { Mode = (byte)(value ? 0 : 1); }
		}
		public bool UseWeeks
		{
			get { return Mode == 1; }
			set { Mode = (byte)(value ? 1 : 0); }
		}

		/// <param name="index">Call with m for months m = 1 - 12, for 13 = "all months".</param>
		public bool IsMonthSelected(int index)
		{
			// Index 13 maps to bit 12 ("all months"). Calculate tests only months 1..12, so bit 12
			// alone does not select anything there.
			if ((index < 1) || (index > 13))
				throw new IndexOutOfRangeException();

			index--;
			return 0 != (SelectedMonths & (1 << index));
		}

		/// <param name="index">Call with m for months m = 1 - 12, for 13 = "all months".</param>
		public void SetMonthSelected(int index, bool value)
		{
			if ((index < 1) || (index > 13))
				throw new IndexOutOfRangeException();

			--index; // convert to index

			// set it
			if (value)
				SelectedMonths |= (short)(1 << index);

			// clear it
			else
				SelectedMonths &= (short)~(1 << index);
		}

		/// <param name="index">Call with m for m = 1 - 31, 32 for "last day".</param>
		public bool IsMonthDaySelected(int index)
		{
			if ((index < 1) || (index > 32))
				throw new IndexOutOfRangeException();

			index--; // convert to index
			// For index 32 the shift gives 1 << 31, the sign bit of int. It still matches the same
			// bit of the uint mask.
			return 0 != (SelectedMonthDays & (1 << index));
		}

		/// <param name="index">Call with m for m = 1 - 31, 32 for "last day".</param>
		public void SetMonthDaySelected(int index, bool value)
		{
			if ((index < 1) || (index > 32))
				throw new IndexOutOfRangeException();

			--index; // convert to index

			// set it
			if (value)
				SelectedMonthDays |= (uint)(1 << index);

			// clear it
			else
				SelectedMonthDays &= (uint)~(1 << index);
		}

		// returns true if the given day is selected
		public bool IsWeekDaySelected(DayOfWeek day)
		{
			return 0 != (SelectedWeekDays & (1 << (int)day));
		}

		// sets or clears the selection flag
		public void SetWeekDaySelected(DayOfWeek day, bool value)
		{
			// set it
			if (value)
				SelectedWeekDays |= (byte)(1 << (int)day);

			// clear it
			else
				SelectedWeekDays &= (byte)~(1 << (int)day);
		}

		/// <param name="index">Call with m for m = 1 - 4, 5 for last.</param>
		public bool IsWeekNumberSelected(int index)
		{
			if ((index < 1) || (index > 5))
				throw new IndexOutOfRangeException();

			index--; // convert to index
			return 0 != (SelectedWeekNumbers & (1 << index));
		}

		/// <param name="index">Call with m for m = 1 - 4, 5 for last.</param>
		public void SetWeekNumberSelected(int index, bool value)
		{
			if ((index < 1) || (index > 5))
				throw new IndexOutOfRangeException();

			--index; // convert to index

			// set it
			if (value)
				SelectedWeekNumbers |= (byte)(1 << index);

			// clear it
			else
				SelectedWeekNumbers &= (byte)~(1 << index);
		}

		public override bool Equals(BackupTrigger other)
		{
			return Equals(other as BackupTriggerMonthly);
		}

		public bool Equals(BackupTriggerMonthly other)
		{
			return
				 (other != null) && // must not be null
				 base.Equals(other) && // must derived classes be equal
				 (this.Mode == other.Mode) && // must have same mode
				 (this.SelectedMonths == other.SelectedMonths) && // must have same months
				 (this.SelectedMonthDays == other.SelectedMonthDays) && // must have same month days
				 (this.SelectedWeekDays == other.SelectedWeekDays) && // must have same week days
				 (this.SelectedWeekNumbers == other.SelectedWeekNumbers); // must have same week numbers
		}

		#region Save and load

		public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
		{
			// type and general
			base.SaveToXml(xmlOut, outerTag);

			// specific
			XmlHelper.AddElement(xmlOut, "Mode", (int)Mode);

			XmlHelper.AddElement(xmlOut, "Months", (int)SelectedMonths);
			// Written as a long, because bit 31 ("last day") would make an int value negative. It
			// is read back through double, which holds all 32-bit values exactly.
			XmlHelper.AddElement(xmlOut, "MonthDays", (long)SelectedMonthDays);

			XmlHelper.AddElement(xmlOut, "WeekDays", (int)SelectedWeekDays);
			XmlHelper.AddElement(xmlOut, "WeekNumbers", (int)SelectedWeekNumbers);

			if (outerTag)
				xmlOut.WriteEndElement();
		}

		protected override void InternalLoadFromXml(XmlNode xmlIn)
		{
			// general
			base.InternalLoadFromXml(xmlIn);

			// load
			Mode = (byte)XmlHelper.LoadElementInt(xmlIn, "Mode", Mode);

			// The values are cast back to their field widths without range checks, so an
			// out-of-range number in the XML silently keeps only the low bits.
			SelectedMonths = (short)XmlHelper.LoadElementInt(xmlIn, "Months", SelectedMonths);
			SelectedMonthDays = (uint)XmlHelper.LoadElementDouble(xmlIn, "MonthDays", SelectedMonthDays);

			SelectedWeekDays = (byte)XmlHelper.LoadElementInt(xmlIn, "WeekDays", SelectedWeekDays);
			SelectedWeekNumbers = (byte)XmlHelper.LoadElementInt(xmlIn, "WeekNumbers", SelectedWeekNumbers);
		}

		#endregion


		public override bool IsValid()
		{
			// A zero or negative month mask is invalid. Bit 12 ("all months") is stored like the
			// others, but Calculate only ever tests bits 0..11.
			if (SelectedMonths <= 0)
				return false;

			// check specific mode
			if (Mode == 0) // specific monthdays
				return SelectedMonthDays != 0;
			else if (Mode == 1) // weekday in nth week
				return (SelectedWeekDays > 0) && (SelectedWeekNumbers > 0);

			// invalid mode
			return false;
		}


		// parameter and result are in UTC
		public override DateTime Calculate(DateTime from)
		{
			if (!IsValid())
				throw new InvalidOperationException();

			// start <= 'when'
			DateTime start = Start.ToLocalTime();
			from = from.ToLocalTime();

			// Keep the start's time of day on the day of 'from'. Example: start 08:00, from 14:30
			// on the 10th gives 08:00 on the 10th, which is not after 'from', so the first
			// candidate becomes 08:00 on the 11th.
			DateTime dt = from - from.TimeOfDay + start.TimeOfDay; // previous midnight + time of day
			if (dt < start) dt = start;
			// The next run must lie strictly after 'from', so a candidate equal to 'from' is
			// pushed one day on.
			if (dt <= from)
				dt = dt.AddDays(1d);

			DateTime dt2; int nDays;

			if (UseDays)
			{
				// look over the next 365 days
				dt2 = dt.AddYears(1);
				for (; dt <= dt2; )
				{
					nDays = DateTime.DaysInMonth(dt.Year, dt.Month);
					if (IsMonthSelected(dt.Month))
					{
						// Walks the days before the month's last day. The last day is checked
						// after the loop so that bit 31 ("last day") can match it as well.
						for (; dt.Day < nDays; dt = dt.AddDays(1))
						{
							if (IsMonthDaySelected(dt.Day))
								return dt.ToUniversalTime();
						}

						// On the last day of the month either its own day number or the "last day"
						// flag selects it. A day such as 31 in a 30-day month is never reached, so
						// only the "last day" flag covers short months.
						if (IsMonthDaySelected(dt.Day) || IsMonthDaySelected(32))
							return dt.ToUniversalTime();
						else
							dt = dt.AddDays(1);
					}
					else
						dt = dt.AddDays(nDays - dt.Day + 1);
				}

			}
			else if (UseWeeks)
			{
				DateTime dtWeek2;

				// look over the next 13 months
				for (int i = 0; i <= 13; i++)
				{
					// select days of the month that the time stamp is in
					nDays = DateTime.DaysInMonth(dt.Year, dt.Month);
					// dtWeek2 is the last day of dt's month, at the same time of day.
					dtWeek2 = dt.AddDays(nDays - dt.Day);

					if (IsMonthSelected(dt.Month))
					{
						for (; dt <= dtWeek2; )
						{

							// calculate which week of the month the time stamp is in
							int iWeek = ((dt.Day - 1) / 7) + 1;
							// Days 29 to 31 belong to no numbered week. They are only reached
							// through the "last week" rule below.
							if (iWeek > 4)
								break;

							if (IsWeekNumberSelected(iWeek))
							{
								// Counts the days left in the current 7-day block, so the scan
								// stays inside week iWeek. Example: day 10 is in week 2, count
								// starts at 10 - 7 = 3, and days 10..14 are checked.
								for (int count = dt.Day - (iWeek - 1) * 7; count <= 7; count++)
								{
									if (IsWeekDaySelected(dt.DayOfWeek))
										return dt.ToUniversalTime();
									dt = dt.AddDays(1);
								}
							}
							else
								dt = dt.AddDays(iWeek * 7 - dt.Day + 1);
						}

						if (IsWeekNumberSelected(5)) // last week
						{
							// "Last week" means the final seven days of the month. It can overlap
							// week 4, and the scan never moves back before dt, so it never returns
							// a time before 'from'.
							dt2 = dtWeek2.AddDays(-6);
							dt = dt2 > dt ? dt2 : dt;

							for (; dt <= dtWeek2; dt = dt.AddDays(1))
							{
								if (IsWeekDaySelected(dt.DayOfWeek))
									return dt.ToUniversalTime();
							}
						}
						else
							dt = dtWeek2.AddDays(1);
					}
					else
						dt = dtWeek2.AddDays(1);
				}
			}

			// not possible
			throw new InvalidOperationException();
		}
	}
}
