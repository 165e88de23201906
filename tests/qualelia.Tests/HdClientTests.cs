using System;
using System.Linq;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using Xunit;

namespace qualelia.Tests
{
    public class HdClientTests
    {
        [Fact]
        public void LogsInAndListsStoresOfTheServer()
        {
            using (var server = new ServerStandIn())
            {
                // A wrong password must give ConnectionRefused; the returned object is disposed
                // either way.
                using (server.ConnectUser("admin", "wrong", out var refused))
                    Assert.Equal(HdConnectResult.ConnectionRefused, refused);
                // Here the admin account logs in with an empty password.
                using (var reader = server.ConnectUser("admin", "", out var result))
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
                // Store B has no storage path, so hdcfaa must stay false.
                tree.hdcfd("srv", id, id, null, new[] { HdStoreType.Time }, new[] { withPath, new HdStoreConfig("B", HdStoreType.Time) }, null, false, false, false, null);
                Assert.False(tree.hdcfaa);
                tree.hdcfb();
                // After hdcfb, this load lists only store A, which has a path, and hdcfaa turns
                // true.
                tree.hdcfd("srv", id, id, null, new[] { HdStoreType.Time }, new[] { withPath }, null, false, false, false, null);
                Assert.True(tree.hdcfaa);
                Assert.Equal("A_TP1", tree.hdcff("srv").Single().TimePeriods.Single().Name);
            }
        }
    }
}
