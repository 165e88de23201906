// Stand-in for what the HD server keeps: stores, server and store configuration, database
// connections and time period tables, backup schedule and history, users, e-mail/SNMP/HD API/
// OPC UA/access settings, queries, log lines and the connected clients. It lives in memory and,
// but for the clients, in one XML file per item in the data folder (written by
// DataContractSerializer), so it survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;

namespace HdServer
{
	/// <summary>
	/// One connected session: its callback channel and how it shows in the reader list.
	/// </summary>
	internal class Session
	{
		public object Callback;
		public HdReaderInfo Info;
		/// <summary>
		/// Time of the session's last call (clients ping every 4 s when idle).
		/// </summary>
		public DateTime LastCall = DateTime.UtcNow;
		public bool LogSubscribed;
		/// <summary>
		/// The logged-in user (null: none, as for "anonymous").
		/// </summary>
		public StoredUser User;
		/// <summary>
		/// Set for a writer session: it shows in the writer list instead of the reader list.
		/// </summary>
		public HdWriterInfo Writer;
		/// <summary>
		/// Bytes the session moved (written, transferred) in the last 2 s, per second.
		/// </summary>
		public readonly BitrateCalculator Moved = new BitrateCalculator(TimeSpan.FromSeconds(2));
	}

	[DataContract]
	internal class StoredUser
	{
		[DataMember] public string Name;
		[DataMember] public string Password;
		[DataMember] public bool Admin;
		/// <summary>
		/// The user with the rights last given to it (a PdaClientADUser for a directory user or
		/// group, whose Name is its encoded name); null: no rights.
		/// </summary>
		[DataMember] public PdaClientUser User;
	}

	internal static class State
	{
		public static readonly object Lock = new object();
		public static string DataDir;
		public static string ConfigFile;
		public static int Port;
		public static string Language;
		public static Guid ServerId;
		public static List<HdStoreConfig> Stores;
		/// <summary>
		/// BackupTaskSchedule as the XML its SaveToXml writes.
		/// </summary>
		public static string Schedule;
		public static List<BackupResult> History;
		public static List<StoredUser> Users;
		public static HdEmailConfig Email;
		public static SnmpConfig Snmp;
		public static HdApiConfig Api;
		public static OpcConfig Opc;
		public static HdSACConfig Sac;
		public static List<BackupAttachment> Attachments;
		public static List<BackupInfo> Mounts;
		public static List<MultiEventQuery> Queries;
		public static Dictionary<HdQueryType, List<MultiHdQuery>> HdQueries;
		public static List<EventNoteConfig> Annotations;
		/// <summary>
		/// The stores' database connections as last set (XML under a "Connections" root).
		/// </summary>
		public static string DbConfigs;
		/// <summary>
		/// The time period tables the stand-in keeps for the connections, by "db type/database".
		/// </summary>
		public static Dictionary<string, List<string>> Databases;
		public static readonly List<HdLogEntry> LogEntries = new List<HdLogEntry>();
		public static readonly List<Session> Sessions = new List<Session>();
		/// <summary>
		/// The writer sessions' entries (Session.Writer).
		/// </summary>
		public static readonly List<HdWriterInfo> Writers = new List<HdWriterInfo>();
		private static int lastId;
		private static Timer sessionCheck;

		public static int NextId() => Interlocked.Increment(ref lastId);

		public static void Open(string dataDir, string configFile)
		{
			DataDir = dataDir;
			Directory.CreateDirectory(Path.Combine(DataDir, "Log"));
			ConfigFile = configFile ?? Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
			string error = ReadConfig();
			if (error.Length > 0)
				Console.Error.WriteLine(error);
			Load();
		}

		/// <summary>
		/// Reads port and language from hdGeneral.cfg (Server/port, Server/language, as
		/// HdServerConfig writes them); a missing file means port 9180. Returns an error text.
		/// </summary>
		public static string ReadConfig()
		{
			Port = 9180;
			Language = "";
			if (!File.Exists(ConfigFile))
				return "";
			try
			{
				var doc = new XmlDocument();
				doc.Load(ConfigFile);
				var node = doc.SelectSingleNode("descendant::Server");
				Port = XmlHelper.LoadElementInt(node, "port", 9180);
				Language = XmlHelper.LoadElementString(node, "language", "");
				return "";
			}
			catch (Exception ex)
			{
				return ConfigFile + ": " + ex.Message;
			}
		}

		/// <summary>
		/// (Re)reads every kept item from the data folder; what is missing starts as a fresh
		/// server has it: one time store in the data folder and the user admin without password.
		/// </summary>
		public static void Load()
		{
			lock (Lock)
			{
				ServerId = Load("ServerId", Guid.NewGuid);
				Stores = Load("Stores", () => new List<HdStoreConfig> { NewStore("Default") });
				Schedule = Load("BackupSchedule", () => ToXml(new BackupTaskSchedule()));
				History = Load("BackupHistory", () => new List<BackupResult>());
				Users = Load("Users", () => new List<StoredUser> { new StoredUser { Name = "admin", Password = "", Admin = true } });
				Email = Load("Email", () => new HdEmailConfig());
				Snmp = Load("Snmp", () => new SnmpConfig());
				Api = Load("HdApi", () => new HdApiConfig());
				Opc = Load("OpcUa", () => new OpcConfig());
				Sac = Load("ServerAccess", () => new HdSACConfig());
				Attachments = Load("Attachments", () => new List<BackupAttachment>());
				Mounts = Load("Mounts", () => new List<BackupInfo>());
				Queries = Load("Queries", () => new List<MultiEventQuery>());
				HdQueries = Load("HdQueries", () => new Dictionary<HdQueryType, List<MultiHdQuery>>());
				Annotations = Load("Annotations", () => new List<EventNoteConfig>());
				DbConfigs = Load("DbConfigs", () => "");
				Databases = Load("Databases", () => new Dictionary<string, List<string>>());
			}
		}

		public static HdStoreConfig NewStore(string name)
		{
			var store = new HdStoreConfig(name, HdStoreType.Time);
			store.Storage.UncPath = new UncPath(Path.Combine(DataDir, "Stores", name));
			return store;
		}

		private static T Load<T>(string name, Func<T> make)
		{
			string file = Path.Combine(DataDir, name + ".xml");
			if (File.Exists(file))
				return ReadXml<T>(file);
			T value = make();
			Save(name, value);
			return value;
		}

		/// <summary>
		/// Writes one kept item; callers hold Lock.
		/// </summary>
		public static void Save<T>(string name, T value)
		{
			WriteXml(Path.Combine(DataDir, name + ".xml"), value);
		}

		public static T ReadXml<T>(string file)
		{
			using (var stream = File.OpenRead(file))
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
		}

		public static void WriteXml<T>(string file, T value)
		{
			using (var writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
				new DataContractSerializer(typeof(T)).WriteObject(writer, value);
		}

		public static string ToXml(BackupTaskSchedule schedule)
		{
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
				schedule.SaveToXml(writer, true);
			return text.ToString();
		}

		public static BackupTaskSchedule ScheduleFromXml(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return BackupTaskSchedule.LoadFromXml(doc, true);
		}

		/// <summary>
		/// Adds a line to the server log (memory and Log\hdServerLog.txt) and tells the sessions
		/// that subscribed to the log.
		/// </summary>
		public static void Log(HdValidationType type, string text)
		{
			lock (Lock)
			{
				var stamp = DateTime.UtcNow;
				var last = LogEntries.LastOrDefault();
				LogEntries.Add(new HdLogEntry((int)type, stamp, "HdServer", text, last != null && last.Stamp == stamp ? last.Counter + 1 : 0));
				if (LogEntries.Count > 2000)
					LogEntries.RemoveRange(0, 1000);
				File.AppendAllText(Path.Combine(DataDir, "Log", "hdServerLog.txt"), stamp.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") + " " + type + " " + text + Environment.NewLine);
			}
			Send<IHdLogCallback>(c => c.UpdateLog(), s => s.LogSubscribed);
		}

		/// <summary>
		/// Calls every session whose callback is a T (and that passes the filter); a session that
		/// cannot be reached is dropped.
		/// </summary>
		public static void Send<T>(Action<T> call, Func<Session, bool> filter = null) where T : class
		{
			Session[] targets;
			lock (Lock)
				targets = Sessions.Where(s => s.Callback is T && (filter == null || filter(s))).ToArray();
			foreach (var session in targets)
			{
				try
				{
					call((T)session.Callback);
				}
				catch (Exception)
				{
					Drop(session);
				}
			}
		}

		public static void Connect(Session session)
		{
			if (session.Callback is IHdWriterCallback)
				session.Writer = WriterInfo(session, "", 0);
			lock (Lock)
			{
				Sessions.Add(session);
				if (session.Writer != null)
					Writers.Add(session.Writer);
			}
			Log(HdValidationType.Info, "Client connected: " + session.Info.Source + " (" + session.Info.IpAddress + ")");
			Send<IHdInfoCallback>(c => { if (session.Writer != null) c.UpdateWriters(); else c.UpdateReaders(); });
		}

		/// <summary>
		/// A writer session's entry in the writer list, for the store it writes.
		/// </summary>
		public static HdWriterInfo WriterInfo(Session session, string store, int signals)
		{
			var info = session.Info;
			return new HdWriterInfo(info.Source, info.Version, info.IpAddress, session.User?.Name ?? info.Username, info.StampConnect, store, signals, false, info.Type);
		}

		public static void Drop(Session session)
		{
			bool removed;
			lock (Lock)
			{
				removed = Sessions.Remove(session);
				Writers.Remove(session.Writer);
			}
			if (!removed)
				return;
			Log(HdValidationType.Info, "Client disconnected: " + session.Info.Source);
			Send<IHdInfoCallback>(c => { if (session.Writer != null) c.UpdateWriters(); else c.UpdateReaders(); });
		}

		/// <summary>
		/// Every 10 s drops the sessions without a call for 30 s: under Mono a service channel
		/// stays open when its client is gone.
		/// </summary>
		public static void StartSessionCheck()
		{
			sessionCheck = new Timer(_ =>
			{
				Session[] gone;
				lock (Lock)
					gone = Sessions.Where(s => DateTime.UtcNow - s.LastCall > TimeSpan.FromSeconds(30)).ToArray();
				foreach (var session in gone)
					Drop(session);
			}, null, 10000, 10000);
		}

		/// <summary>
		/// A path starting with one backslash is relative to the data folder (as the program
		/// names files the server made for it, e.g. \certificates\Temp\Export.pfx); others are
		/// server paths as given. As on Windows, the file name's case does not matter.
		/// </summary>
		public static string MapPath(string path)
		{
			if (string.IsNullOrEmpty(path))
				return path;
			path = path.StartsWith("\\") && !path.StartsWith("\\\\") ? Path.Combine(DataDir, path.Replace('\\', '/').TrimStart('/')) : TransferRequest.Resolve(path);
			string dir = Path.GetDirectoryName(path);
			if (File.Exists(path) || Directory.Exists(path) || !Directory.Exists(dir))
				return path;
			return Directory.EnumerateFileSystemEntries(dir).FirstOrDefault(e => string.Equals(Path.GetFileName(e), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase)) ?? path;
		}

		/// <summary>
		/// Zips the kept files into the stream, naming each file to progress, and the log folder:
		/// all of it without options, else only with diagnostic data and then its lines of the
		/// diagnostic range (lines start with their local stamp; a line without one goes with the
		/// line before). There are no Windows logs to add here.
		/// </summary>
		public static void WriteSupportZip(Stream target, HdSupportOptions options, Action<int, string> progress)
		{
			var files = Directory.GetFiles(DataDir, "*.xml").Concat(options == null || options.DiagnosticData ? Directory.GetFiles(Path.Combine(DataDir, "Log")) : new string[0]).ToArray();
			using (var zip = new ZipArchive(target, ZipArchiveMode.Create, true))
			{
				for (int i = 0; i < files.Length; i++)
				{
					progress?.Invoke(100 * i / files.Length, Path.GetFileName(files[i]));
					using (var stream = new FileStream(files[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using (var entry = zip.CreateEntry(files[i].Substring(DataDir.Length + 1).Replace('\\', '/')).Open())
					{
						if (options == null || !files[i].StartsWith(Path.Combine(DataDir, "Log")))
						{
							stream.CopyTo(entry);
							continue;
						}
						bool inRange = false;
						using (var reader = new StreamReader(stream))
						using (var writer = new StreamWriter(entry))
						{
							for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
							{
								if (line.Length >= 19 && DateTime.TryParseExact(line.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.AssumeLocal, out var stamp))
									inRange = options.DiagnosticRange.Contains(stamp);
								if (inRange)
									writer.WriteLine(line);
							}
						}
					}
				}
			}
		}

		public static long DirSize(string dir)
		{
			return !string.IsNullOrEmpty(dir) && Directory.Exists(dir)
				? new DirectoryInfo(dir).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length)
				: 0;
		}

		public static List<HdStoreInfo> StoreInfos(bool online, bool mounted)
		{
			var list = new List<HdStoreInfo>();
			lock (Lock)
			{
				if (online)
				{
					foreach (var cfg in Stores)
					{
						var signals = ReaderStore(cfg);
						var ranges = Slice.Ranges(cfg.Storage.UncPath.Dir);
						list.Add(new HdStoreInfo(cfg, DirSize(cfg.Storage.UncPath.Dir) / 1e9f, cfg.TempStorage.Enabled ? DirSize(cfg.TempStorage.UncPath.Dir) / 1e9f : 0,
							ranges.Count > 0 ? ranges.Last().StopTicks - ranges[0].StartTicks : 0, Enumerable.Range(0, signals.SignalCount).Any(i => signals.SignalAt(i).Active), signals.SignalCount, null, StoreMigration.Targets(cfg.Name)));
					}
				}
				if (mounted)
					list.AddRange(Mounts.Select(m => new HdStoreInfo(m)));
			}
			return list;
		}

		/// <summary>
		/// The file that keeps the data written for a signal of the store (in its folder).
		/// </summary>
		public static string SignalFile(HdStoreConfig cfg, string id) => SignalFile(cfg.Storage.UncPath.Dir, id);

		/// <summary>
		/// The file that keeps the data written for a signal in a store folder (or a copy of one).
		/// </summary>
		public static string SignalFile(string dir, string id)
		{
			return Path.Combine(dir, string.Concat(id.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)) + ".dat");
		}

		/// <summary>
		/// The signals written to the store, as writers configured them (Signals.xml in its folder).
		/// </summary>
		public static List<TimeReaderSignal> ReadSignals(HdStoreConfig cfg) => ReadSignals(cfg.Storage.UncPath.Dir);

		/// <summary>
		/// The signals listed in a store folder (or a copy of one).
		/// </summary>
		public static List<TimeReaderSignal> ReadSignals(string dir)
		{
			string file = Path.Combine(dir, "Signals.xml");
			return File.Exists(file) ? ReadXml<List<TimeReaderSignal>>(file) : new List<TimeReaderSignal>();
		}

		public static void SaveSignals(HdStoreConfig cfg, List<TimeReaderSignal> signals)
		{
			Directory.CreateDirectory(cfg.Storage.UncPath.Dir);
			WriteXml(Path.Combine(cfg.Storage.UncPath.Dir, "Signals.xml"), signals);
		}

		/// <summary>
		/// The file keeping the rows of a time period of the store (TimePeriod/{its id}.xml in the
		/// store folder, so they follow a renamed time period).
		/// </summary>
		public static string TimePeriodFile(HdStoreConfig cfg, TimePeriodConfig tp)
			=> Path.Combine(TimePeriodConfig.GetInternalDbDirectoryPath(cfg.Storage.UncPath.Dir), tp.Id + ".xml");

		/// <summary>
		/// The store as readers see it: its signals, each active once data was written for it.
		/// </summary>
		public static HdReaderStore ReaderStore(HdStoreConfig cfg) => ReaderStore(cfg.Storage.UncPath.Dir, cfg.Name);

		/// <summary>
		/// A store folder (or a copy of one, as a backup) as readers see it, under the store's name.
		/// </summary>
		public static HdReaderStore ReaderStore(string dir, string name)
		{
			var signals = ReadSignals(dir).Select(s =>
			{
				var signal = new TimeReaderSignal(s.Id, s.Type, s.Text, File.Exists(SignalFile(dir, s.Id)), true, false, s.DataTypeX, s.DataTypeY);
				foreach (var field in s.InfoFields)
					field.Value.ForEach(v => signal.AddInfo(field.Key, v));
				return signal;
			});
			return new TimeReaderStore(new HdStoreId("localhost", Port, name), signals.ToList());
		}

		public static HdStoreConfig FindStore(string name)
		{
			lock (Lock)
				return Stores.FirstOrDefault(s => s.Name == name);
		}
	}
}
