/*
 * Defines how a backup job is described: a two-valued BackupType and a BackupTask holding the
 * destination, time range, store names, rate cap, an optional trigger for full backups and cleanup
 * limits. Both types carry DataContract attributes, and BackupTask also has its own XML form.
 * SaveToXml and LoadFromXml use the same element names, so a saved task reads back the same way.
 * Clone writes the task to XML in memory and reads it back to get an independent copy.
 */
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
		/// <summary>
		/// The constructor is private, so instances come only from the static fields or the
		/// explicit int cast.
		/// </summary>
		private BackupType(int index)
		{
			this.index = index;
		}

		/// <summary>
		/// Each cast builds a new object, so a loaded Type is never the same reference as Hot or
		/// Cold.
		/// </summary>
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

			// CleanMode 2 sets the space-limit bit but not bit 1, so 2 & 1 = 0 and CleanupEnabled
			// starts false.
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
			// Stores a newly constructed UncPath built from the argument rather than the argument
			// object itself.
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
		/// Every task is exactly one of Full, Custom or Differential: an infinite range gives Full,
		/// otherwise Manual chooses Custom or Differential.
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
			get { return (CleanMode & 1) != 0; }
		}

		/// <summary>
		/// Two tasks are equal when both FullTrigger values are null, or when the triggers match by
		/// their own Equals.
		/// </summary>
		public bool Equals(BackupTask other)
		{
			if (other == null)
				return false;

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

		/// <summary>
		/// With outerTag false the caller must supply the enclosing element, as this method does
		/// when it writes FullTrigger.
		/// </summary>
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

			// Writes one Store element per name, in list order, and none for an empty list.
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
			// Starts from constructor defaults, so any cleanup element that is absent keeps its
			// default value, such as CleanTimeYears 1.
			BackupTask task = new BackupTask(true);

			if (outerTag)
				xmlIn = xmlIn["Task"];

			// A missing Manual element reads as false, even though the task was created as manual.
			task.Manual = XmlHelper.LoadElementBool(xmlIn, "Manual", false);

			task.UncPath.Dir = XmlHelper.LoadElementString(xmlIn, "Dir", "");
			task.UncPath.User = XmlHelper.LoadElementString(xmlIn, "User", "");
			task.UncPath.Pass = XmlHelper.LoadElementString(xmlIn, "Pass", "");

			task.Type = (BackupType)XmlHelper.LoadElementInt(xmlIn, "Type", 0);

			task.DataCap = new Bitrate((float)XmlHelper.LoadElementDouble(xmlIn, "DataCap", 0d));

			long start = XmlHelper.LoadElementLong(xmlIn, "Start", 0);
			long stop = XmlHelper.LoadElementLong(xmlIn, "Stop", 0);
			task.Range = new TimeRangeUtc(start, stop, true);

			// Only direct Store children are read, and they are added in document order to the
			// empty list.
			foreach (XmlNode child in xmlIn.SelectNodes("child::Store"))
				task.StoreNames.Add(child.InnerText);

			XmlNode fullTriggerNode = xmlIn.SelectSingleNode("child::FullTrigger");
			// A missing FullTrigger element gives null, which matches SaveToXml leaving the
			// element out when the trigger is null.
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
		/// Any failure in the XML round trip is caught, and Clone then returns null instead of
		/// throwing.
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
						// The writer leaves the stream at its end, so the position must go back to
						// zero before the document is loaded.
						stream.Position = 0;

						XmlDocument settingsDoc = new XmlDocument();
						settingsDoc.Load(stream);

						// The selected node is already the Task element, so outerTag is false
						// here.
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
}
