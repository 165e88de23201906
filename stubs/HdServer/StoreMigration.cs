// Stand-in for the HD server's store migration (IHdStoreMigrationContract, served by the info
// service): one worker at a time copies stores of another HD server into this one. Per pair
// (source store, configuration of the store here) it creates the store here or updates the one of
// that name, lists the files of the source store's folder, copies each through the file transfer
// of the source's reader service (logged in with the given user, up to the maximum transfer
// attempts a file), merges the source store's signals into the signal list here and reports the
// progress to the session that started it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.HD.Core;
using qualelia.SqlDialect.Configuration;

namespace HdServer
{
	[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
	internal class StoreMigration : IHdReaderCallback
	{
		/// <summary>
		/// The chunks of a download as they come (by number) until the source finishes or fails it.
		/// </summary>
		private class Download
		{
			public readonly Dictionary<int, byte[]> Chunks = new Dictionary<int, byte[]>();
			public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
			public DateTime LastData = DateTime.UtcNow;
			public int Count = -1;
			public string Error;
		}

		private static readonly object sync = new object();
		private static StoreMigration running;
		private readonly Dictionary<int, Download> downloads = new Dictionary<int, Download>();
		private IHdStoreMigrationCallback callback;
		private string host, user, password, dbConfigXml;
		private int port, attempts;
		private List<KeyValuePair<HdStoreConfig, HdStoreConfig>> stores;
		private volatile bool cancel;

		public static bool Active
		{
			get
			{
				lock (sync)
					return running != null;
			}
		}

		/// <summary>
		/// Whether the running migration copies into the store of that name.
		/// </summary>
		public static bool Targets(string storeName)
		{
			lock (sync)
				return running != null && running.stores.Any(s => s.Value.Name == storeName);
		}

		/// <summary>
		/// Starts the worker unless one runs; user and password come hidden.
		/// </summary>
		public static bool Start(IHdStoreMigrationCallback callback, string host, int port, string user, string password,
			List<KeyValuePair<HdStoreConfig, HdStoreConfig>> stores, string dbConfigXml, StoreMigrationOptions options)
		{
			lock (sync)
			{
				if (running != null)
					return false;
				running = new StoreMigration
				{
					callback = callback, host = host, port = port, user = ObfuscateHelper.Deobfuscate(user), password = ObfuscateHelper.Deobfuscate(password),
					stores = stores ?? new List<KeyValuePair<HdStoreConfig, HdStoreConfig>>(), dbConfigXml = dbConfigXml, attempts = Math.Max(1, options?.MaxTransferAttempts ?? 1),
				};
				new Thread(running.Run) { IsBackground = true, Name = "StoreMigration" }.Start();
			}
			return true;
		}

		public static void Cancel()
		{
			lock (sync)
			{
				if (running != null)
					running.cancel = true;
			}
		}

		private void Report(Action<IHdStoreMigrationCallback> call)
		{
			try
			{
				call(callback);
			}
			catch (Exception)
			{
				// The program that started it is gone; the migration goes on.
			}
		}

		private void Run()
		{
			State.Log(HdValidationType.Info, "Store migration from " + host + ":" + port + " started (" + stores.Count + " stores)");
			IHdReaderContract source = null;
			bool success;
			string text;
			try
			{
				source = new DuplexChannelFactory<IHdReaderContract>(new InstanceContext(this), Program.CreateBinding(), new EndpointAddress("net.tcp://" + host + ":" + port + "/HdReaderService_1.2.1")).CreateChannel();
				source.Connect("9", Escaper.Merge(new[] { Environment.MachineName, Environment.UserName, "HdServer store migration", "_", "1.0" }));
				source.LoginUser(HdUserType.PdaClient, user, password);
				int failed = 0;
				for (int i = 0; i < stores.Count && !cancel; i++)
					failed += Migrate(source, i);
				success = !cancel && failed == 0;
				text = cancel ? "Store migration from " + host + " cancelled" : failed > 0 ? failed + " files could not be copied from " + host
					: stores.Count + " stores migrated from " + host;
			}
			catch (Exception ex)
			{
				success = false;
				text = "Store migration from " + host + ":" + port + " failed: " + ex.Message;
			}
			try
			{
				source?.Disconnect();
			}
			catch (Exception)
			{
			}
			(source as ICommunicationObject)?.Abort();
			lock (sync)
				running = null;
			State.Log(success ? HdValidationType.Info : HdValidationType.Error, text);
			State.Send<IHdInfoCallback>(c => c.UpdateStores());
			Report(c => c.ReportStoreMigrationCompleted(success, text, true));
		}

		/// <summary>
		/// Migrates the pair of that index; returns the number of files that could not be copied.
		/// </summary>
		private int Migrate(IHdReaderContract source, int index)
		{
			var from = stores[index].Key;
			var target = TargetStore(stores[index].Value);
			Report(c => c.ReportStoreMigrationStarted(host, from, Environment.MachineName, target));
			// The files as the source store's folder holds them; its signal list is merged, not copied.
			var dir = new DirectoryInfo(from.Storage.UncPath.Dir);
			var files = dir.EnumerateFiles("*", SearchOption.AllDirectories).Where(f => f.FullName != Path.Combine(dir.FullName, "Signals.xml"))
				.Select(f => (f, f.Length)).ToList();
			Report(c => c.ReportStoreMigrationProgress(new StoreMigrationFilesToMigrateMessage(files)));
			long total = Math.Max(1, files.Sum(f => f.Item2)), done = 0;
			int copied = 0, there = 0, failed = 0;
			void Progress(string path, StoreMigrationFileProgressMessage.FileTransferState state)
			{
				float task = 100f * done / total;
				Report(c => c.ReportStoreMigrationProgress(new StoreMigrationFileProgressMessage(path, state, (index + task / 100) * 100 / stores.Count, task)));
			}
			foreach (var (file, size) in files.TakeWhile(_ => !cancel))
			{
				string copy = Path.Combine(target.Storage.UncPath.Dir, file.FullName.Substring(dir.FullName.Length).TrimStart(Path.DirectorySeparatorChar));
				if (File.Exists(copy) && new FileInfo(copy).Length == size)
				{
					done += size;
					there++;
					Progress(file.FullName, StoreMigrationFileProgressMessage.FileTransferState.AlreadyExists);
					continue;
				}
				Progress(file.FullName, StoreMigrationFileProgressMessage.FileTransferState.Started);
				string error = Copy(source, file.FullName, copy);
				for (int attempt = 1; error != null && attempt < attempts && !cancel; attempt++)
				{
					Progress(file.FullName, StoreMigrationFileProgressMessage.FileTransferState.Retry);
					error = Copy(source, file.FullName, copy);
				}
				if (error == null)
				{
					done += size;
					copied++;
					Progress(file.FullName, StoreMigrationFileProgressMessage.FileTransferState.Finished);
				}
				else if (!cancel)
				{
					failed++;
					Report(c => c.ReportStoreMigrationCompleted(false, file.FullName + ": " + error, false));
				}
			}
			if (cancel)
				return failed;
			var signals = source.GetStoreSignals(from.Name, int.MaxValue);
			lock (State.Lock)
			{
				var merged = signals == null ? new List<TimeReaderSignal>() : Enumerable.Range(0, signals.SignalCount).Select(signals.SignalAt).OfType<TimeReaderSignal>().Select(s =>
				{
					var signal = new TimeReaderSignal(s.Id, s.Type, s.Text, false, true, false, s.DataTypeX, s.DataTypeY);
					foreach (var field in s.InfoFields)
						field.Value.ForEach(v => signal.AddInfo(field.Key, v));
					return signal;
				}).ToList();
				State.SaveSignals(target, State.ReadSignals(target).Where(s => !merged.Any(m => m.Id == s.Id)).Concat(merged).ToList());
			}
			State.Send<IHdSignalCallback>(c => c.UpdateSignals());
			string text = "Store " + host + "/" + from.Name + " into " + target.Name + ": " + copied + " files copied, " + there + " already there" + (failed > 0 ? ", " + failed + " failed" : "");
			State.Log(failed > 0 ? HdValidationType.Error : HdValidationType.Info, text);
			Report(c => c.ReportStoreMigrationCompleted(failed == 0, text, false));
			return failed;
		}

		/// <summary>
		/// Adds the configured store, or updates the store of its name, which keeps its storage
		/// folders (its data stays where it is) and the time periods the configuration lacks; the
		/// given database connections join those kept.
		/// </summary>
		private HdStoreConfig TargetStore(HdStoreConfig config)
		{
			var target = new HdStoreConfig(config);
			lock (State.Lock)
			{
				int kept = State.Stores.FindIndex(s => s.Name == target.Name);
				if (kept >= 0)
				{
					var old = State.Stores[kept];
					target.Storage = old.Storage;
					target.TempStorage = old.TempStorage;
					var periods = target.TimePeriods ?? new TimePeriodConfig[0];
					target.TimePeriods = (old.TimePeriods ?? new TimePeriodConfig[0]).Where(t => !periods.Any(p => p.Name == t.Name)).Concat(periods).ToArray();
					State.Stores[kept] = target;
				}
				else
					State.Stores.Add(target);
				Directory.CreateDirectory(target.Storage.UncPath.Dir);
				State.Save("Stores", State.Stores);
				if (!string.IsNullOrEmpty(dbConfigXml))
				{
					var db = new SqlConfigurationCollection();
					if (!string.IsNullOrEmpty(State.DbConfigs))
						db.LoadFromXml(State.DbConfigs, s => s);
					db.LoadFromXml(dbConfigXml, s => s);
					State.DbConfigs = db.SaveToXml(s => s, "Connections");
					State.Save("DbConfigs", State.DbConfigs);
				}
			}
			State.Log(HdValidationType.Info, "Store " + target.Name + " takes the migration of " + host + "/" + config.Name);
			State.Send<IHdInfoCallback>(c => c.UpdateStores());
			return target;
		}

		/// <summary>
		/// One attempt to download the source's file into the path; returns an error text, or null.
		/// </summary>
		private string Copy(IHdReaderContract source, string path, string copy)
		{
			var download = new Download();
			int id;
			try
			{
				id = source.AddTransfer(new FileDownloadRequest(path));
				lock (downloads)
					downloads[id] = download;
				if (!source.StartTransfer(id))
					return "The source does not give the file";
				// Pings keep the session on the source while the chunks come.
				while (!download.Done.Wait(1000))
				{
					if (cancel || DateTime.UtcNow - download.LastData > TimeSpan.FromSeconds(30))
					{
						source.CancelTransfer(id);
						return cancel ? "Cancelled" : "No data for 30 s";
					}
					source.Ping();
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
			// Chunks may still be handled when the finish call comes.
			for (int wait = 0; download.Error == null && Received(download) < download.Count && wait < 50; wait++)
				Thread.Sleep(100);
			lock (downloads)
			{
				downloads.Remove(id);
				if (download.Error != null || download.Chunks.Count != download.Count)
					return download.Error ?? "Chunks missing";
			}
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				using (var stream = File.Create(copy + ".migrating"))
					for (int order = 1; order <= download.Count; order++)
						stream.Write(download.Chunks[order], 0, download.Chunks[order].Length);
				File.Delete(copy);
				File.Move(copy + ".migrating", copy);
				return null;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

		private int Received(Download download)
		{
			lock (downloads)
				return download.Chunks.Count;
		}

		private Download Find(int transferId)
		{
			lock (downloads)
				return downloads.TryGetValue(transferId, out var download) ? download : new Download();
		}

		public void TransferData(int transferId, int order, byte[] data)
		{
			var download = Find(transferId);
			lock (downloads)
			{
				download.Chunks[order] = data;
				download.LastData = DateTime.UtcNow;
			}
		}

		public void TransferMessage(int transferId, HdValidationMessage msg) => Find(transferId).Error = msg.Text;

		public void TransferFailed(int transferId)
		{
			var download = Find(transferId);
			download.Error = download.Error ?? "The transfer failed";
			download.Done.Set();
		}

		public void TransferFinished(int transferId, int order)
		{
			var download = Find(transferId);
			download.Count = order;
			download.Done.Set();
		}

		/// <summary>
		/// The source ends the session: the running download fails, later calls fail.
		/// </summary>
		public void Disconnect(string message)
		{
			lock (downloads)
				foreach (var download in downloads.Values)
				{
					download.Error = message;
					download.Done.Set();
				}
		}

		public void Response(HdReaderResponse response)
		{
		}

		public void AdvanceTime(string[] storeNames, long[] storeStamps)
		{
		}

		public void AdvanceTimeV2(List<string> storeNames, List<long> advanceTicks, List<long> cleanTicks)
		{
		}

		public void UpdateQueries()
		{
		}

		public void UpdateSignals()
		{
		}

		public void UpdateSignalsData(string storeName, List<string> signalIds)
		{
		}

		public void Notify(HdNotification notification)
		{
		}
	}
}
