/*
 * Describes one backup job: the target UNC share and its credentials, a UTC time range, the stores
 * to include, a data cap, an optional full-backup trigger and cleanup limits. The job's kind is
 * not stored; it is derived from Manual and Range. SaveToXml and LoadFromXml mirror each other
 * element by element. Clone copies a task by writing it to an in-memory XML document and reading
 * it back, so a new field survives cloning only if both XML methods handle it. Equals compares
 * only part of the fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// The DataMember attributes drive contract serialization, while the XML methods below read and
    /// write the same fields by hand.
    /// </summary>
    [DataContract]
    public class BackupTask : IEquatable<BackupTask>
    {
        [DataMember] public bool Manual;
        [DataMember] public UncPath UncPath;
        [DataMember] public TimeRangeUtc Range;
        [DataMember] public List<string> StoreNames;
        [DataMember] public Bitrate DataCap;
        [DataMember] public BackupTrigger FullTrigger;
        /// <summary>
        /// The default 0x2 leaves bit0 clear, so 0x2 &amp; 0x1 = 0 and CleanupEnabled is false
        /// until bit0 is set.
        /// </summary>
        [DataMember] public int CleanMode; // bit0 enable/disable
        [DataMember] public int CleanSizeGb, CleanFreeGb, CleanTimeDays, CleanTimeMonths, CleanTimeYears;

        /// <summary>
        /// Range starts as Infinite, so a new task reports Full regardless of the manual flag.
        /// </summary>
        public BackupTask(bool manual)
        {
            // Manual takes the argument, but LoadFromXml later overwrites it from the XML.
            Manual = manual;
            FullTrigger = null;
            DataCap = Bitrate.Zero;
            // The share starts with an empty path.
            UncPath = new UncPath("");
            Range = TimeRangeUtc.Infinite;
            StoreNames = new List<string>();
            // These cleanup defaults match the fallbacks in LoadFromXml, so a missing element
            // reads back as a freshly constructed task would have it.
            CleanMode = 0x2; CleanSizeGb = 100; CleanFreeGb = 100; CleanTimeDays = 0; CleanTimeMonths = 0; CleanTimeYears = 1;
        }

        /// <summary>
        /// Manual is always true here, so a finite range yields Custom and an infinite one yields
        /// Full.
        /// </summary>
        public BackupTask(UncPath uncPath, TimeRangeUtc range)
        {
            Range = range;
            // The share is passed through the UncPath constructor instead of being assigned
            // directly.
            UncPath = new UncPath(uncPath);
            Manual = true;
            FullTrigger = null;
            DataCap = Bitrate.Zero;
            StoreNames = new List<string>();
            CleanMode = 0x2; CleanSizeGb = 100; CleanFreeGb = 100; CleanTimeDays = 0; CleanTimeMonths=0; CleanTimeYears = 1;
        }

        /// <summary>
        /// Full depends only on the range. For example, a non-manual task with an infinite range is
        /// Full and not Differential.
        /// </summary>
        public bool Full { get { return Range == TimeRangeUtc.Infinite; } }
        /// <summary>
        /// Exactly one of Full, Custom and Differential is true for any combination of the manual
        /// flag and the range.
        /// </summary>
        public bool Custom { get { return Manual && Range != TimeRangeUtc.Infinite; } }
        public bool Differential { get { return !Manual && Range != TimeRangeUtc.Infinite; } }

        public bool CleanupEnabled { get { return (CleanMode & 0x1) != 0; } }

        /// <summary>
        /// StoreNames and the three CleanTime fields do not take part in this comparison. Two null
        /// triggers count as equal, and a null against a non-null trigger counts as unequal.
        /// </summary>
        public bool Equals(BackupTask other)
        {
            return (other != null) && Manual == other.Manual && UncPath.Equals(other.UncPath, true) && Range.Equals(other.Range) &&
                CleanMode == other.CleanMode && CleanFreeGb == other.CleanFreeGb && CleanSizeGb == other.CleanSizeGb && DataCap == other.DataCap && 
                ((FullTrigger != null && FullTrigger.Equals(other.FullTrigger)) || (FullTrigger == null && other.FullTrigger == null));
        }

        /// <summary>
        /// When outerTag is false, the caller must already have opened the enclosing element.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("Task");

            // The element names written here are the ones LoadFromXml looks up.
            XmlHelper.AddElement(xmlOut, "Manual", Manual);
            XmlHelper.AddElement(xmlOut, "Dir", UncPath.Dir);
            // The user name and password are written with the legacy encryption and must be read
            // back with the matching legacy loader.
            XmlHelper.AddElementCryptedLegacy(xmlOut, "User", UncPath.User);
            XmlHelper.AddElementCryptedLegacy(xmlOut, "Pass", UncPath.Pass);
            XmlHelper.AddElement(xmlOut, "Start", Range.StartTicks);
            XmlHelper.AddElement(xmlOut, "Stop", Range.StopTicks);
            // The data cap is written as a double but read back as a float.
            XmlHelper.AddElement(xmlOut, "DataCap", (double)DataCap.Bps);
            // Each store becomes its own Store element, and the loader collects them in document
            // order.
            foreach (var storeName in StoreNames)
                XmlHelper.AddElement(xmlOut, "Store", storeName);
            // A null trigger writes no element, and the loader maps a missing FullTrigger element
            // back to null.
            if (FullTrigger != null)
            {
                xmlOut.WriteStartElement("FullTrigger");
                FullTrigger.SaveToXml(xmlOut, false);
                xmlOut.WriteEndElement();
            }
            XmlHelper.AddElement(xmlOut, "CleanMode", CleanMode);
            XmlHelper.AddElement(xmlOut, "CleanSize", CleanSizeGb);
            XmlHelper.AddElement(xmlOut, "CleanFree", CleanFreeGb);
            XmlHelper.AddElement(xmlOut, "CleanTimeDays", CleanTimeDays);
            XmlHelper.AddElement(xmlOut, "CleanTimeMonths", CleanTimeMonths);
            XmlHelper.AddElement(xmlOut, "CleanTimeYears", CleanTimeYears);

            if (outerTag)
                xmlOut.WriteEndElement();
        }

        /// <summary>
        /// Loading starts from the BackupTask(true) defaults and replaces them field by field. Any
        /// element that is absent keeps the fallback given in each call.
        /// </summary>
        public static BackupTask LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            BackupTask task = new BackupTask(true);

            // With outerTag set, the node passed in must be the parent of a Task element.
            if (outerTag)
                xmlIn = xmlIn["Task"];

            // The fallback here is false, even though the constructor was given true.
            task.Manual = XmlHelper.LoadElementBool(xmlIn, "Manual", false);
            task.UncPath.Dir = XmlHelper.LoadElementString(xmlIn, "Dir", "");
            task.UncPath.User = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "User", "");
            task.UncPath.Pass = XmlHelper.LoadElementStringCryptedLegacy(xmlIn, "Pass", "");
            task.DataCap = new Bitrate((float)XmlHelper.LoadElementDouble(xmlIn, "DataCap", 0.0f));
            long start = XmlHelper.LoadElementLong(xmlIn, "Start", 0);
            long stop = XmlHelper.LoadElementLong(xmlIn, "Stop", 0);
            // Missing Start and Stop elements both fall back to 0.
            task.Range = new TimeRangeUtc(start, stop, true);
            XmlNode n;
            // Only direct Store children are read, and each is appended to the empty list in
            // order.
            var nl = xmlIn.SelectNodes("child::Store");
            foreach (XmlNode node in nl)
                task.StoreNames.Add(node.InnerText);
            n = xmlIn.SelectSingleNode("child::FullTrigger");
            task.FullTrigger = n == null ? null : BackupTrigger.LoadFromXml(n, false);

            task.CleanMode = XmlHelper.LoadElementInt(xmlIn, "CleanMode", 0x2);
            task.CleanSizeGb = XmlHelper.LoadElementInt(xmlIn, "CleanSize", 100);
            task.CleanFreeGb = XmlHelper.LoadElementInt(xmlIn, "CleanFree", 100);
            task.CleanTimeDays = XmlHelper.LoadElementInt(xmlIn, "CleanTimeDays", 0);
            task.CleanTimeMonths = XmlHelper.LoadElementInt(xmlIn, "CleanTimeMonths", 0);
            task.CleanTimeYears = XmlHelper.LoadElementInt(xmlIn, "CleanTimeYears", 1);

            return task;
        }

        /// <summary>
        /// Returns null when any step of the XML round trip throws, because the catch block
        /// swallows the exception. Callers must check the result.
        /// </summary>
        public BackupTask Clone()
        {
            BackupTask task = null;
            try
            {
                using (Stream s = new MemoryStream())
                {
                    using (var writer = new XmlTextWriter(s, System.Text.Encoding.UTF8))
                    {
                        // The Task wrapper is written here so that the descendant lookup below can
                        // find it.
                        SaveToXml(writer, true);
                        writer.Flush();
                        // The stream is rewound so that the XmlDocument reads from the first byte
                        // that was written.
                        s.Position = 0;
                        var doc = new XmlDocument();
                        doc.Load(s);
                        task = LoadFromXml(doc.SelectSingleNode("descendant::Task"), false);
                    }
                }
            }
            catch { }
            return task;
        }
    }
}
