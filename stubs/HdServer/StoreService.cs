// Stand-in for the HD server's store, config and browse services ("HdStoreService",
// "HdConfigService", "HdBrowseService"): store configurations (a store is a folder; set configs
// are kept and their folders made), the stores' database connections as set and the time period
// tables of the databases (kept by the stand-in itself, which reaches no database server), disk
// space and path tests on the server's file system, the server's queries, annotations and users,
// reloading of hdGeneral.cfg and of the data folder, and browsing the server's file system (a
// path starting with one backslash is in the data folder).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;
using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.SqlDialect.Commands;

namespace HdServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class StoreService : IHdStoreContract
	{
		private string user = "";

		private static IHdStoreCallback Callback => OperationContext.Current.GetCallbackChannel<IHdStoreCallback>();

		/// <summary>
		/// 5: takes hidden credentials through SetUserCredentialsV2.
		/// </summary>
		public int GetVersion() => 5;

		/// <summary>
		/// The password comes hashed; the stand-in only notes who works with the stores.
		/// </summary>
		public void SetUserCredentials(HdUserType type, string userName, string password) => user = userName;

		public void SetUserCredentialsV2(HdUserType type, string userName, string password) => user = ObfuscateHelper.Deobfuscate(userName);

		public HdStoreType[] GetStoreTypes() => (HdStoreType[])Enum.GetValues(typeof(HdStoreType));

		public HdStoreConfig[] GetStoreConfigs()
		{
			lock (State.Lock)
				return State.Stores.ToArray();
		}

		public List<HdStoreInfo> GetStoreInfos(bool online, bool diagnostic, bool mounted) => State.StoreInfos(online, mounted);

		public void SetStoreConfigs(HdStoreConfig[] oldConfigs, HdStoreConfig[] newConfigs, bool deleteData) => Set(newConfigs, oldConfigs, false, deleteData, null, null);

		public void SetStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, string dbConfigs) => Set(newConfigs, oldConfigs, force, false, dbConfigs, null);

		public void SetStoreConfigsWithRenameTimePeriods(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, List<TimePeriodConfig> timePeriodsRenamed, string dbConfigs)
			=> Set(newConfigs, oldConfigs, force, false, dbConfigs, timePeriodsRenamed);

		public Task<bool> CheckStoreConfigs(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, string dbConfigs)
		{
			var messages = Check(newConfigs, dbConfigs);
			if (messages.Count > 0)
				Callback.Validate(messages.ToArray());
			return Task.FromResult(messages.Count == 0);
		}

		/// <summary>
		/// Names unique and not empty, each with a storage folder, which is made; the database
		/// connections, if given, XML.
		/// </summary>
		private List<HdValidationMessage> Check(HdStoreConfig[] newConfigs, string dbConfigs)
		{
			var messages = new List<HdValidationMessage>();
			foreach (var cfg in newConfigs)
			{
				if (string.IsNullOrEmpty(cfg.Name) || newConfigs.Count(c => c.Name == cfg.Name) > 1)
					messages.Add(new HdValidationMessage(HdValidationType.Error, "Store names must be unique and not empty: '" + cfg.Name + "'"));
				else if (!TestStoragePath(cfg.Storage, out var error))
					messages.Add(new HdValidationMessage(HdValidationType.Error, cfg.Name + ": " + error));
			}
			if (!string.IsNullOrEmpty(dbConfigs) && TestXml(dbConfigs) is string xmlError && xmlError.Length > 0)
				messages.Add(new HdValidationMessage(HdValidationType.Error, "Database connections: " + xmlError));
			return messages;
		}

		/// <summary>
		/// Takes the new configs if they pass Check and, unless forced, the old ones are those
		/// kept; folders of removed stores go if deleteData, the tables of renamed time periods
		/// are renamed in the databases kept, and given database connections are kept.
		/// </summary>
		private void Set(HdStoreConfig[] newConfigs, HdStoreConfig[] oldConfigs, bool force, bool deleteData, string dbConfigs, List<TimePeriodConfig> renamed)
		{
			var messages = Check(newConfigs, dbConfigs);
			lock (State.Lock)
			{
				if (!force && !State.Stores.Select(Key).SequenceEqual(oldConfigs.Select(Key)))
					messages.Add(new HdValidationMessage(HdValidationType.Error, "The store configuration was changed meanwhile"));
				if (messages.Count == 0)
				{
					foreach (var removed in oldConfigs.Where(o => !newConfigs.Any(n => n.Name == o.Name)))
					{
						if (deleteData && Directory.Exists(removed.Storage.UncPath.Dir))
							Directory.Delete(removed.Storage.UncPath.Dir, true);
						messages.Add(new HdValidationMessage(HdValidationType.Info, "Store " + removed.Name + " removed"));
					}
					foreach (var tp in renamed ?? new List<TimePeriodConfig>())
						RenameTables(tp);
					State.Stores = newConfigs.ToList();
					State.Save("Stores", State.Stores);
					if (dbConfigs != null)
					{
						State.DbConfigs = dbConfigs;
						State.Save("DbConfigs", dbConfigs);
					}
					messages.Add(new HdValidationMessage(HdValidationType.Info, "Store configuration saved"));
				}
			}
			var callback = Callback;
			callback.Validate(messages.ToArray());
			callback.SetStoreConfigsDone();
			State.Log(messages.Any(m => m.Type == HdValidationType.Error) ? HdValidationType.Error : HdValidationType.Info, "Store configuration set" + (user.Length > 0 ? " by " + user : "") + ": " + messages.Last().Text);
			State.Send<IHdInfoCallback>(c => c.UpdateStores());
		}

		private static string Key(HdStoreConfig cfg) => cfg.Name + "|" + cfg.Type + "|" + cfg.Storage.UncPath.Dir;

		/// <summary>
		/// Renames, in every database kept, the tables of the kept time period with the renamed
		/// one's id to its table names; callers hold Lock.
		/// </summary>
		private static void RenameTables(TimePeriodConfig renamed)
		{
			var old = KeptTimePeriod(t => t.Id == renamed.Id);
			if (old == null)
				return;
			foreach (var tables in State.Databases.Values)
				for (int i = 0; i < tables.Count; i++)
					tables[i] = tables[i] == old.TimePeriodTableName ? renamed.TimePeriodTableName : tables[i] == old.MetaDataTableName ? renamed.MetaDataTableName : tables[i];
			State.Save("Databases", State.Databases);
		}

		private static TimePeriodConfig KeptTimePeriod(Func<TimePeriodConfig, bool> match)
			=> State.Stores.SelectMany(s => s.TimePeriods ?? new TimePeriodConfig[0]).FirstOrDefault(match);

		public string GetDbConfigs()
		{
			lock (State.Lock)
				return State.DbConfigs;
		}

		public bool TestStoragePath(StorageConfig storage, out string msgError) => TestStoragePath(storage, out msgError, true);

		/// <summary>
		/// The folder can be read; with checkWrite it is made if missing and a file is written in it.
		/// </summary>
		public bool TestStoragePath(StorageConfig storage, out string msgError, bool checkWrite)
		{
			msgError = "";
			try
			{
				string dir = storage.UncPath.Dir;
				if (string.IsNullOrEmpty(dir))
					throw new ArgumentException("No storage path");
				if (checkWrite)
				{
					Directory.CreateDirectory(dir);
					string probe = Path.Combine(dir, ".write-test");
					File.WriteAllText(probe, "");
					File.Delete(probe);
				}
				Directory.GetFileSystemEntries(dir);
				return true;
			}
			catch (Exception ex)
			{
				msgError = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Sizes of the drive (mount) holding the path, and of the path's folder if asked.
		/// </summary>
		public void GetDiskSpace(UncPath path, out long diskTotal, out long diskFree, bool calcDirTotal, out long dirTotal)
		{
			string full = Path.GetFullPath(path.Dir);
			var drive = DriveInfo.GetDrives().Where(d => d.IsReady && full.StartsWith(d.RootDirectory.FullName)).OrderByDescending(d => d.RootDirectory.FullName.Length).First();
			diskTotal = drive.TotalSize;
			diskFree = drive.AvailableFreeSpace;
			dirTotal = calcDirTotal ? State.DirSize(full) : 0;
		}

		public long EstimateDiskSpace(BackupTask task)
		{
			lock (State.Lock)
				return State.Stores.Where(s => task.StoreNames.Contains(s.Name)).Sum(s => State.DirSize(s.Storage.UncPath.Dir));
		}

		/// <summary>
		/// Removes the signals from the store's signal list, with their data files; the readers
		/// are told.
		/// </summary>
		public void RemoveStoreSignals(string storeName, string[] signalIds)
		{
			var callback = Callback;
			var cfg = State.FindStore(storeName);
			if (cfg == null)
				callback.Validate(new[] { new HdValidationMessage(HdValidationType.Error, "Unknown store " + storeName) });
			else
			{
				lock (State.Lock)
				{
					State.SaveSignals(cfg, State.ReadSignals(cfg).Where(s => !signalIds.Contains(s.Id)).ToList());
					foreach (var id in signalIds)
						File.Delete(State.SignalFile(cfg, id));
				}
				State.Log(HdValidationType.Info, "Signals removed from store " + storeName + ": " + string.Join(", ", signalIds));
				State.Send<IHdSignalCallback>(c => c.UpdateSignals());
			}
			callback.RemoveStoreSignalsDone();
		}

		public Dictionary<int, string> GetStoreLocations(string storeName)
		{
			var cfg = State.FindStore(storeName);
			var locations = new Dictionary<int, string>();
			if (cfg != null)
			{
				locations[0] = cfg.Storage.UncPath.Dir;
				if (cfg.TempStorage.Enabled)
					locations[1] = cfg.TempStorage.UncPath.Dir;
			}
			return locations;
		}

		public bool TestStoreConfig(HdStoreConfig config, out string msgError) => TestStoragePath(config.Storage, out msgError);

		public void GetDiskSpace(HdStoreConfig cfg, out long diskTotal, out long diskFree) => GetDiskSpace(cfg.Storage.UncPath, out diskTotal, out diskFree, false, out _);

		public void GetDiskSpaceEx(HdStoreConfig cfg, out long dirTotal, out long diskTotal, out long diskFree) => GetDiskSpace(cfg.Storage.UncPath, out diskTotal, out diskFree, true, out dirTotal);

		public bool TestDbConfig(string dbType, string dbConfig, ref string msgError)
		{
			msgError = TestConnection(dbType, dbConfig);
			return msgError.Length == 0;
		}

		/// <summary>
		/// The stand-in keeps the databases itself and reaches no database server: a connection
		/// is usable when it names its db type and its configuration is XML. Returns an error text.
		/// </summary>
		private static string TestConnection(string dbType, string configuration) => string.IsNullOrEmpty(dbType) ? "No database type" : TestXml(configuration);

		private static string TestXml(string xml)
		{
			try
			{
				new XmlDocument().LoadXml(xml ?? "");
				return "";
			}
			catch (XmlException ex)
			{
				return ex.Message;
			}
		}

		private static string DbKey(DiscoverDatabaseRequest request) => request.DbType + "/" + request.Database;

		/// <summary>
		/// The steps that give the request's database the time period's table and meta table
		/// (renaming those of the kept time period of that name where the database has them),
		/// and the tables the database has after them; callers hold Lock.
		/// </summary>
		private static List<string> Diff(string timeperiodName, TimePeriodConfig timeperiod, DiscoverDatabaseRequest request, out List<string> tables)
		{
			string error = TestConnection(request.DbType, request.Configuration);
			if (error.Length == 0 && string.IsNullOrEmpty(request.Database))
				error = "No database";
			if (error.Length > 0)
				throw new FaultException(error);
			var plan = new List<string>();
			if (State.Databases.TryGetValue(DbKey(request), out var kept))
				tables = kept.ToList();
			else
			{
				tables = new List<string>();
				plan.Add("CREATE DATABASE " + request.Database);
			}
			var old = KeptTimePeriod(t => t.Name == timeperiodName);
			foreach (var (from, to) in new[] { (old?.TimePeriodTableName, timeperiod.TimePeriodTableName), (old?.MetaDataTableName, timeperiod.MetaDataTableName) })
			{
				if (tables.Contains(to))
					continue;
				if (from != null && tables.Contains(from))
				{
					plan.Add("RENAME TABLE " + from + " TO " + to);
					tables[tables.IndexOf(from)] = to;
				}
				else
				{
					plan.Add("CREATE TABLE " + to);
					tables.Add(to);
				}
			}
			return plan;
		}

		public Task<string> GetTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, DiscoverDatabaseRequest request)
		{
			lock (State.Lock)
				return Task.FromResult(string.Join("\n", Diff(timeperiodName, timeperiod, request, out _)));
		}

		/// <summary>
		/// Runs the plan if it is still the one GetTimeperiodSchemaDiff gives.
		/// </summary>
		public string ApplyTimeperiodSchemaDiff(string timeperiodName, TimePeriodConfig timeperiod, string plan, DiscoverDatabaseRequest request)
		{
			lock (State.Lock)
			{
				if (string.Join("\n", Diff(timeperiodName, timeperiod, request, out var tables)) != plan)
					return "ERROR:The tables of " + request.Database + " are no longer those the plan was made for";
				State.Databases[DbKey(request)] = tables;
				State.Save("Databases", State.Databases);
			}
			State.Log(HdValidationType.Info, "Tables of time period " + timeperiod.Name + " in " + request.Database + " brought up to date");
			return "";
		}

		public string[] GetDatabaseNames(DiscoverDatabaseRequest request)
		{
			string error = TestConnection(request.DbType, request.Configuration);
			if (error.Length > 0)
				throw new FaultException(error);
			lock (State.Lock)
				return State.Databases.Keys.Where(k => k.StartsWith(request.DbType + "/")).Select(k => k.Substring(request.DbType.Length + 1)).OrderBy(n => n).ToArray();
		}
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class ConfigService : IHdConfigContract
	{
		public bool IsValidVersion(string version) => version == "0";

		public Tuple<string, byte[]> GetSupportFiles()
		{
			var zip = new MemoryStream();
			State.WriteSupportZip(zip, null, null);
			return new Tuple<string, byte[]>("qualeliaHDSupport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip", zip.ToArray());
		}

		public string ReloadProjectFiles()
		{
			try
			{
				State.Load();
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
			State.Log(HdValidationType.Info, "Data folder read again");
			State.Send<IHdInfoCallback>(c => c.UpdateStores());
			return "";
		}

		/// <summary>
		/// A changed port takes effect when the server starts again.
		/// </summary>
		public string ReloadServerConfig()
		{
			int port = State.Port;
			string error = State.ReadConfig();
			State.Log(error.Length > 0 ? HdValidationType.Error : HdValidationType.Info, "Server configuration read again" + (error.Length > 0 ? ": " + error : ""));
			int configured = State.Port;
			State.Port = port;
			return error.Length > 0 ? error : configured != port ? "The port " + configured + " is used after a restart of the server" : "";
		}

		public string[] GetUserNames(HdUserType type)
		{
			lock (State.Lock)
				return State.Users.Select(u => u.Name).ToArray();
		}

		/// <summary>
		/// incoming are added or replace those of the same name, outgoing are removed.
		/// </summary>
		private static List<T> Merge<T>(List<T> current, List<T> incoming, List<T> outgoing, Func<T, string> key)
		{
			var changed = (incoming ?? new List<T>()).Concat(outgoing ?? new List<T>()).Select(key).ToList();
			return current.Where(c => !changed.Contains(key(c))).Concat(incoming ?? new List<T>()).ToList();
		}

		public bool SetQueries(List<MultiEventQuery> incoming, List<MultiEventQuery> outgoing, bool setclients)
		{
			lock (State.Lock)
			{
				State.Queries = Merge(State.Queries, incoming, outgoing, q => q.FullName);
				State.Save("Queries", State.Queries);
			}
			State.Log(HdValidationType.Info, "Event queries changed");
			return true;
		}

		public bool SetHdQueries(HdQueryType type, List<MultiHdQuery> incoming, List<MultiHdQuery> outgoing, bool setclients)
		{
			lock (State.Lock)
			{
				State.HdQueries[type] = Merge(State.HdQueries.TryGetValue(type, out var list) ? list : new List<MultiHdQuery>(), incoming, outgoing, q => q.Group + "/" + q.Name);
				State.Save("HdQueries", State.HdQueries);
			}
			State.Log(HdValidationType.Info, type + " queries changed");
			return true;
		}

		public KeyValuePair<bool, string> SetAnnotations(List<EventNoteConfig> incoming, List<EventNoteConfig> outgoing)
		{
			lock (State.Lock)
			{
				var unknown = (incoming ?? new List<EventNoteConfig>()).FirstOrDefault(n => !State.Stores.Any(s => s.Name == n.StoreName));
				if (unknown != null)
					return new KeyValuePair<bool, string>(false, "Unknown store " + unknown.StoreName);
				State.Annotations = Merge(State.Annotations, incoming, outgoing, n => n.StoreName);
				State.Save("Annotations", State.Annotations);
			}
			State.Log(HdValidationType.Info, "Annotations changed");
			return new KeyValuePair<bool, string>(true, "");
		}
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class BrowseService : IHdBrowseContract
	{
		public bool IsValidVersion(string version) => version == "0";

		public List<HdDriveInfo> GetDrives() => DriveInfo.GetDrives().Select(d => new HdDriveInfo(d.RootDirectory.FullName, d.DriveType)).ToList();

		public List<string> GetDirectories(string dir) => Directory.GetDirectories(State.MapPath(dir)).ToList();

		public List<string> GetFiles(string dir) => Directory.GetFiles(State.MapPath(dir)).ToList();

		/// <summary>
		/// The icon of a file; folders have none.
		/// </summary>
		public Bitmap GetImage(string dir)
		{
			string path = State.MapPath(dir);
			return File.Exists(path) ? Icon.ExtractAssociatedIcon(path)?.ToBitmap() : null;
		}

		public bool FileExists(string file) => File.Exists(State.MapPath(file));

		public bool Delete(string file)
		{
			string path = State.MapPath(file);
			if (!File.Exists(path))
				return false;
			File.Delete(path);
			State.Log(HdValidationType.Info, "File deleted: " + path);
			return true;
		}

		public bool DirExists(string dir) => Directory.Exists(State.MapPath(dir));
	}
}
