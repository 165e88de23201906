using System;
using System.Linq;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using Xunit;

namespace qualelia.Tests
{
    public class HdClientTests
    {
        private static hdcfck Connect(int port, string password, out HdConnectResult result)
        {
            var reader = hdcfae.hdcfa(HdUserType.PdaClient);
            reader.Authenticate(hdcds.hdca(reader.Authenticate(null)));
            reader.DisableAutoReconnect = true;
            reader.UserLoginOptions = HdUserLoginOptions.Never;
            reader.UserLoginInfo.UserName = "admin";
            reader.UserLoginInfo.Password = password;
            result = reader.ConnectEx("localhost", port);
            return reader;
        }

        [Fact]
        public void LogsInAndListsStoresOfTheServer()
        {
            using (var server = new ServerStandIn())
            {
                server.WaitUntilListening();

                using (Connect(server.Port, "wrong", out var refused))
                    Assert.Equal(HdConnectResult.ConnectionRefused, refused);
                using (var reader = Connect(server.Port, "", out var result))
                {
                    Assert.Equal(HdConnectResult.Connected, result);
                    Assert.Equal("admin", reader.UserManager.GetCurrentUser().UserName);
                    Assert.Equal(new[] { "Default" }, reader.Stores.Select(s => s.Id.StoreName));
                }
            }
        }

        [Fact]
        public void StoreConfigurationIsCompleteOnlyWithAStoragePathForEachStore()
        {
            var id = new HdStoreId("srv", 9180, string.Empty);
            var withPath = new HdStoreConfig("A", HdStoreType.Time) { TimePeriods = new[] { new TimePeriodConfig("A_TP1") } };
            withPath.Storage.UncPath = new UncPath("/data/A");
            using (var tree = new hdcfcd())
            {
                tree.hdcfd("srv", id, id, null, new[] { HdStoreType.Time }, new[] { withPath, new HdStoreConfig("B", HdStoreType.Time) }, null, false, false, false, null);
                Assert.False(tree.hdcfaa);
                tree.hdcfb();
                tree.hdcfd("srv", id, id, null, new[] { HdStoreType.Time }, new[] { withPath }, null, false, false, false, null);
                Assert.True(tree.hdcfaa);
                Assert.Equal("A_TP1", tree.hdcff("srv").Single().TimePeriods.Single().Name);
            }
        }
    }
}
