// Example client of the HD API: part 003's generated client (HdApiService.HdApiServiceClient) over
// a Grpc.Core channel without TLS, the API key in the "selnonix-apikey" header. It prints the
// stores, the channels of one store and the first samples of one channel's raw data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using selnoNix.V1;

namespace HdApiExample
{
	internal static class Program
	{
		private const int MaxSamples = 20;

		/// <summary>
		/// HdApiExample host port key [store [channel id [seconds]]]: the store defaults to the first
		/// one, the channel to its first active channel; the samples are those written up to now, or
		/// up to the given seconds from now (the stream stays open until then).
		/// </summary>
		private static async Task<int> Main(string[] args)
		{
			if (args.Length < 3 || !int.TryParse(args[1], out int port))
			{
				Console.Error.WriteLine("usage: HdApiExample <host> <port> <api key> [<store> [<channel id> [<seconds>]]]");
				return 2;
			}
			var channel = new Channel(args[0], port, ChannelCredentials.Insecure);
			var client = new HdApiService.HdApiServiceClient(channel);
			var key = new Metadata { { Authentication.AuthHeader, args[2] } };
			try
			{
				var stores = client.GetHdStores(new GetHdStoresRequest(), key).HdStores;
				Console.WriteLine("Stores:");
				foreach (var store in stores)
					Console.WriteLine("  {0} ({1}{2})", store.HdStoreName, store.HdStoreType, store.Enabled ? "" : ", disabled");
				string storeName = args.Length > 3 ? args[3] : stores.FirstOrDefault()?.HdStoreName;
				if (storeName == null)
					return 0;
				var channels = client.GetHdStoreSchema(new GetHdStoreSchemaRequest { HdStoreName = storeName }, key).RootGroup.Channels;
				Console.WriteLine("Channels of {0}:", storeName);
				foreach (var c in channels)
					Console.WriteLine("  {0}  {1} [{2}] {3}{4}", c.ChannelId, c.Name, c.Unit, c.DataType, c.Active ? "" : ", no data");
				string id = args.Length > 4 ? args[4] : channels.FirstOrDefault(c => c.Active)?.ChannelId;
				if (id == null)
					return 0;
				var request = new GetRawChannelDataRequest { TimeRangeTo = DateTime.UtcNow.AddSeconds(args.Length > 5 ? double.Parse(args[5]) : 0).Ticks, ChannelIds = { id } };
				Console.WriteLine("Samples of {0}:", id);
				int count = 0;
				using (var call = client.GetRawChannelData(request, key))
				{
					while (count < MaxSamples && await call.ResponseStream.MoveNext())
					{
						foreach (var (time, value) in Samples(call.ResponseStream.Current).Take(MaxSamples - count))
						{
							Console.WriteLine("  {0:yyyy-MM-dd HH:mm:ss.fff}  {1}", new DateTime(time, DateTimeKind.Utc).ToLocalTime(), value);
							count++;
						}
					}
				}
				return 0;
			}
			catch (RpcException ex)
			{
				Console.Error.WriteLine("{0}: {1}", ex.StatusCode, ex.Status.Detail);
				return 1;
			}
			finally
			{
				await channel.ShutdownAsync();
			}
		}

		/// <summary>
		/// Time (UTC ticks) and value of each sample of a raw data message.
		/// </summary>
		private static IEnumerable<(long, object)> Samples(GetRawChannelDataResponse m)
		{
			switch (m.DataType)
			{
				case DataType.FloatValues: return m.FloatValues.Select((v, i) => (m.StartTimestamp + i * m.Step, (object)v));
				case DataType.DoubleValues: return m.DoubleValues.Select((v, i) => (m.StartTimestamp + i * m.Step, (object)v));
				case DataType.NeFloatValues: return m.NeFloatValues.Timestamp.Zip(m.NeFloatValues.Value, (t, v) => (t, (object)v));
				case DataType.NeDoubleValues: return m.NeDoubleValues.Timestamp.Zip(m.NeDoubleValues.Value, (t, v) => (t, (object)v));
				case DataType.DigitalValues: return m.DigitalValues.Timestamp.Zip(m.DigitalValues.Value, (t, v) => (t, (object)v));
				case DataType.StringValues: return m.StringValues.Timestamp.Zip(m.StringValues.Value, (t, v) => (t, (object)v));
				default: return Enumerable.Empty<(long, object)>();
			}
		}
	}
}
