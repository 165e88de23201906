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
    /// Server configuration pertaining to WebService
    /// </summary>
    public class HdServerConfig
    {
        /// <summary>
        /// main port for webService/communication
        /// </summary>
        public int Port;

        /// <summary>
        /// Maximum number of simultaneous WebServices calls at the same time. If another call comes in,
        /// it will wait at most OpenTimeout before throwing an exception
        /// </summary>
        public int maxConcurrentCalls;

        /// <summary>
        /// Maximum total number of sessions (including calls), should be >= maxConcurrentCalls
        /// </summary>
        public int maxConcurrentSessions;

        /// <summary>
        /// maximum amount of zipped logfiles to keep (default = 40 = 2 years).  0 = none.
        /// </summary>
        public int maxZippedLogFiles;

        /// <summary>
        /// maximum amount of non-zipped logfiles to keep (default = 20 = 1 year).
        /// This includes the current log file
        /// </summary>
        public int maxLogFiles;

        /// <summary>
        /// In case of impossible flushes, when the index becomes larger than this in bytes, a massive rebuild will kick in.
        /// A reasonable value is 500 MB.
        /// </summary>
        public int maxIndexSize;

        /// <summary>
        /// The language that is chosen in the configuration user interface (empty = unknown, defaults to english).
        /// </summary>
        public string Language;

        /// <summary>
        /// Most backups mounted or attached at the same time per store (default = 4).
        /// </summary>
        public int MaxBackupMounts;

        /// <summary>
        /// Free entries describing the server's system (name and value), as edited in the system information dialog.
        /// </summary>
        public IDictionary<string, string> SystemInformation = new Dictionary<string, string>();

        /// <summary>
        /// Default constructor, giving the default values (as stated above)
        /// </summary>
        public HdServerConfig()
        {
            Port = 9180;
            maxConcurrentCalls = 64;
            maxConcurrentSessions = 128;
            maxZippedLogFiles = 40;
            maxLogFiles = 20;
            maxIndexSize = 500000000;
            Language = "";
            MaxBackupMounts = 4;
            // The defaults above stay in place unless the file overrides them. Each LoadElementInt
            // call passes the same default, so a missing element leaves the value unchanged.
            LoadFromXml();
        }

        public void LoadFromXml()
        {
            try
            {
                // hdGeneral.cfg is preferred. If it is absent, settings are read from
                // hdServer.cfg, and hdGeneral.cfg is then written so the next load finds it. If
                // neither file exists, hdGeneral.cfg is written with the defaults.
                bool createMissing = false;
                string filepath = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
                if (!File.Exists(filepath))
                {
                    createMissing = true;
                    filepath = Path.Combine(DirHelper.ExecutableDir, "hdServer.cfg");
                }
                if (File.Exists(filepath))
                {
                    // FileShare.None makes the open fail while another process holds the file. The
                    // exception is only logged, and any fields read before a failure keep their
                    // loaded values.
                    using (var stream = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(stream);
                        var node = doc.SelectSingleNode("descendant::Server");
                        Port = XmlHelper.LoadElementInt(node, "port", 9180);
                        maxConcurrentCalls = XmlHelper.LoadElementInt(node, "maxConcurrentCalls", 64);
                        maxConcurrentSessions = XmlHelper.LoadElementInt(node, "maxConcurrentSessions", 128);
                        maxZippedLogFiles = XmlHelper.LoadElementInt(node, "maxZippedLogFiles", 40);
                        maxLogFiles = XmlHelper.LoadElementInt(node, "maxLogFiles", 20);
                        // The value is in bytes and must fit an int. 500000000 is about 500 MB,
                        // below int.MaxValue of about 2.1 GB.
                        maxIndexSize = XmlHelper.LoadElementInt(node, "maxIndexSize", 500000000);
                        Language = XmlHelper.LoadElementString(node, "language", Language);
                        MaxBackupMounts = XmlHelper.LoadElementInt(node, "maxBackupMounts", 4);
                        SystemInformation.Clear();
                        XmlNode info = node?["SystemInformation"];
                        if (info != null)
                        {
                            foreach (XmlNode entry in info.SelectNodes("Entry"))
                                SystemInformation[entry.Attributes["name"]?.Value ?? string.Empty] = entry.InnerText;
                        }
                    }
                }
                if (createMissing) SaveToXml();
            }
            catch (Exception ex)
            {
                // Load failures are only logged at Debug level, so construction never throws
                // because of the file.
                qualeliaLogger.Log(Level.Debug, $"HdServerConfig.LoadFromXml failed: {ex.Message}");
            }
        }

        /// <summary>
        /// tries to save the configuration in hdGeneral.cfg in the executable dir
        /// </summary>
        public void SaveToXml()
        {
            SaveToXml(out _);
        }

        /// <summary>
        /// As SaveToXml(); error is empty when the file was written, else the reason.
        /// </summary>
        public bool SaveToXml(out string error)
        {
            error = string.Empty;
            string filepath = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");

            try
            {
                string backupDir = Path.Combine(DirHelper.ExecutableDir, "Backup");
                // The backup is taken before FileMode.Create below truncates hdGeneral.cfg. A
                // backup failure does not stop the save.
                FileBackup.Backup(filepath, backupDir, "hdGeneral", 5, 5);
            }
            catch { /* Don't crash if backup fails, never corrupts user data since old file won't be deleted */ }

            try
            {
                using (var stream = File.Open(filepath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var TW = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    TW.Formatting = Formatting.Indented;
                    TW.WriteStartElement("Server");
                    XmlHelper.AddElement(TW, "port", Port);
                    XmlHelper.AddElement(TW, "maxConcurrentCalls", maxConcurrentCalls);
                    XmlHelper.AddElement(TW, "maxConcurrentSessions", maxConcurrentSessions);
                    XmlHelper.AddElement(TW, "maxZippedLogFiles", maxZippedLogFiles);
                    XmlHelper.AddElement(TW, "maxLogFiles", maxLogFiles);
                    XmlHelper.AddElement(TW, "maxIndexSize", maxIndexSize);
                    // An empty Language is not written. On load, a missing language element keeps
                    // the current Language, which starts as "".
                    if (!string.IsNullOrEmpty(Language))
                    {
                        XmlHelper.AddElement(TW, "language", Language);
                    }
                    XmlHelper.AddElement(TW, "maxBackupMounts", MaxBackupMounts);
                    TW.WriteStartElement("SystemInformation");
                    foreach (KeyValuePair<string, string> entry in SystemInformation)
                    {
                        TW.WriteStartElement("Entry");
                        TW.WriteAttributeString("name", entry.Key);
                        TW.WriteString(entry.Value);
                        TW.WriteEndElement();
                    }
                    TW.WriteEndElement();
                    TW.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                qualeliaLogger.Log(Level.Debug, $"HdServerConfig.SaveToXml failed: {ex.Message}");
            }
            return error.Length == 0;
        }
    }
}
