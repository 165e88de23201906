// Stand-in for the HD server's info service ("HdInfoService", IHdInfoContract): server state,
// licence (none), clients, stores, log, server access control, and the jobs run on stores:
// backups (manual and scheduled: the store folders are copied into the destination, each copy
// with a BackupInfo.xml that scans find), backup scans, restore (copy back), attach and mount
// (kept as lists), support files (a zip of the log and kept files). Stores list the signals the
// writer service wrote to them, but data is not read back here, so segment, erase and lost-segment
// answers are empty; a store migration runs in StoreMigration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using qualelia.HD.Common;
using qualelia.HD.Common.General;

namespace HdServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class InfoService : SessionService<IHdInfoCallback>, IHdInfoContract
	{
		/// <summary>
		/// Ends a started job in the job's message callback; the program takes it by type 0 (Debug).
		/// </summary>
		private static HdValidationMessage Finished => new HdValidationMessage(HdValidationType.Debug, "$OPERATION_FINISHED");

		private class BackupRun
		{
			public BackupTask Task;
			public BackupActive Active;
			public volatile bool Cancel;
		}

		private static readonly Dictionary<int, BackupRun> backups = new Dictionary<int, BackupRun>();
		private static BackupRestoreTask restore;
		private static volatile bool cancelRestore;
		private volatile bool cancelScan;
		private static string sacLock;
		private static DateTime scheduleChecked = DateTime.UtcNow;
		private static Timer scheduler;

		#region server, licence, clients, stores

		public HdConnectionStatus GetConnectionStatus() => HdConnectionStatus.Online;

		public Guid GetServerId() => State.ServerId;

		/// <summary>
		/// No licence: no licence contents and no licensed clients; the counts are those in use.
		/// </summary>
		public LicenseInformation GetLicenseInfo()
		{
			lock (State.Lock)
				return new LicenseInformation(null) { EnabledHdStores = State.Stores.Count(s => s.Enabled) };
		}

		public List<HdReaderInfo> GetReaderList()
		{
			lock (State.Lock)
				return State.Sessions.Where(s => s.Writer == null).Select(s => s.Info).ToList();
		}

		public List<HdWriterInfo> GetWriterList()
		{
			lock (State.Lock)
				return State.Writers.ToList();
		}

		public List<HdReaderInfoVar> GetReaderListVar() => GetReaderList().Select(r => new HdReaderInfoVar { ThroughputDisk = r.ThroughputDisk, ThroughputBuffer = r.ThroughputBuffer }).ToList();

		public List<HdWriterInfoVar> GetWriterListVar() => GetWriterList().Select(w => new HdWriterInfoVar { ThroughputDisk = w.ThroughputDisk, ThroughputBuffer = w.ThroughputBuffer, BufferBytes = w.BufferBytes, BufferPct = w.BufferPct }).ToList();

		public List<HdStoreInfo> GetStoreList(bool online, bool diagnostic, bool mounted) => State.StoreInfos(online, mounted);

		/// <summary>
		/// A backup covers the range written into its BackupInfo; stores have no time data here.
		/// </summary>
		public List<TimeRangeUtc> FindBackupRanges(UncPath path, bool isStore)
		{
			var info = isStore ? null : ReadBackup(path.Dir);
			return info != null && info.Range != TimeRangeUtc.Invalid ? new List<TimeRangeUtc> { info.Range } : new List<TimeRangeUtc>();
		}

		public long EstimateRestoreSize(BackupInfo backup, UncPath destination) => State.DirSize(backup.Path.Dir);

		#endregion

		#region signals, segments, notification, log

		private static HdReaderStore ReaderStore(HdStoreConfig cfg) => State.ReaderStore(cfg);

		public List<HdReaderStore> GetSignals()
		{
			lock (State.Lock)
				return State.Stores.Select(ReaderStore).ToList();
		}

		public HdReaderStore GetStoreSignals(string storeName, int maxSignals)
		{
			var cfg = State.FindStore(storeName);
			return cfg == null ? null : ReaderStore(cfg);
		}

		public IEnumerable<HdReaderSignal> GetStoreSignalsChunks(string storeName, int startIndex, int maxSignals) => GetStoreSignals(storeName, maxSignals)?.GetSignals(startIndex, maxSignals).ToList() ?? new List<HdReaderSignal>();

		public List<string> GetStoreNames(bool online, bool diagnostic, bool mounted) => State.StoreInfos(online, mounted).Select(s => s.Name).ToList();

		public HdReaderStore GetSignalsAt(UncPath uncPath)
		{
			lock (State.Lock)
			{
				var cfg = State.Stores.FirstOrDefault(s => s.Storage.UncPath.Dir == uncPath.Dir);
				return cfg == null ? null : ReaderStore(cfg);
			}
		}

		public List<EventNoteConfig> GetNoteSignals() => new List<EventNoteConfig>();

		public string GetNewNoteSignalId(string storeName) => Guid.NewGuid().ToString();

		public List<EventConfig> GetEventSignals() => new List<EventConfig>();

		public HdSegmentInfo GetSegmentFirst(HdSegmentRequest request) => null;

		public HdSegmentInfo GetSegmentLast(HdSegmentRequest request) => null;

		public List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request) => new List<HdSegmentInfo>();

		public HdSegmentFileInfo GetFileInfo(UncPath storePath, long segmentId) => null;

		public void NotifyClients(HdNotification notification) => State.Send<IHdNotifyCallback>(c => c.Notify(notification));

		public List<HdLogEntry> GetLogAfter(DateTime stamp)
		{
			lock (State.Lock)
				return State.LogEntries.Where(e => e.Stamp > stamp).ToList();
		}

		public void UpdateLogSubscription(bool subscribe) => session.LogSubscribed = subscribe;

		#endregion

		#region backup

		public int AddBackupTask(BackupTask task)
		{
			if (task?.UncPath == null || string.IsNullOrEmpty(task.UncPath.Dir) || task.StoreNames == null || task.StoreNames.Count == 0)
				return -1;
			int id = State.NextId();
			lock (backups)
				backups[id] = new BackupRun { Task = task };
			return id;
		}

		public bool StartBackupTask(int taskId, bool waitForCompletion)
		{
			BackupRun run;
			lock (backups)
			{
				if (!backups.TryGetValue(taskId, out run) || run.Active != null)
					return false;
				run.Active = new BackupActive(taskId, 0, DateTime.Now, new BackupResult("Manual", run.Task, new TimeRangeUtc(DateTime.UtcNow.Ticks, DateTime.UtcNow.Ticks, true)));
			}
			var job = Task.Run(() =>
			{
				var result = RunBackup(taskId, run);
				State.Send<IHdBackupCallback>(c => c.BackupMessage(-1, result.Summary.Last()));
			});
			if (waitForCompletion)
				job.Wait();
			return true;
		}

		public void CancelBackupTask(int taskId)
		{
			lock (backups)
			{
				if (backups.TryGetValue(taskId, out var run))
					run.Cancel = true;
			}
		}

		public List<BackupActive> GetActiveBackups()
		{
			lock (backups)
				return backups.Values.Where(r => r.Active != null).Select(r => r.Active).ToList();
		}

		public List<BackupResult> GetBackupHistory(TimeRangeUtc range)
		{
			lock (State.Lock)
				return State.History.Where(r => r.Range.StopTicks >= range.StartTicks && r.Range.StartTicks <= range.StopTicks).ToList();
		}

		public string GetBackupSchedule()
		{
			lock (State.Lock)
				return State.Schedule;
		}

		public bool SetBackupSchedule(string scheduleXml)
		{
			try
			{
				State.ScheduleFromXml(scheduleXml);
			}
			catch (Exception)
			{
				return false;
			}
			lock (State.Lock)
			{
				State.Schedule = scheduleXml;
				State.Save("BackupSchedule", scheduleXml);
			}
			State.Log(HdValidationType.Info, "Backup schedule changed");
			State.Send<IHdBackupCallback>(c => c.UpdateBackupSchedule());
			return true;
		}

		/// <summary>
		/// Starts the check of the backup schedule, every 30 s: each task whose trigger time has
		/// passed since the last check runs as a backup named after its trigger.
		/// </summary>
		public static void StartScheduler()
		{
			scheduler = new Timer(_ =>
			{
				BackupTaskSchedule schedule;
				lock (State.Lock)
					schedule = State.ScheduleFromXml(State.Schedule);
				var tasks = new List<BackupTask>();
				var triggers = new List<BackupTrigger>();
				while (schedule.Calculate(scheduleChecked, tasks, triggers, out var stamp) && stamp <= DateTime.UtcNow)
				{
					for (int i = 0; i < tasks.Count; i++)
					{
						var run = new BackupRun { Task = tasks[i] };
						run.Active = new BackupActive(State.NextId(), 0, DateTime.Now, new BackupResult(triggers[i].Id, triggers[i].Name, tasks[i], new TimeRangeUtc(DateTime.UtcNow.Ticks, DateTime.UtcNow.Ticks, true)));
						lock (backups)
							backups[run.Active.TaskId] = run;
						Task.Run(() => RunBackup(run.Active.TaskId, run));
					}
					scheduleChecked = stamp;
					tasks.Clear();
					triggers.Clear();
				}
			}, null, 0, 30000);
		}

		/// <summary>
		/// Copies each store folder of the task into a new folder of the destination, with a
		/// BackupInfo.xml, and files the result in the history.
		/// </summary>
		private static BackupResult RunBackup(int id, BackupRun run)
		{
			var result = run.Active.Result;
			var started = DateTime.UtcNow;
			void Message(HdValidationType type, string text)
			{
				var message = new HdValidationMessage(type, text);
				result.Messages.Add(message);
				State.Send<IHdBackupCallback>(c => c.BackupMessage(id, message));
			}
			State.Send<IHdBackupCallback>(c => c.UpdateBackups(true, false));
			var names = run.Task.StoreNames;
			for (int i = 0; i < names.Count && !run.Cancel; i++)
			{
				var cfg = State.FindStore(names[i]);
				if (cfg == null)
				{
					Message(HdValidationType.Error, "Unknown store " + names[i]);
					continue;
				}
				try
				{
					string target = Path.Combine(run.Task.UncPath.Dir, cfg.Name + "_" + started.ToLocalTime().ToString("yyyyMMdd_HHmmss"));
					CopyDir(cfg.Storage.UncPath.Dir, target, () => run.Cancel);
					var info = new BackupInfo { Path = new UncPath(target), StoreName = cfg.Name, StoreType = cfg.Type, OriginConfig = cfg, Range = new TimeRangeUtc(started.Ticks, started.Ticks, true) };
					State.WriteXml(Path.Combine(target, "BackupInfo.xml"), info);
					Message(HdValidationType.Info, "Store " + cfg.Name + " backed up to " + target);
				}
				catch (Exception ex)
				{
					Message(HdValidationType.Error, "Store " + cfg.Name + ": " + ex.Message);
				}
				run.Active.PctProgress = 100f * (i + 1) / names.Count;
			}
			bool failed = run.Cancel || result.Messages.Any(m => m.Type == HdValidationType.Error);
			result.Summary.Add(new HdValidationMessage(failed ? HdValidationType.Error : HdValidationType.Info, run.Cancel ? "Backup cancelled" : failed ? "Backup failed" : "Backup done"));
			result.Range = new TimeRangeUtc(started.Ticks, DateTime.UtcNow.Ticks, true);
			lock (backups)
				backups.Remove(id);
			lock (State.Lock)
			{
				State.History.Add(result);
				State.Save("BackupHistory", State.History);
			}
			State.Log(failed ? HdValidationType.Error : HdValidationType.Info, result.TriggerName + ": " + result.Summary[0].Text);
			State.Send<IHdBackupCallback>(c => c.UpdateBackups(true, false));
			return result;
		}

		private static void CopyDir(string source, string target, Func<bool> cancel)
		{
			Directory.CreateDirectory(target);
			if (!Directory.Exists(source))
				return;
			foreach (var file in Directory.EnumerateFiles(source, "*", SearchOption.AllDirectories))
			{
				if (cancel())
					return;
				string copy = Path.Combine(target, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy, true);
			}
		}

		private static BackupInfo ReadBackup(string dir)
		{
			string file = Path.Combine(dir ?? "", "BackupInfo.xml");
			try
			{
				if (!File.Exists(file))
					return null;
				var info = State.ReadXml<BackupInfo>(file);
				info.Path = new UncPath(dir);
				return info;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Reports every backup in the folder (deep: in any subfolder, else the folder and its
		/// children) that fits the store type, name (if given) and range; null ends the scan.
		/// </summary>
		public bool StartBackupScan(UncPath path, HdStoreType type, string storeName, TimeRangeUtc range, bool deep)
		{
			if (!Directory.Exists(path.Dir))
				return false;
			cancelScan = false;
			var callback = Callback;
			Task.Run(() =>
			{
				try
				{
					var dirs = new[] { path.Dir }.Concat(Directory.EnumerateDirectories(path.Dir, "*", deep ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
					foreach (var dir in dirs.TakeWhile(_ => !cancelScan))
					{
						var info = ReadBackup(dir);
						if (info != null && info.StoreType == type && (string.IsNullOrEmpty(storeName) || info.StoreName == storeName)
							&& (range == TimeRangeUtc.Invalid || info.Range.StopTicks >= range.StartTicks && info.Range.StartTicks <= range.StopTicks))
							callback.BackupScanned(info);
					}
				}
				finally
				{
					callback.BackupScanned(null);
				}
			});
			return true;
		}

		public void CancelBackupScan() => cancelScan = true;

		#endregion

		#region restore, attach, mount, erase

		/// <summary>
		/// Copies each backup into the store it is paired with, creating the store if allowed.
		/// </summary>
		public KeyValuePair<bool, string> StartRestore(BackupRestoreTask task)
		{
			lock (backups)
			{
				if (restore != null)
					return new KeyValuePair<bool, string>(false, "A restore is running");
				restore = task;
				cancelRestore = false;
			}
			Task.Run(() =>
			{
				void Message(string text) => State.Send<IHdRestoreCallback>(c => c.RestoreMessage(new HdValidationMessage(HdValidationType.Info, text, false, short.MaxValue)));
				for (int i = 0; i < task.Count && !cancelRestore; i++)
				{
					task.ActiveIndex = i;
					State.Send<IHdRestoreCallback>(c => c.UpdateRestoreTask());
					var backup = task.Backups[i];
					var cfg = State.FindStore(task.Destinations[i].Name);
					if (cfg == null && task.Options.CreateDestinations)
					{
						cfg = task.Destinations[i];
						lock (State.Lock)
						{
							State.Stores.Add(cfg);
							State.Save("Stores", State.Stores);
						}
						State.Send<IHdInfoCallback>(c => c.UpdateStores());
					}
					if (cfg == null)
					{
						Message((100f * (i + 1) / task.Count).ToString(System.Globalization.CultureInfo.InvariantCulture) + "|Unknown store " + task.Destinations[i].Name);
						continue;
					}
					CopyDir(backup.Path.Dir, cfg.Storage.UncPath.Dir, () => cancelRestore);
					File.Delete(Path.Combine(cfg.Storage.UncPath.Dir, "BackupInfo.xml"));
					Message((100f * (i + 1) / task.Count).ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + backup.StoreName + " restored into " + cfg.Name);
				}
				State.Log(HdValidationType.Info, cancelRestore ? "Restore cancelled" : "Restore done");
				lock (backups)
					restore = null;
				State.Send<IHdRestoreCallback>(c => c.UpdateRestoreTask());
				State.Send<IHdRestoreCallback>(c => c.RestoreMessage(Finished));
			});
			return new KeyValuePair<bool, string>(true, "");
		}

		public BackupRestoreTask GetRestoreTask()
		{
			lock (backups)
				return restore;
		}

		public bool CancelRestore()
		{
			lock (backups)
				return restore != null && (cancelRestore = true);
		}

		public KeyValuePair<bool, string> StartAttach(List<BackupInfo> backups, List<HdStoreConfig> destinations, bool overwrite)
		{
			lock (State.Lock)
			{
				for (int i = 0; i < Math.Min(backups.Count, destinations.Count); i++)
				{
					if (overwrite)
						State.Attachments.RemoveAll(a => a.Backup.Path.Dir == backups[i].Path.Dir);
					if (!State.Attachments.Any(a => a.Backup.Path.Dir == backups[i].Path.Dir))
						State.Attachments.Add(new BackupAttachment(backups[i], destinations[i]));
				}
				State.Save("Attachments", State.Attachments);
			}
			ListChanged<IHdAttachCallback>(c => c.UpdateAttachments(), (c, m) => c.AttachMessage(m), "Backups attached");
			return new KeyValuePair<bool, string>(true, "");
		}

		public KeyValuePair<bool, string> StartDetach(BackupAttachment attachment)
		{
			lock (State.Lock)
			{
				State.Attachments.RemoveAll(a => attachment == null || a.Backup.Path.Dir == attachment.Backup.Path.Dir);
				State.Save("Attachments", State.Attachments);
			}
			ListChanged<IHdAttachCallback>(c => c.UpdateAttachments(), (c, m) => c.AttachMessage(m), "Backups detached");
			return new KeyValuePair<bool, string>(true, "");
		}

		public List<BackupAttachment> GetAttachments()
		{
			lock (State.Lock)
				return State.Attachments.ToList();
		}

		public KeyValuePair<bool, string> StartMount(List<BackupInfo> backups)
		{
			lock (State.Lock)
			{
				State.Mounts.AddRange(backups.Where(b => !State.Mounts.Any(m => m.Path.Dir == b.Path.Dir)));
				State.Save("Mounts", State.Mounts);
			}
			ListChanged<IHdMountCallback>(c => c.UpdateMounts(), (c, m) => c.MountMessage(m), "Backups mounted");
			return new KeyValuePair<bool, string>(true, "");
		}

		public KeyValuePair<bool, string> StartUnmount(BackupInfo backup)
		{
			lock (State.Lock)
			{
				State.Mounts.RemoveAll(m => backup == null || m.Path.Dir == backup.Path.Dir);
				State.Save("Mounts", State.Mounts);
			}
			ListChanged<IHdMountCallback>(c => c.UpdateMounts(), (c, m) => c.MountMessage(m), "Backups unmounted");
			return new KeyValuePair<bool, string>(true, "");
		}

		public List<BackupInfo> GetMounts()
		{
			lock (State.Lock)
				return State.Mounts.ToList();
		}

		private static void ListChanged<T>(Action<T> update, Action<T, HdValidationMessage> message, string text) where T : class
		{
			State.Log(HdValidationType.Info, text);
			State.Send(update);
			State.Send<T>(c => message(c, new HdValidationMessage(HdValidationType.Info, text)));
			State.Send<T>(c => message(c, Finished));
			State.Send<IHdInfoCallback>(c => c.UpdateStores());
		}

		/// <summary>
		/// Stores keep no time-indexed data here, so no range holds anything to erase.
		/// </summary>
		public KeyValuePair<bool, string> StartErase(string storeName, TimeRangeUtc range)
		{
			if (State.FindStore(storeName) == null)
				return new KeyValuePair<bool, string>(false, "Unknown store " + storeName);
			Callback.EraseMessage(new HdValidationMessage(HdValidationType.Info, "No data of store " + storeName + " in " + range));
			Callback.EraseMessage(Finished);
			return new KeyValuePair<bool, string>(true, "");
		}

		public bool IsEraseRunning() => false;

		public void CancelErase()
		{
		}

		#endregion

		#region support, access control, migration, lost segments

		/// <summary>
		/// Zips the log folder and the kept files into Support\ of the data folder; the name
		/// given to Completed is that file as the program downloads and deletes it.
		/// </summary>
		public void CreateSupportFile(HdSupportOptions options)
		{
			var callback = Callback;
			Task.Run(() =>
			{
				string name = "qualeliaHDSupport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip";
				Directory.CreateDirectory(Path.Combine(State.DataDir, "Support"));
				using (var zip = File.Create(Path.Combine(State.DataDir, "Support", name)))
					State.WriteSupportZip(zip, (pct, file) => callback.ReportProgress(pct, file));
				callback.ReportProgress(100, name);
				callback.Completed("\\Support\\" + name, false);
			});
		}

		public HdSACConfig GetSACConfig()
		{
			lock (State.Lock)
				return State.Sac.Clone();
		}

		public string SetSACConfig(HdSACConfig savedConfig, HdSACConfig config, string clientId)
		{
			lock (State.Lock)
			{
				if (sacLock != clientId)
					return "The server access control is not locked for " + clientId;
				if (!State.Sac.Equals(savedConfig))
					return "The server access control was changed meanwhile";
				State.Sac = config;
				State.Save("ServerAccess", config);
			}
			State.Log(HdValidationType.Info, "Server access control changed by " + clientId);
			return "";
		}

		public KeyValuePair<bool, string> LockSACConfig(string clientId)
		{
			lock (State.Lock)
			{
				if (sacLock != null && sacLock != clientId)
					return new KeyValuePair<bool, string>(false, "The server access control is being edited by " + sacLock);
				sacLock = clientId;
				return new KeyValuePair<bool, string>(true, "");
			}
		}

		public void UnlockSACConfig(string clientId)
		{
			lock (State.Lock)
			{
				if (sacLock == clientId)
					sacLock = null;
			}
		}

		public bool IsStoreMigrationActive() => StoreMigration.Active;

		/// <summary>
		/// Starts the worker (StoreMigration), which reports to this session; one migration at a time.
		/// </summary>
		public bool StartStoreMigration(string host, int port, string user, string password, List<KeyValuePair<HdStoreConfig, HdStoreConfig>> stores,
			string dbConfigXml, StoreMigrationOptions options)
		{
			if (StoreMigration.Start(Callback, host, port, user, password, stores, dbConfigXml, options))
				return true;
			Callback.ReportStoreMigrationCompleted(false, "A store migration is running", false);
			return false;
		}

		public void CancelStoreMigration() => StoreMigration.Cancel();

		public List<SegmentReactivationInfo> GetLostSegments(string storeName) => State.FindStore(storeName) == null ? null : new List<SegmentReactivationInfo>();

		public string FindLostSegment(string storeName, SegmentReactivationInfo segment) => null;

		public void ReactivateSegments(string storeName, List<SegmentReactivationInfo> segments)
		{
		}

		#endregion
	}
}
