/*
 * Runs one store migration test between two ServerStandIn servers. Two signals are written on the
 * source, and its single store config is read. The migration is started with hdstatbo and the test
 * waits for the completion event. It then checks that the target store holds both signals as
 * byte-identical .dat files.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using Xunit;

namespace qualelia.Tests
{
	public class StoreMigrationTests
	{
		[Fact]
		public void MigratesTheSignalsWrittenOnAnotherServerIntoTheStoreHere()
		{
			using (var local = new ServerStandIn())
			using (var source = new ServerStandIn())
			using (var info = local.Connect(new hdstatm("localhost", local.Port)))
			using (source.Connect(new hdstatm("localhost", source.Port)))
			{
				source.WriteSignals("Force", "Speed");

				HdStoreConfig from;
				using (var store = new HdStoreClient("localhost", source.Port))
					from = store.GetStoreConfigs().Single();
				// a server that cannot be read gives no database connections, not an empty set
				using (var none = new HdStoreClient("localhost", ServerStandIn.FreePort()))
					Assert.Null(none.GetDbConfigs());
				// The event can fire more than once, but only a call with over set completes the
				// task, and TrySetResult ignores any repeats.
				var done = new TaskCompletionSource<(bool, string)>();
				info.StoreMigrationCompletedEvent += (success, text, over) => { if (over) done.TrySetResult((success, text)); };
				// The source store config is paired with itself as the only migration entry.
				info.hdstatbo("localhost", source.Port, hdcbu.hdcd("admin"), hdcbu.hdcd(""), new[] { (from, from) }, null, new StoreMigrationOptions());
				// The wait is up to 60000 ms.
				Assert.True(done.Task.Wait(60000), "no end of the migration");
				// On failure, the event's text becomes the assertion message.
				Assert.True(done.Task.Result.Item1, done.Task.Result.Item2);
				Assert.False(info.hdstatbn());

				var target = info.hdstatf(true, false, false).Single();
				Assert.Equal(2, target.SignalCount);
				foreach (var file in Directory.GetFiles(from.Storage.UncPath.Dir, "*.dat"))
					Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(target.UncPath.Dir, Path.GetFileName(file))));
				Assert.Equal(2, Directory.GetFiles(target.UncPath.Dir, "*.dat").Length);
			}
		}
	}
}
