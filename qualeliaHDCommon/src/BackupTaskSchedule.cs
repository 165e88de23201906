using System;
using System.Collections.Generic;
using System.Xml;

namespace qualelia.HD.Common
{
    /// <summary>
    ///   Container of backup tasks and their corresponding triggers.
    /// </summary>
    public class BackupTaskSchedule : IEquatable<BackupTaskSchedule>
    {
        /// <summary>
        /// Tasks and triggers are paired by index: triggers[i] fires tasks[i]. Calculate reads
        /// tasks[i] for every trigger index, so Tasks must be at least as long as Triggers, and
        /// both lists must be changed together.
        /// </summary>
        private List<BackupTask> tasks;
        private List<BackupTrigger> triggers;

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public BackupTaskSchedule()
        {
            tasks = new List<BackupTask>();
            triggers = new List<BackupTrigger>();
        }

        /// <summary>
        ///   Copy constructor.
        /// </summary>
        /// <param name="triggers">Trigger list, both lists must be the same lenght.</param>
        /// <param name="tasks">Task list, both lists must be the same lenght.</param>
        public BackupTaskSchedule(List<BackupTrigger> triggers, List<BackupTask> tasks)
        {
            // Both lists are copied, so adding or removing entries in the caller's lists later
            // does not change this schedule.
            this.tasks = new List<BackupTask>(tasks);
            this.triggers = new List<BackupTrigger>(triggers);
        }

        /// <summary>
        ///   Task list.
        /// </summary>
        public List<BackupTask> Tasks
        {
            get { return tasks; }
        }

        /// <summary>
        ///   Trigger list.
        /// </summary>
        public List<BackupTrigger> Triggers
        {
            get { return triggers; }
        }

        /// <summary>
        ///   Clear the task and trigger lists.
        /// </summary>
        public void Clear()
        {
            tasks.Clear();
            triggers.Clear();
        }

        /// <summary>
        ///   Check which triggers are scheduled for a given time.
        /// </summary>
        /// <param name="from">The begin time, UTC.</param>
        /// <param name="calcTasks">Output: List of tasks to be scheduled.</param>
        /// /// <param name="calcTriggers">Output: List of triggers associated with the tasks in output parameter calcTasks.</param>
        /// <param name="calcStamp">Output: The DateTime of the calcTasks.</param>
        /// <returns>True when 1 or more output list is not empty; false otherwise.</returns>
        public bool Calculate(DateTime from, List<BackupTask> calcTasks, List<BackupTrigger> calcTriggers, out DateTime calcStamp)
        {
            // DateTime.MaxValue means "no time found". It stays that way when no trigger is
            // enabled and valid, and Calculate then returns false.
            calcStamp = DateTime.MaxValue;
            DateTime[] calc = new DateTime[triggers.Count];
            for (int i = 0; i < triggers.Count; i++)
            {
                calc[i] = DateTime.MaxValue;
                // A trigger that throws keeps MaxValue in its slot, so one broken trigger does not
                // stop the others from being scheduled.
                try
                {
                    if ((triggers[i].Enabled) && (triggers[i].IsValid()))
                        calc[i] = triggers[i].Calculate(from);
                }
                catch { } // invalid/unimplemented trigger
                if (calc[i] < calcStamp)
                    calcStamp = calc[i];
            }
            // The second pass collects every trigger whose time equals the earliest one, so
            // triggers that fire at the same moment are returned together. The output lists are
            // appended to and not cleared first.
            for (int i = 0; i < triggers.Count; i++)
            {
                if (calc[i] == calcStamp)
                {
                    calcTasks.Add(tasks[i]);
                    calcTriggers.Add(triggers[i]);
                }
            }
            return (calcStamp != DateTime.MaxValue);
        }

        /// <summary>
        ///     Is the other BackupTaskSchedule equal to this?
        /// </summary>
        /// <param name="other">The config to compare to this one.</param>
        /// <returns>True when both config are equal.</returns>
        public bool Equals(BackupTaskSchedule other)
        {
            // A null other throws inside the try and returns false. The comparison depends on
            // order, so the same entries in a different order are not equal.
            try
            {
                if ((this.triggers.Count != other.triggers.Count) || (this.tasks.Count != other.tasks.Count))
                    return false;
                for (int i = 0; i < triggers.Count; i++)
                {
                    if (!this.triggers[i].Equals(other.triggers[i]))
                        return false;
                }
                for (int i = 0; i < tasks.Count; i++)
                {
                    if (!this.tasks[i].Equals(other.tasks[i]))
                        return false;
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        ///   Save the task schedule to an Xml-stream.
        /// </summary>
        public void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("Schedule");  // +

            // All triggers are written before all tasks. LoadFromXml reads Trigger and Task
            // elements separately and pairs them again by document order.
            foreach (BackupTrigger tr in triggers)
                tr.SaveToXml(xmlOut, true);
            foreach (BackupTask t in tasks)
            {
                t.SaveToXml(xmlOut, true);
            }

            if (outerTag)
                xmlOut.WriteEndElement(); // -
        }
        
        /// <summary>
        ///   Load a task schedule from an Xml-stream.
        /// </summary>
        /// <returns>A formatted from an Xml-stream.</returns>
        public static BackupTaskSchedule LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            BackupTaskSchedule bts = new BackupTaskSchedule();
            // With outerTag set, a Schedule child element is required; xmlIn is replaced by it.
            if (outerTag)
                xmlIn = xmlIn["Schedule"];

            {
                System.Xml.XmlNodeList triggerNodes = xmlIn.SelectNodes("child::Trigger");
                foreach(System.Xml.XmlNode node in triggerNodes)
                    bts.triggers.Add(BackupTrigger.LoadFromXml(node, false));

            }

            {
                System.Xml.XmlNodeList taskNodes = xmlIn.SelectNodes("child::Task");
                foreach (System.Xml.XmlNode node in taskNodes)
                    bts.tasks.Add(BackupTask.LoadFromXml(node, false));
            }
            return bts;
        }
    }
}
