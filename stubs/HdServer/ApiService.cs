// Stand-in for the HD server's HD API: part 003's gRPC service (HdApiService.HdApiServiceBase),
// hosted with Grpc.Core on the host and port of the HD API settings while they are enabled,
// without TLS. It answers the calls the example client (HdApiExample) makes: the stores, a store's
// schema (its signals as channels, ids "<store>/<signal id>") and the raw data of channels, read
// from the slices the writer service keeps (times as UTC ticks); a time range that reaches into
// the future keeps the stream open and sends the samples written until then. The other calls
// answer "unimplemented". A call needs the API key of a user of the settings in the
// "selnonix-apikey" header; each call (address, user, method, count, time) and each open stream is
// noted for GetApiInfo and GetApiCallHistory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using qualelia.HD.Common;
using selnoNix.V1;
using HdApiInfo = qualelia.HD.Common.Status.HdApiInfo;
using HdApiClientInfo = qualelia.HD.Common.Status.HdApiClientInfo;
using HdApiStreamInfo = qualelia.HD.Common.Status.HdApiStreamInfo;
using ApiType = selnoNix.V1.DataType;

namespace HdServer
{
	internal class ApiService : HdApiService.HdApiServiceBase
	{
		private static readonly object sync = new object();
		private static Server server;
		private static string listening = "";
		private static string error = "";
		/// <summary>
		/// One entry per client address (last method, calls, last time) and one per address, user
		/// and method (the call history).
		/// </summary>
		private static readonly List<HdApiClientInfo> clients = new List<HdApiClientInfo>();
		private static readonly List<HdApiClientInfo> calls = new List<HdApiClientInfo>();
		private static readonly List<HdApiStreamInfo> streams = new List<HdApiStreamInfo>();

		/// <summary>
		/// Starts, moves or stops the server as the HD API settings say.
		/// </summary>
		public static void Apply()
		{
			string host;
			int port;
			bool enabled;
			lock (State.Lock)
			{
				host = State.Api.Host;
				port = State.Api.Port;
				enabled = State.Api.Enabled;
			}
			lock (sync)
			{
				string wanted = enabled ? host + ":" + port : "";
				if (wanted == listening && (server != null) == enabled)
					return;
				server?.KillAsync().Wait();
				server = null;
				listening = wanted;
				error = "";
				if (!enabled)
					return;
				try
				{
					var started = new Server { Services = { HdApiService.BindService(new ApiService()) }, Ports = { new ServerPort(host, port, ServerCredentials.Insecure) } };
					started.Start();
					server = started;
					State.Log(HdValidationType.Info, "HD API listening on " + wanted);
				}
				catch (Exception ex)
				{
					error = "HD API on " + wanted + ": " + ex.Message;
					State.Log(HdValidationType.Error, error);
				}
			}
		}

		/// <summary>
		/// Ends the server and its calls before the process ends (else gRPC's own end takes seconds).
		/// </summary>
		public static void Stop()
		{
			lock (sync)
				server?.KillAsync().Wait();
		}

		public static HdApiInfo Info()
		{
			var info = new HdApiInfo();
			lock (State.Lock)
			{
				info.Host = State.Api.Host;
				info.Port = State.Api.Port;
				info.Enabled = State.Api.Enabled;
				info.CertificateThumbprint = State.Api.Certificate;
			}
			lock (sync)
			{
				info.Error = info.Enabled && server == null ? error : "";
				info.Clients = clients.ToList();
				info.Streams = streams.ToList();
			}
			return info;
		}

		/// <summary>
		/// The calls from the IP address (all when it is empty).
		/// </summary>
		public static List<HdApiClientInfo> History(string ip)
		{
			lock (sync)
				return calls.Where(c => string.IsNullOrEmpty(ip) || c.Address.Remove(c.Address.LastIndexOf(':')) == ip).ToList();
		}

		/// <summary>
		/// The user whose API key the call carries, the call noted; refuses a call without one.
		/// </summary>
		private static string Check(ServerCallContext context)
		{
			string key = context.RequestHeaders.FirstOrDefault(h => h.Key == Authentication.AuthHeader)?.Value;
			string user;
			lock (State.Lock)
				user = State.Api.ApiKeys.FirstOrDefault(k => !string.IsNullOrEmpty(k.Key) && k.Key == key)?.UserName;
			string address = context.Peer.Substring(context.Peer.IndexOf(':') + 1);
			if (user == null)
			{
				State.Log(HdValidationType.Warning, "HD API: call from " + address + " without a valid API key refused");
				throw new RpcException(new Status(StatusCode.Unauthenticated, "No valid API key"));
			}
			string method = context.Method.Substring(context.Method.LastIndexOf('/') + 1);
			lock (sync)
			{
				foreach (var list in new[] { clients, calls })
				{
					var entry = list.FirstOrDefault(c => c.Address == address && (list == clients || c.User == user && c.ApiMethod == method));
					if (entry == null)
						list.Add(entry = new HdApiClientInfo { Address = address });
					entry.User = user;
					entry.ApiMethod = method;
					entry.Count++;
					entry.RequestDateUtc = DateTime.UtcNow;
				}
			}
			return user;
		}

		/// <summary>
		/// By the data type of the signal's first slice (the signal list does not keep it);
		/// unspecified while no data was written.
		/// </summary>
		private static ApiType Type(HdStoreConfig cfg, TimeReaderSignal signal)
		{
			var slice = Slice.Read(State.SignalFile(cfg, signal.Id)).FirstOrDefault();
			return slice == null ? ApiType.Unspecified : Type(slice.Type.Y);
		}

		private static ApiType Type(DataTypeY y)
		{
			switch ((int)y % 32)
			{
				case 0: return ApiType.NeFloatValues;
				case 5: return ApiType.DigitalValues;
				case 6: return ApiType.StringValues;
				default: return ApiType.NeDoubleValues;
			}
		}

		public override Task<GetHdStoresResponse> GetHdStores(GetHdStoresRequest request, ServerCallContext context)
		{
			Check(context);
			var response = new GetHdStoresResponse();
			response.HdStores.AddRange(State.StoreInfos(true, true).Select(s => new HdStore
			{
				HdStoreName = s.Name,
				HdStoreType = s.Type == qualelia.HD.Common.HdStoreType.Time ? selnoNix.V1.HdStoreType.Time : s.Type == qualelia.HD.Common.HdStoreType.Length ? selnoNix.V1.HdStoreType.Unspecified : selnoNix.V1.HdStoreType.Event,
				Enabled = s.Enabled,
				Active = s.Active,
				IsBackup = s.IsBackup,
			}));
			return Task.FromResult(response);
		}

		public override Task<GetHdStoreSchemaResponse> GetHdStoreSchema(GetHdStoreSchemaRequest request, ServerCallContext context)
		{
			Check(context);
			var cfg = State.FindStore(request.HdStoreName) ?? throw new RpcException(new Status(StatusCode.NotFound, "Unknown store: " + request.HdStoreName));
			var root = new ChannelGroup { Name = cfg.Name, GroupType = GroupType.HdstoreTime };
			lock (State.Lock)
			{
				var signals = State.ReaderStore(cfg);
				for (int i = 0; i < signals.SignalCount; i++)
				{
					var s = (TimeReaderSignal)signals.SignalAt(i);
					root.Channels.Add(new ChannelDefinition { ChannelId = cfg.Name + "/" + s.Id, Name = s.Text.Name, Active = s.Active, DataType = Type(cfg, s), Unit = s.Text.Unit, Comment1 = s.Text.Comment1, Comment2 = s.Text.Comment2, ChannelNumber = i + 1 });
				}
			}
			return Task.FromResult(new GetHdStoreSchemaResponse { RootGroup = root });
		}

		/// <summary>
		/// Per channel, the samples in the time range, at most MaxSampleCountPerMessage a message
		/// (all in one if 0); while the range reaches into the future, the samples written meanwhile
		/// are sent each second until its end or until the client leaves.
		/// </summary>
		public override async Task GetRawChannelData(GetRawChannelDataRequest request, IServerStreamWriter<GetRawChannelDataResponse> responseStream, ServerCallContext context)
		{
			var stream = new HdApiStreamInfo(context.Peer.Substring(context.Peer.IndexOf(':') + 1), Check(context), "GetRawChannelData", request.ChannelIds.Count, DateTime.UtcNow);
			var files = request.ChannelIds.Select(id =>
			{
				int cut = id.IndexOf('/');
				var cfg = cut < 0 ? null : State.FindStore(id.Substring(0, cut));
				bool known;
				lock (State.Lock)
					known = cfg != null && State.ReadSignals(cfg).Any(sig => sig.Id == id.Substring(cut + 1));
				return known ? State.SignalFile(cfg, id.Substring(cut + 1)) : throw new RpcException(new Status(StatusCode.NotFound, "Unknown channel: " + id));
			}).ToList();
			var sent = files.Select(_ => request.TimeRangeFrom - 1).ToList();
			lock (sync)
				streams.Add(stream);
			try
			{
				while (!context.CancellationToken.IsCancellationRequested)
				{
					bool last = DateTime.UtcNow.Ticks >= request.TimeRangeTo;
					for (int c = 0; c < files.Count; c++)
					{
						List<Slice> slices;
						lock (State.Lock)
							slices = Slice.Read(files[c]);
						var samples = slices.SelectMany(s => s.Times.Select((t, i) => (Time: t, Value: s.Values[i], s.Type)))
							.Where(v => v.Time > sent[c] && v.Time <= request.TimeRangeTo).ToList();
						int size = request.MaxSampleCountPerMessage > 0 ? (int)Math.Min(request.MaxSampleCountPerMessage, int.MaxValue) : Math.Max(samples.Count, 1);
						for (int start = 0; start < samples.Count; start += size)
						{
							var part = samples.Skip(start).Take(size).ToList();
							await responseStream.WriteAsync(Message(request.ChannelIds[c], part.Select(v => (v.Time, v.Value)).ToList(), Type(part[0].Type.Y)));
							sent[c] = part[part.Count - 1].Time;
						}
					}
					if (last)
						break;
					await Task.Delay(1000);
				}
			}
			finally
			{
				lock (sync)
					streams.Remove(stream);
			}
		}

		private static GetRawChannelDataResponse Message(string channel, List<(long Time, object Value)> samples, ApiType type)
		{
			var message = new GetRawChannelDataResponse { ChannelId = channel, DataType = type, StartTimestamp = samples[0].Time };
			var times = samples.Select(s => s.Time);
			switch (type)
			{
				case ApiType.NeFloatValues:
					message.NeFloatValues = new NeFloatValues { Timestamp = { times }, Value = { samples.Select(s => (float)s.Value) } };
					break;
				case ApiType.DigitalValues:
					message.DigitalValues = new DigitalValues { Timestamp = { times }, Value = { samples.Select(s => (bool)s.Value ? 1f : 0f) } };
					break;
				case ApiType.StringValues:
					message.StringValues = new StringValues { Timestamp = { times }, Value = { samples.Select(s => (string)s.Value) } };
					break;
				default:
					message.NeDoubleValues = new NeDoubleValues { Timestamp = { times }, Value = { samples.Select(s => Convert.ToDouble(s.Value)) } };
					break;
			}
			return message;
		}
	}
}
