/*
 * Holds the outcome of one backup run: the task, the time range it covered, the trigger that
 * started it, and two lists of validation messages (a full log and a summary). It can travel as a
 * data contract or be written to XML and read back. SaveToXml and LoadFromXml mirror each other.
 * The task goes first as its own element, then the trigger name and id, then the range as start
 * and stop ticks. After that comes one Msg element per message and one Res element per summary
 * entry, each with an integer type and a text. Loading rebuilds both lists from those elements in
 * document order.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Result of a periodical backup task
    /// </summary>
    [DataContract]
    public class BackupResult
    {
        /// <summary>
        /// Backup task
        /// </summary>
        [DataMember] public BackupTask Task;
        /// <summary>
        /// Time range in UTC time
        /// </summary>
        [DataMember] public TimeRangeUtc Range;
        /// <summary>
        /// Id of trigger that invoked the backup task (may be Guid.Empty if task was invoked manually via service)
        /// </summary>
        [DataMember] public Guid TriggerId;
        /// <summary>
        /// Name of trigger that invoked the backup task
        /// </summary>
        [DataMember] public string TriggerName;
        /// <summary>
        /// All validation messages
        /// </summary>
        [DataMember] public List<HdValidationMessage> Messages;
        /// <summary>
        /// Summary validation messages (including final results)
        /// </summary>
        [DataMember] public List<HdValidationMessage> Summary;

        /// <summary />
        private BackupResult()
        {

        }
        /// <summary />
        public BackupResult(Guid triggerId,string triggerName,BackupTask task,TimeRangeUtc range)
        {
            TriggerName = triggerName;
            TriggerId = triggerId;
            Task = task;
            Range = range;
            // Both lists start empty, so callers can append messages straight away and SaveToXml
            // can enumerate them without checks.
            Messages = new List<HdValidationMessage>();
            Summary = new List<HdValidationMessage>();
        }
        /// <summary />
        public BackupResult(Guid triggerId, string triggerName, BackupTask task, TimeRangeUtc range,List<HdValidationMessage> messages,List<HdValidationMessage>summary)
          : this(triggerId, triggerName, task,range)
        {
            // The given lists are stored as they are, not copied, so later changes to them show up
            // in this result. A null list here would make SaveToXml throw when it enumerates it.
            Messages = messages;
            Summary = summary;
        }
        /// <summary />
        public BackupResult(string triggerName, BackupTask task, TimeRangeUtc range)
          : this(Guid.Empty, triggerName, task, range)
        {
        }
        /// <summary />
        public BackupResult(string triggerName, BackupTask task, TimeRangeUtc range, List<HdValidationMessage> messages, List<HdValidationMessage> summary)
          : this(Guid.Empty, triggerName, task, range, messages, summary)
        {
        }
        /// <summary>
        /// Save result to xml node
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            // When outerTag is false, the caller owns the enclosing element and the fields are
            // written straight into it. LoadFromXml must then be called with false on that same
            // element.
            if (outerTag) xmlOut.WriteStartElement("Result");
            Task.SaveToXml(xmlOut, true);
            XmlHelper.AddElement(xmlOut, "Trigger", TriggerName);
            // The id is written in Guid's default string form, which Guid.Parse reads back on
            // load.
            XmlHelper.AddElement(xmlOut, "TriggerId", TriggerId.ToString());
            XmlHelper.AddElement(xmlOut, "Start", Range.StartTicks);
            XmlHelper.AddElement(xmlOut, "Stop", Range.StopTicks);
            foreach (HdValidationMessage msg in Messages)
            {
                xmlOut.WriteStartElement("Msg");
                // The message type is stored as its integer enum value and cast back to the enum
                // on load.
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
            if (outerTag) xmlOut.WriteEndElement();
        }
        /// <summary>
        /// Load result from xml node
        /// </summary>
        public static BackupResult LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            // The parameterless constructor leaves every field unset; each one is filled below,
            // including fresh lists.
            BackupResult res = new BackupResult();
            if (outerTag) xmlIn = xmlIn["Result"];
            res.Task = BackupTask.LoadFromXml(xmlIn, true);
            res.TriggerName = XmlHelper.LoadElementString(xmlIn, "Trigger", "");
            // A missing TriggerId element falls back to Guid.Empty; text that is not a valid Guid
            // makes Guid.Parse throw.
            res.TriggerId = Guid.Parse(XmlHelper.LoadElementString(xmlIn, "TriggerId", Guid.Empty.ToString()));
            // Ticks are read as whole numbers, keeping every digit.
            long start = XmlHelper.LoadElementLong(xmlIn, "Start", 0);
            long stop = XmlHelper.LoadElementLong(xmlIn, "Stop", 0);
            res.Range = new TimeRangeUtc(start, stop, true);
            res.Messages = new List<HdValidationMessage>();
            // Only direct children named Msg are taken, so Res entries and anything nested inside
            // the task element never end up in the message list.
            foreach (XmlNode n in xmlIn.SelectNodes("child::Msg"))
            {
                res.Messages.Add(new HdValidationMessage(
                                (HdValidationType)XmlHelper.LoadElementInt(n, "Type", 0),
                                XmlHelper.LoadElementString(n, "Text", "")));
            }
            res.Summary = new List<HdValidationMessage>();
            foreach (XmlNode n in xmlIn.SelectNodes("child::Res"))
            {
                res.Summary.Add(new HdValidationMessage(
                                (HdValidationType)XmlHelper.LoadElementInt(n, "Type", 0),
                                XmlHelper.LoadElementString(n, "Text", "")));
            }
            return res;
        }
    }
}
