/*
 * Holds the list of multi-event queries, loading them from an XML file in the executable directory
 * when constructed and writing the whole list back whenever Queries is assigned. Loading reads
 * hdEventQueries.cfg, or falls back to hdServer.cfg when it is absent and then writes
 * hdEventQueries.cfg so later loads use it. Saving first backs up the existing file and then
 * rewrites it under a Server root. Load and save failures are logged at Debug level and never
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using qualelia.Logging;
using qualelia.Utility;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Configuration concerning reporting events
    /// </summary>
    public class HdEventConfig
    {
        private List<MultiEventQuery> queries;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HdEventConfig()
        {
            queries = new List<MultiEventQuery>();
            LoadFromFile();
        }

        /// <summary>
        /// Returns the queries. Don't forget to set them afterwards!
        /// </summary>
        public List<MultiEventQuery> Queries
        {
            get { return queries; }
            set
            {
                // The getter hands out the live list, so in-place edits reach disk only through
                // this setter; assigning the same instance back is enough to trigger the save.
                queries = value;
                SaveToFile();
            }
        }

        /// <summary>
        /// Load from Xml.
        /// </summary>
        public void LoadFromFile()
        {
            try
            {
                // Clearing first makes a reload replace the list instead of appending; if reading
                // fails partway, the list keeps only the queries read before the failure.
                queries.Clear();
                bool createMissing = false;
                string filepath = Path.Combine(DirHelper.ExecutableDir, "hdEventQueries.cfg");
                if (!File.Exists(filepath))
                {
                    createMissing = true;
                    filepath = Path.Combine(DirHelper.ExecutableDir, "hdServer.cfg");
                }
                // If the fallback file is also missing, this throws, so the list stays empty and
                // no file is created.
                using (var stream = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(stream);
                    // A file without a Server element leaves node null, so the next call throws
                    // and the load ends in the catch.
                    var node = doc.SelectSingleNode("descendant::Server");
                    var nodeList = node.SelectNodes("child::MultiQuery");
                    foreach (XmlNode child in nodeList)
                    {
                        queries.Add(MultiEventQuery.LoadFromXml(child, false));
                    }
                }
                // Reached only after a successful read, so a broken fallback file is never copied
                // into hdEventQueries.cfg.
                if (createMissing) SaveToFile();
            }
            catch (Exception ex)
            {
                qualeliaLogger.Log(Level.Debug, $"HdEventConfig.LoadFromXml failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Saves configuration to Xml
        /// </summary>
        public void SaveToFile()
        {
            string filepath = Path.Combine(DirHelper.ExecutableDir, "hdEventQueries.cfg");

            try
            {
                string backupDir = Path.Combine(DirHelper.ExecutableDir, "Backup");
                // A backup failure is ignored so the save still goes ahead.
                FileBackup.Backup(filepath, backupDir, "hdEventQueries", 5, 5);
            }
            catch { /* Don't crash if backup fails, never corrupts user data since old file won't be deleted */ }

            try
            {
                // FileMode.Create truncates any existing file, so the written list fully replaces
                // the earlier contents.
                using (var stream = File.Open(filepath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var TW = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    TW.Formatting = Formatting.Indented;
                    TW.WriteStartElement("Server");
                    foreach (var query in queries)
                    {
                        query.SaveToXml(TW, true);
                    }
                    TW.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                qualeliaLogger.Log(Level.Debug, $"HdEventConfig.SaveToXml failed: {ex.Message}");
            }
        }
    }
}
