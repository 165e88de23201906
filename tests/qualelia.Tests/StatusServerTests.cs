/*
 * Runs two end-to-end tests against a fresh HD server started by ServerStandIn, each with a status
 * client that ServerStandIn.Connect has already connected and that stays open until disposal. The
 * first imports a.dat, turns on the HD API on a second free port through hdstatm, then calls the
 * gRPC service with a wrong key and a right one, and checks stores, schema, raw samples and the
 * API clients the status client reports afterwards. The second reads single SNMP values by OID and
 * the list of MIB files.
 */
using System;
using System.Linq;
using Grpc.Core;
using qualelia.HD.Common;
using selnoNix.V1;
using Xunit;
using ApiKey = qualelia.HD.Common.Status.ApiKey;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;

namespace qualelia.Tests
{
	/// <summary>
	/// The HD API and the SNMP values of the server, through the program's status client and part
	/// 003's gRPC client, against the stand-in.
	/// </summary>
	public class StatusServerTests
	{
		[Fact]
		public void ApiClientListsStoresChannelsAndSamplesWithAKeyOnly()
		{
			using (var server = new ServerStandIn())
			using (var status = server.Connect(new hdstatby("localhost", server.Port)))
			{
				server.ImportDat();
				// FreePort never gives a port twice in one process, so the API cannot be given the
				// port the server itself was started on.
				int port = ServerStandIn.FreePort();
				var config = new HdApiConfig { Enabled = true, Port = port };
				config.ApiKeys.Add(new ApiKey("admin", "key1"));
				// Only key1 is added, tied to the user admin, so key2 below is a key the server
				// does not hold.
				Assert.True(status.hdstatm(config, null));

				var channel = new Channel("127.0.0.1", port, ChannelCredentials.Insecure);
				var client = new HdApiService.HdApiServiceClient(channel);
				var key = new Metadata { { Authentication.AuthHeader, "key1" } };
				// A key not in the config must be refused with Unauthenticated before any data is
				// checked.
				var refused = Assert.Throws<RpcException>(() => client.GetHdStores(new GetHdStoresRequest(), new Metadata { { Authentication.AuthHeader, "key2" } }));
				Assert.Equal(StatusCode.Unauthenticated, refused.StatusCode);
				Assert.Equal(new[] { "Default" }, client.GetHdStores(new GetHdStoresRequest(), key).HdStores.Select(s => s.HdStoreName));
				var channels = client.GetHdStoreSchema(new GetHdStoreSchemaRequest { HdStoreName = "Default" }, key).RootGroup.Channels;
				Assert.Equal(new[] { "Force", "Note" }, channels.Select(c => c.Name));
				// TimeRangeTo is the current UTC time in ticks, which lies after every imported
				// sample, so all three Force samples arrive in the first message.
				using (var call = client.GetRawChannelData(new GetRawChannelDataRequest { TimeRangeTo = DateTime.UtcNow.Ticks, ChannelIds = { channels[0].ChannelId } }, key))
				{
					Assert.True(call.ResponseStream.MoveNext().Result);
					Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, call.ResponseStream.Current.NeFloatValues.Value);
					// The file's 10:00:00 at +01:00 is 09:00:00 UTC; this DateTime has no Kind,
					// but its Ticks are the same as those of that UTC time.
					Assert.Equal(new DateTime(2024, 1, 2, 9, 0, 0).Ticks, call.ResponseStream.Current.NeFloatValues.Timestamp[0]);
				}
				channel.ShutdownAsync().Wait();

				// The status client lists exactly one API client, showing its last call, while
				// hdstatp for the caller's address lists every call in the order made.
				Assert.Equal("GetRawChannelData", Assert.Single(status.hdstato().Clients).ApiMethod);
				Assert.Equal(new[] { "GetHdStores", "GetHdStoreSchema", "GetRawChannelData" }, status.hdstatp("127.0.0.1").Select(c => c.ApiMethod));
			}
		}

		[Fact]
		public void SnmpValuesComeFromTheServerAndItsMibFile()
		{
			using (var server = new ServerStandIn())
			using (var status = server.Connect(new hdstatby("localhost", server.Port)))
			{
				// hdstatj gives the entry under an OID with a Name and a text Value, and null for
				// an OID the server has no entry for.
				var store = status.hdstatj("1.3.6.1.4.1.45120.4.1.2.1.1");
				Assert.Equal("storeName", store.Name);
				Assert.Equal("Default", store.Value);
				// This OID must give the port ServerStandIn wrote into hdGeneral.cfg.
				Assert.Equal(server.Port.ToString(), status.hdstatj("1.3.6.1.4.1.45120.4.1.1.2").Value);
				Assert.Equal("false", status.hdstatj("1.3.6.1.4.1.45120.4.0.3.1").Value);
				Assert.Null(status.hdstatj("1.3.6.1.4.1.45120.9"));
				// hdstatl gives MIB file names and fills the out text with an error, which must be
				// empty here.
				Assert.Equal(new[] { "QUALELIA-HD-MIB.mib" }, status.hdstatl(out string error));
				Assert.Equal("", error);
			}
		}
	}
}
