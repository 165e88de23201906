// Stand-in for the HD server's writer service ("HdWriterService", IHdWriterContract): a writer
// session sets a configuration for a time store (checked: the store, its type, the writer's user
// and the signals), activates it (its signals join the store's signal list, Signals.xml in the
// store folder) and writes: each slice is appended as it came (int16 data type, int32 length and
// DataX, int32 length and DataY) to the file of its signal in the store folder. The session shows
// in the writer list while it lasts. Data is written at once, so the input buffer stays empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using qualelia.HD.Common;

namespace HdServer
{
	// Under Mono the reason of a FaultException reaches the client only with exception details.
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
	internal class WriterService : UserService<IHdWriterCallback>, IHdWriterContract
	{
		private static readonly WriterFeature[] Served = { WriterFeature.Async, WriterFeature.Time, WriterFeature.Proto, WriterFeature.Log, WriterFeature.UserAuthentication };
		private TimeWriterConfig config;
		private HdStoreConfig store;
		private bool active;

		public override List<string> GetSupportedFeatures(List<string> clientFeatures) => clientFeatures.Where(f => Served.Any(w => f == w.Tag + ":" + w.Version)).ToList();

		public HdWriterReport SetConfig(HdWriterConfig writerConfig, HdWriterReport report)
		{
			var result = new HdWriterReport(writerConfig.Origin, writerConfig.StoreId) { Tag = report?.Tag };
			var cfg = State.FindStore(writerConfig.StoreId?.StoreName);
			var time = writerConfig as TimeWriterConfig;
			var invalid = time?.Signals?.FirstOrDefault(s => !s.IsValid());
			var user = string.IsNullOrEmpty(writerConfig.Username) ? null : Check(writerConfig.Username, writerConfig.Password);
			string error = cfg == null ? "Unknown store: " + writerConfig.StoreId?.StoreName
				: time == null || cfg.Type != HdStoreType.Time ? "The HD server stand-in writes time stores only"
				: user == null && !string.IsNullOrEmpty(writerConfig.Username) ? "Unknown user or wrong password: " + writerConfig.Username
				: time.Signals == null || time.Signals.Length == 0 ? "No signals to write"
				: invalid != null ? "Invalid signal: " + invalid.Id : null;
			if (error != null)
			{
				result.Errors.Add(new HdValidationMessage(HdValidationType.Error, error));
				return result;
			}
			result.Activatable = true;
			config = time;
			store = cfg;
			active = false;
			lock (State.Lock)
			{
				session.User = user ?? session.User;
				int index = State.Writers.IndexOf(session.Writer);
				session.Writer = State.WriterInfo(session, cfg.Name, time.Signals.Length);
				if (index >= 0)
					State.Writers[index] = session.Writer;
			}
			State.Send<IHdInfoCallback>(c => c.UpdateWriters());
			return result;
		}

		public bool SetConfigAsync(HdWriterConfig writerConfig, HdWriterReport report)
		{
			var callback = Callback;
			Task.Run(() => callback.SetAsyncReport(SetConfig(writerConfig, report)));
			return true;
		}

		/// <summary>
		/// The configured signals replace those of the same id in the store's signal list; the
		/// names of linked info fields (MOD, GRP, 2D) come from the configuration.
		/// </summary>
		public void ActivateConfig(HdWriterReport report, bool activate)
		{
			active = activate && config != null;
			if (!active)
				return;
			var names = (Dictionary<string, SortedDictionary<int, string>>)typeof(HdWriterConfig).GetField("infoFields", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(config);
			lock (State.Lock)
			{
				var signals = State.ReadSignals(store).Where(s => !config.Signals.Any(c => c.Id == s.Id)).ToList();
				foreach (var s in config.Signals)
				{
					var signal = new TimeReaderSignal(s.Id, s.TypeLogical, s.Text, false, true, false, s.TypeData.X, s.TypeData.Y);
					foreach (var key in s.InfoKeys)
						s.GetInfoFields(key).ForEach(v => signal.AddInfo(key, v));
					foreach (var key in s.LinkedKeys)
						s.GetLinkedField(key).ForEach(i => signal.AddInfo(key, names != null && names.TryGetValue(key, out var n) && n.TryGetValue(i, out var name) ? name : i.ToString()));
					signals.Add(signal);
				}
				State.SaveSignals(store, signals);
			}
			State.Log(HdValidationType.Info, "Writer " + session.Info.Source + " writes " + config.Signals.Length + " signals to store " + store.Name);
			State.Send<IHdSignalCallback>(c => c.UpdateSignals());
		}

		public int Write(HdWriterData data)
		{
			var time = data as TimeWriterData;
			if (!active || time == null || time.Blobs?.Count > 0)
				throw new FaultException(active ? "The HD server stand-in takes time slices only" : "No active writer configuration");
			bool added = false;
			lock (State.Lock)
			{
				foreach (var slice in time.Slices ?? new List<TimeWriterSlice>())
				{
					if (slice.IndexConfig >= config.Signals.Length)
						throw new FaultException("No signal " + slice.IndexConfig + " in the writer configuration");
					string file = State.SignalFile(store, config.Signals[slice.IndexConfig].Id);
					added |= !File.Exists(file);
					using (var writer = new BinaryWriter(new FileStream(file, FileMode.Append)))
					{
						writer.Write(slice.IntType);
						writer.Write(slice.DataX.Length);
						writer.Write(slice.DataX);
						writer.Write(slice.DataY.Length);
						writer.Write(slice.DataY);
					}
					session.Moved.Add(10 + slice.DataX.Length + slice.DataY.Length);
				}
			}
			if (added)
				State.Send<IHdSignalCallback>(c => c.UpdateSignals());
			return GetBufferPct();
		}

		public int WriteV2(HdWriterData data) => Write(data);

		public int GetBufferPct() => 0;

		public void Log(HdValidationMessage msg) => State.Log(msg.Type, "Writer " + session.Info.Source + ": " + msg.Text);
	}
}
