// Stand-in for the HD server's info service ("HdInfoService", IHdInfoContract): server state,
// licence (none), clients, stores, log, server access control, and the jobs run on stores:
// backups (manual and scheduled: the store folders are copied into the destination, each copy
// with a BackupInfo.xml that scans find), backup scans, restore (copy back), attach and mount
// (kept as lists), support files (a zip of the kept files and the log). Stores list the signals
// the writer service wrote to them; their data (Slice) gives segments (each slice one), time
// ranges, erasing and lost segments (signal files Signals.xml no longer lists); a store migration
// runs in StoreMigration.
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

		/// <summary>
		/// Each with the bytes per second its session moved lately; the stand-in keeps no buffer.
		/// </summary>
		public List<HdReaderInfo> GetReaderList()
		{
			lock (State.Lock)
				return State.Sessions.Where(s => s.Writer == null).Select(s => { s.Info.ThroughputDisk = s.Moved.Bitrate; return s.Info; }).ToList();
		}

		public List<HdWriterInfo> GetWriterList()
		{
			lock (State.Lock)
			{
				foreach (var session in State.Sessions.Where(s => s.Writer != null))
					session.Writer.ThroughputDisk = session.Moved.Bitrate;
				return State.Writers.ToList();
			}
		}

		public List<HdReaderInfoVar> GetReaderListVar() => GetReaderList().Select(r => new HdReaderInfoVar { ThroughputDisk = r.ThroughputDisk, ThroughputBuffer = r.ThroughputBuffer }).ToList();

		public List<HdWriterInfoVar> GetWriterListVar() => GetWriterList().Select(w => new HdWriterInfoVar { ThroughputDisk = w.ThroughputDisk, ThroughputBuffer = w.ThroughputBuffer, BufferBytes = w.BufferBytes, BufferPct = w.BufferPct }).ToList();

		public List<HdStoreInfo> GetStoreList(bool online, bool diagnostic, bool mounted) => State.StoreInfos(online, mounted);

		/// <summary>
		/// The merged time ranges of the data in the store's folder or the backup's copy of one.
		/// </summary>
		public List<TimeRangeUtc> FindBackupRanges(UncPath path, bool isStore)
		{
			lock (State.Lock)
				return Slice.Ranges(path.Dir);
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

		/// <summary>
		/// The signals of the store at the path, or of the backup there.
		/// </summary>
		public HdReaderStore GetSignalsAt(UncPath uncPath)
		{
			lock (State.Lock)
			{
				string name = NameAt(uncPath.Dir);
				return name == null ? null : State.ReaderStore(uncPath.Dir, name);
			}
		}

		/// <summary>
		/// The name of the store whose folder, or of the backup whose copy, the folder is.
		/// </summary>
		private static string NameAt(string dir) => State.Stores.FirstOrDefault(s => s.Storage.UncPath.Dir == dir)?.Name ?? ReadBackup(dir)?.StoreName;

		public List<EventNoteConfig> GetNoteSignals() => new List<EventNoteConfig>();

		public string GetNewNoteSignalId(string storeName) => Guid.NewGuid().ToString();

		public List<EventConfig> GetEventSignals() => new List<EventConfig>();

		public HdSegmentInfo GetSegmentFirst(HdSegmentRequest request) => GetSegmentRange(request).FirstOrDefault();

		public HdSegmentInfo GetSegmentLast(HdSegmentRequest request) => GetSegmentRange(request).LastOrDefault();

		/// <summary>
		/// The slices of the signal in the range, each a segment on level 0, in time order; a
		/// segment's id is the signal's index in Signals.xml (high 32 bits) and the slice's index
		/// in the signal's file.
		/// </summary>
		public List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request)
		{
			string dir = request.StorePath?.Dir ?? State.FindStore(request.StoreName)?.Storage.UncPath.Dir;
			if (dir == null || (request as TimeSegmentRequest)?.Level > 0)
				return new List<HdSegmentInfo>();
			lock (State.Lock)
			{
				long index = State.ReadSignals(dir).FindIndex(s => s.Id == request.SignalId);
				return Slice.Read(index < 0 ? "" : State.SignalFile(dir, request.SignalId), false).Select((s, i) => new HdSegmentInfo((index << 32) + i, s.Range))
					.Where(s => s.Range.Intersects(request.Range, true)).OrderBy(s => s.Range.StartTicks).ToList();
			}
		}

		/// <summary>
		/// The segment's range and the signals of the store with data in it.
		/// </summary>
		public HdSegmentFileInfo GetFileInfo(UncPath storePath, long segmentId)
		{
			lock (State.Lock)
			{
				var signals = State.ReadSignals(storePath.Dir);
				int index = (int)(segmentId >> 32), slice = (int)(segmentId & uint.MaxValue);
				var slices = index < signals.Count ? Slice.Read(State.SignalFile(storePath.Dir, signals[index].Id), false) : new List<Slice>();
				if (slice >= slices.Count)
					return null;
				var info = new HdSegmentFileInfo(NameAt(storePath.Dir), segmentId) { Range = slices[slice].Range };
				info.Signals.AddRange(signals.Where(s => Slice.Read(State.SignalFile(storePath.Dir, s.Id), false).Any(d => d.Range.Intersects(info.Range, true)))
					.Select(s => new HdSegmentFileInfo.SignalInfo(s.Id, s.Type, s.Text)));
				return info;
			}
		}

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
					var info = new BackupInfo { Path = new UncPath(target), StoreName = cfg.Name, StoreType = cfg.Type, OriginConfig = cfg, SignalCount = State.ReadSignals(target).Count, Size = State.DirSize(target) };
					lock (State.Lock)
						info.Range = info.RangeRaw = TimeRangeUtc.MergeAll(Slice.Ranges(target));
					State.WriteXml(Path.Combine(target, "BackupInfo.xml"), info);
					Message(HdValidationType.Info, "Store " + cfg.Name + (run.Cancel ? " partly" : "") + " backed up to " + target);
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
			State.Send<IHdBackupCallback>(c => c.UpdateBackups(true, true));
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
		/// children) that fits the store type and name ("*" or none: any name; "**": any store)
		/// and the range; null ends the scan.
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
						if (info != null && (storeName == "**" || info.StoreType == type && (string.IsNullOrEmpty(storeName) || storeName == "*" || info.StoreName == storeName))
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
		/// Removes the samples of the store's signals in the range, at once.
		/// </summary>
		public KeyValuePair<bool, string> StartErase(string storeName, TimeRangeUtc range)
		{
			var cfg = State.FindStore(storeName);
			if (cfg == null)
				return new KeyValuePair<bool, string>(false, "Unknown store " + storeName);
			int erased = 0;
			lock (State.Lock)
			{
				foreach (var signal in State.ReadSignals(cfg))
					erased += Slice.Erase(State.SignalFile(cfg, signal.Id), range);
			}
			string text = erased + " samples of store " + storeName + " erased in " + range;
			State.Log(HdValidationType.Info, text);
			if (erased > 0)
				State.Send<IHdSignalCallback>(c => c.UpdateSignals());
			Callback.EraseMessage(new HdValidationMessage(HdValidationType.Info, text));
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
		/// Zips the kept files and the log as the options ask into Support\ of the data folder;
		/// Completed gets that file as the program downloads and deletes it and true, or the
		/// error and false.
		/// </summary>
		public void CreateSupportFile(HdSupportOptions options)
		{
			var callback = Callback;
			Task.Run(() =>
			{
				string name = "qualeliaHDSupport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip";
				try
				{
					Directory.CreateDirectory(Path.Combine(State.DataDir, "Support"));
					using (var zip = File.Create(Path.Combine(State.DataDir, "Support", name)))
						State.WriteSupportZip(zip, options, (pct, file) => callback.ReportProgress(pct, file));
				}
				catch (Exception ex)
				{
					callback.Completed(ex.Message, false);
					return;
				}
				callback.ReportProgress(100, name);
				callback.Completed("\\Support\\" + name, true);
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

		/// <summary>
		/// The signal files of the store's folder that its Signals.xml does not list; callers hold
		/// State.Lock.
		/// </summary>
		private static IEnumerable<string> LostFiles(HdStoreConfig cfg)
		{
			var listed = State.ReadSignals(cfg).Select(s => State.SignalFile(cfg, s.Id)).ToList();
			return Directory.Exists(cfg.Storage.UncPath.Dir) ? Directory.GetFiles(cfg.Storage.UncPath.Dir, "*.dat").Where(f => !listed.Contains(f)) : new string[0];
		}

		/// <summary>
		/// Each lost signal file: its time range and when it was written last.
		/// </summary>
		public List<SegmentReactivationInfo> GetLostSegments(string storeName)
		{
			var cfg = State.FindStore(storeName);
			if (cfg == null)
				return null;
			lock (State.Lock)
			{
				return LostFiles(cfg).Select(file =>
				{
					var range = TimeRangeUtc.MergeAll(Slice.Read(file, false).Where(s => s.Count > 0).Select(s => s.Range));
					return (SegmentReactivationInfo)new TimeSegmentReactivationInfo { Filename = Path.GetFileName(file), T_from = range.StartTicks, T_to = range.StopTicks, T_unknown = File.GetLastWriteTimeUtc(file).Ticks };
				}).ToList();
			}
		}

		public string FindLostSegment(string storeName, SegmentReactivationInfo segment)
		{
			var cfg = State.FindStore(storeName);
			if (cfg == null)
				return null;
			lock (State.Lock)
				return LostFiles(cfg).FirstOrDefault(f => Path.GetFileName(f) == segment.Filename);
		}

		/// <summary>
		/// Lists the segments' signal files in Signals.xml again, each as a signal named by its
		/// file, of the data type of its first slice.
		/// </summary>
		public void ReactivateSegments(string storeName, List<SegmentReactivationInfo> segments)
		{
			var cfg = State.FindStore(storeName);
			if (cfg == null)
				return;
			lock (State.Lock)
			{
				var signals = State.ReadSignals(cfg);
				foreach (var file in LostFiles(cfg).Where(f => segments.Any(s => s.Filename == Path.GetFileName(f))).ToList())
				{
					string id = Path.GetFileNameWithoutExtension(file);
					var type = Slice.Read(file, false).FirstOrDefault()?.Type ?? new DataType(DataTypeX.EquiTime, DataTypeY.Float);
					var logical = type.Y.IsText() ? LogicalType.TimeText : type.Y.IsDigital() ? LogicalType.TimeDigital : LogicalType.TimeAnalog;
					signals.Add(new TimeReaderSignal(id, logical, new HdSegmentText(id), true, true, false, type.X, type.Y));
				}
				State.SaveSignals(cfg, signals);
			}
			State.Log(HdValidationType.Info, "Segments of store " + storeName + " reactivated: " + string.Join(", ", segments.Select(s => s.Filename)));
			State.Send<IHdSignalCallback>(c => c.UpdateSignals());
		}

		#endregion
	}
}
