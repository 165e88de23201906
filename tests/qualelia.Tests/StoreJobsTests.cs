/*
 * Runs the status window's store, backup and support jobs through an hdstatm client against a
 * server started by ServerStandIn, most on the data ServerStandIn.ImportDat writes. Start is the
 * first sample of that import in UTC ticks, and expected ranges are offsets from it in ticks of
 * 100 ns, so 15000000 is 1.5 s and 50000000 is 5 s. Segments lists one signal's segments over all
 * time, and Get downloads a server file through a Download callback that collects the bytes and
 * sets Done when the transfer ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using qualelia.HD.Client.Files;
using qualelia.HD.Common;
using Xunit;

namespace qualelia.Tests
{
	/// <summary>
	/// The status window's store, backup and support jobs through the program's info client, on
	/// data written by the DAT import into the HD server stand-in.
	/// </summary>
	public class StoreJobsTests
	{
		/// <summary>
		/// The file's 10:00:00 at +01:00 is 09:00:00 UTC.
		/// </summary>
		private static readonly long Start = new DateTime(2024, 1, 2, 9, 0, 0, DateTimeKind.Utc).Ticks;

		private static List<HdSegmentInfo> Segments(hdstatm info, HdStoreInfo store, string signal)
			=> info.hdstaty(new TimeSegmentRequest(store.UncPath, signal, 0, TimeRangeUtc.Infinite));

		private class Download : IHdTransferCallback
		{
			public readonly MemoryStream Data = new MemoryStream();
			public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
			public void TransferData(int id, int order, byte[] data) => Data.Write(data, 0, data.Length);
			public void TransferMessage(int id, HdValidationMessage message) { }
			/// <summary>
			/// Failure and disconnect set Done as well as success, so Get returns at once with
			/// whatever arrived instead of waiting the full time.
			/// </summary>
			public void TransferFailed(int id) => Done.Set();
			public void TransferFinished(int id, int order) => Done.Set();
			public void Disconnect(string message) => Done.Set();
		}

		private static byte[] Get(hdstatm info, string path)
		{
			var download = new Download();
			// The request is started with the callback by hdstatae and its result passed to
			// hdstataf; both must succeed before Get waits up to 10 s.
			Assert.True(info.hdstataf(info.hdstatae(new FileDownloadRequest(path), download)));
			Assert.True(download.Done.Wait(10000));
			return download.Data.ToArray();
		}

		[Fact]
		public void StoreDetailsShowTheSegmentsTimeAndFileInfoOfTheImportedSignals()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				server.ImportDat();
				var store = info.hdstatf(true, false, false).Single();
				var segment = Segments(info, store, "[1:1]").Single();
				// Three Force samples 0.5 s apart, at 0, 0.5 and 1 s, give a segment to 1.5 s, one
				// step past the last sample.
				Assert.Equal(new TimeRangeUtc(Start, Start + 15000000, true), segment.Range);
				// The note at 5 s adds a second range of zero length to the store's ranges.
				Assert.Equal(new[] { new TimeRangeUtc(Start, Start + 15000000, true), new TimeRangeUtc(Start + 50000000, Start + 50000000, true) }, info.hdstataa(store.UncPath, true));
				// 5 s in ticks, the distance from Start to the note.
				Assert.Equal(50000000, store.Time);
				var file = info.hdstatz(store.UncPath, segment.Id);
				Assert.Equal(segment.Range, file.Range);
				Assert.Equal(new[] { "[1:1]" }, file.Signals.Select(s => s.SignalId));
			}
		}

		[Fact]
		public void ErasingRemovesTheSamplesOfTheRangeSoAnImportAgainKeepsOneCopy()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				string dir = server.ImportDat();
				var store = info.hdstatf(true, false, false).Single();
				// Erasing 0.4 s to 0.6 s removes the sample at 0.5 s and splits Force into 0 to
				// 0.5 s and 1 to 1.5 s.
				Assert.True(info.hdstatbd("Default", new TimeRangeUtc(Start + 4000000, Start + 6000000, true), out _));
				Assert.Equal(new[] { new TimeRangeUtc(Start, Start + 5000000, true), new TimeRangeUtc(Start + 10000000, Start + 15000000, true) }, Segments(info, store, "[1:1]").Select(s => s.Range));
				// hdcfq gives the range the import of a.dat covers; after erasing it, importing
				// again must leave one segment per signal, not two.
				Assert.True(info.hdstatbd("Default", hdcfj.hdcfq(new UncPath(dir), "a.dat"), out _));
				server.ImportDat();
				Assert.Single(Segments(info, store, "[1:1]"));
				Assert.Single(Segments(info, store, "[1:2]"));
			}
		}

		[Fact]
		public void ASignalFileTheStoreNoLongerListsIsFoundAndReactivated()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				server.ImportDat();
				var store = info.hdstatf(true, false, false).Single();
				// The copy under a new name is a file in the store folder that the store does not
				// list; hdstatt finds it with its file name and first time, and hdstatu gives its
				// full path.
				File.Copy(Path.Combine(store.Dir, "[1:1].dat"), Path.Combine(store.Dir, "[9:9].dat"));
				var lost = info.hdstatt("Default").Single();
				Assert.Equal(new[] { "[9:9].dat", Path.Combine(store.Dir, "[9:9].dat") }, new[] { lost.Filename, info.hdstatu("Default", lost) });
				Assert.Equal(Start, lost.T_from);
				// After hdstatv the signal is listed under the id from its file name and nothing
				// is left to reactivate.
				info.hdstatv("Default", new List<SegmentReactivationInfo> { lost });
				Assert.Contains("[9:9]", info.hdstatp(store.UncPath).GetSignals().Select(s => s.Id));
				Assert.Empty(info.hdstatt("Default"));
			}
		}

		[Fact]
		public void ADamagedSignalFileLeavesTheStoreListedWithTheRangeOfItsOtherSignals()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				server.ImportDat();
				// Overwriting the Force file with text damages it; the store stays listed and its
				// ranges shrink to the note's zero-length range at 5 s.
				File.WriteAllText(Path.Combine(info.hdstatf(true, false, false).Single().Dir, "[1:1].dat"), "damaged");
				var store = info.hdstatf(true, false, false).Single();
				Assert.Equal(new[] { new TimeRangeUtc(Start + 50000000, Start + 50000000, true) }, info.hdstataa(store.UncPath, true));
			}
		}

		[Fact]
		public void AReaderThatDownloadsShowsItsThroughput()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				// Downloading the server log makes this client a reader whose disk throughput
				// hdstatg reports above zero.
				Assert.NotEmpty(Get(info, "\\Log\\hdServerLog.txt"));
				Assert.Contains(info.hdstatg(), r => r.ThroughputDisk.Bps > 0);
			}
		}

		[Fact]
		public void BackupsShowInTheHistoryAndScansForAnyStoreFindThemWithTheirRangeAndSignals()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				server.ImportDat();
				int refreshed = 0;
				// Counts hdstatj events with both flags true; the loop below waits up to 10 s for
				// two, as many as backups started.
				info.hdstatj += (local, network) => { if (local && network) Interlocked.Increment(ref refreshed); };
				string target = Path.Combine(Path.GetTempPath(), "backups-" + Guid.NewGuid().ToString("N"));
				for (int i = 0; i < 2; i++)
				{
					// Each backup goes to its own folder, b0 and b1, under one target, so the scan
					// below finds two.
					var task = new BackupTask(true) { UncPath = new UncPath(Path.Combine(target, "b" + i)), StoreNames = { "Default" } };
					Assert.True(info.hdstatal(info.hdstatak(task), true));
				}
				for (int i = 0; refreshed < 2; i++)
				{
					Assert.True(i < 100, "no history refresh");
					Thread.Sleep(100);
				}
				Assert.Equal(2, info.hdstatao(TimeRangeUtc.Infinite).Count);

				var found = new List<BackupInfo>();
				var scanned = new ManualResetEventSlim();
				info.hdstatl += backup => { if (backup == null) scanned.Set(); else found.Add(backup); };
				// Scans the target with the pattern ** and TimeRangeUtc.Invalid; hdstatl reports
				// each backup found and then null once the scan is over.
				Assert.True(info.hdstatar(new UncPath(target), HdStoreType.Length, "**", TimeRangeUtc.Invalid, true));
				Assert.True(scanned.Wait(10000));
				Assert.Equal(2, found.Count);
				// Each backup holds both signals and spans from the first Force sample to the note
				// at 5 s.
				Assert.All(found, b => Assert.Equal((new TimeRangeUtc(Start, Start + 50000000, true), 2), (b.RangeRaw, b.SignalCount)));
				Assert.Equal(new[] { "[1:1]", "[1:2]" }, info.hdstatp(found[0].Path).GetSignals().Select(s => s.Id));
				Directory.Delete(target, true);
			}
		}

		[Fact]
		public void SupportFilesAreMadeAsChosenAndHoldTheLogOnlyWithDiagnosticData()
		{
			using (var server = new ServerStandIn())
			using (var info = server.Connect(new hdstatm("localhost", server.Port)))
			{
				// Runs once with diagnostic data and once without; removing the handler after each
				// run keeps the first run's handler from firing in the second.
				foreach (bool diagnostic in new[] { true, false })
				{
					(string name, bool success) result = (null, false);
					var completed = new ManualResetEventSlim();
					Action<string, bool> handler = (name, success) => { result = (name, success); completed.Set(); };
					info.CompletedEvent += handler;
					// The range runs from Start to one day past now, so it covers everything
					// written so far.
					info.hdstatbi(new HdSupportOptions { DiagnosticData = diagnostic, DiagnosticRange = new TimeRangeUtc(Start, DateTime.UtcNow.AddDays(1).Ticks, true) });
					Assert.True(completed.Wait(10000));
					info.CompletedEvent -= handler;
					Assert.True(result.success);
					// The zip is downloaded by the name CompletedEvent gave; the server log entry
					// must be there exactly when diagnostic data was asked for.
					using (var zip = new ZipArchive(new MemoryStream(Get(info, result.name))))
						Assert.Equal(diagnostic, zip.Entries.Any(e => e.FullName == "Log/hdServerLog.txt"));
				}
			}
		}
	}
}
