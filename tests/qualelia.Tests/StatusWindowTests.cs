/*
 * Drives the status program's Windows Forms dialogs and controls directly on the test thread,
 * clicking buttons and reading private fields by reflection, and checks what a user would see. No
 * message loop runs, so Application.DoEvents and Pump let queued window messages run. Other tests
 * start a server through ServerStandIn to remove signals, start a second program process to check
 * the hand-over to a running instance, change the service's registry key, and look for files
 * shipped beside the program. The forms collection keeps these tests from running in parallel with
 * other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.Win32;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using Xunit;

namespace qualelia.Tests
{
	/// <summary>
	/// Jobs of the status window and the tray that run through the program's dialogs (009) and the HD
	/// client's controls (017), opened under X.
	/// </summary>
	[Collection("forms")]
	public class StatusWindowTests
	{
		private static T Field<T>(object owner, string name)
		{
			// With a wrong name GetField returns null and the call throws, so a renamed control
			// makes the test fail here.
			return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
		}

		private static void Pump(Func<bool> done)
		{
			// Runs DoEvents every 10 ms until done is true or 10 s have passed; on timeout it
			// returns without error and the caller's assertion reports it.
			for (var end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
		}

		[Fact]
		public void ScheduleShowsEachAddedEntryInItsEditors()
		{
			// FreePort gives a port no listener held when probed, so the dialog finds no server
			// there.
			using (var dialog = new FormBackupSchedule { ServerName = "localhost", ServerPort = ServerStandIn.FreePort() })
			{
				dialog.Schedule = new BackupTaskSchedule();
				dialog.Show();
				// DoEvents lets the messages queued by Show run before any button is clicked.
				Application.DoEvents();
				Field<Button>(dialog, "btnAdd").PerformClick();
				Assert.True(Field<GroupBox>(dialog, "gbTrigger").Enabled);
				Field<Button>(dialog, "btnAdd").PerformClick();
				// The first added entry is named by the resource hdstatbu and the second gets " 2"
				// after it, so two added entries never share a name.
				Assert.Equal(new[] { Resources.hdstatbu, Resources.hdstatbu + " 2" }, dialog.Schedule.Triggers.Select(t => t.Name));
			}
		}

		[Fact]
		public void RemovingAScheduleEntryShowsTheNextOneInItsEditors()
		{
			using (var dialog = new FormBackupSchedule { ServerName = "localhost", ServerPort = ServerStandIn.FreePort() })
			{
				var triggers = new List<BackupTrigger> { new BackupTriggerHourly { Name = "A" }, new BackupTriggerDaily { Name = "B" } };
				dialog.Schedule = new BackupTaskSchedule(triggers, new List<BackupTask> { new BackupTask(false), new BackupTask(false) });
				dialog.Show();
				Application.DoEvents();
				Field<Button>(dialog, "btnRemove").PerformClick();
				// After entry A, the hourly one, is removed, the editors must show B, so the daily
				// option is checked.
				Assert.True(Field<RadioButton>(dialog, "rbDaily").Checked);
			}
		}

		[Fact]
		public void FileFiltersOfScheduleAndCertificatesAreValid()
		{
			// The certificate resources class is not public, so its filter texts are read as
			// non-public static properties by reflection.
			var certificates = typeof(qualelia.CertificateStore.Forms.CertificatesGrid).Assembly.GetType("qualelia.CertificateStore.Forms.Properties.Resources");
			var filters = new[] { "OpenCertDialogFilter", "SaveCertDialogFilter", "CertDialogFilterPfx" }
				.Select(name => (string)certificates.GetProperty(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
				.Concat(new[] { Resources.hdstatbf });
			// Setting Filter throws ArgumentException for a text that is not pairs of description
			// and pattern separated by bars, so assigning each filter is the whole check.
			using (var dialog = new SaveFileDialog())
			{
				foreach (string filter in filters)
					dialog.Filter = filter;
			}
		}

		[Fact]
		public void TransferDialogEndsOkWhenTheTransferEndedBeforeItWasShown()
		{
			using (var dialog = new hdcfcz(false, true))
			{
				dialog.hdcfa(7, new MemoryStream());
				dialog.TransferFinished(7, 0);
				dialog.Show();
				// Transfer 7 was registered and finished with order 0 before Show; once shown, the
				// dialog must still close by itself with OK, and Pump waits for it to hide.
				Pump(() => !dialog.Visible);
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
		}

		[Fact]
		public void StoreDetailsTreeListsTheTimeSignalsByTheirHdIds()
		{
			var signals = new[] { "[1:1]", "[1:2]" }.Select(id => new TimeReaderSignal(id, LogicalType.TimeAnalog, new HdSegmentText(id, "", "", ""), true, false, false, DataTypeX.EquiTime, DataTypeY.Float)).ToList();
			using (var tree = new hdcfco())
			{
				// the filter the store details set (hdstatah)
				tree.LogicalFilter = HdTreeLogicalFilter.Level | HdTreeLogicalFilter.TimePeriod | HdTreeLogicalFilter.Event | HdTreeLogicalFilter.Dynamic | HdTreeLogicalFilter.Length;
				// One store with two analog signals; checking every child of the first root node
				// chooses them all.
				tree.UpdateNodes(new List<HdReaderStore> { new TimeReaderStore(new HdStoreId("srv", 9180, "Default"), signals) }, false, false);
				foreach (TreeNode node in tree.Controls.OfType<TreeView>().Single().Nodes[0].Nodes)
					node.Checked = true;
				// GetCheckedSignalIds gives full HD ids, and HdId.GetSubId takes from each the
				// part compared with the signal ids here.
				Assert.Equal(new[] { "[1:1]", "[1:2]" }, tree.GetCheckedSignalIds(string.Empty, true).Select(HdId.GetSubId));
			}
		}

		[Fact]
		public void StoreDetailsRemoveTheChosenSignalsFromTheStore()
		{
			using (var server = new ServerStandIn())
			{
				server.WaitUntilListening();
				// Force and Speed go into the Default store, so there are two signals and one can
				// be removed.
				server.WriteSignals("Force", "Speed");
				using (var store = new HdStoreClient("localhost", server.Port))
				{
					// as the store details' Delete calls it (hdstatah.RemoveStores)
					Assert.True(store.RemoveStoreSignals("Default", new List<string> { "Force" }, false, new HdValidatorMulti(HdValidationMessage.Ignore)));
					// Removal runs in the background; once IsRemoveStoreSignalsDone is true only
					// Speed should be left, a signal count of one.
					Pump(store.IsRemoveStoreSignalsDone);
					Assert.Equal(1, store.GetStoreInfos(true, false, false).Single().SignalCount);
				}
			}
		}

		[Fact]
		public void SecondInstanceHandsOverToTheRunningOneAndEnds()
		{
			// this process stands for the running instance: it holds the instance lock and listens as its message window
			Assert.True(hdstatbw.Lock("HdStatusMessageWindow", TimeSpan.Zero));
			using (var window = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				// The port of this UDP socket goes into the port file for the lock name, where the
				// second instance is expected to find it.
				File.WriteAllText(hdstatbw.PortFile("HdStatusMessageWindow"), ((IPEndPoint)window.Client.LocalEndPoint).Port.ToString());
				// The receive is armed before the second process starts.
				var received = window.ReceiveAsync();
				using (var second = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(hdstatcf).Assembly.Location + "\"") { UseShellExecute = false }))
				{
					// After 30 s a process still running is killed, and the lock is freed before
					// any assertion, so a failure leaves neither behind.
					bool ended = second.WaitForExit(30000);
					if (!ended)
						second.Kill();
					hdstatbw.Unlock();
					Assert.True(ended, "the second instance runs a tray of its own");
					Assert.True(received.Wait(1000));
					// The first four bytes of the datagram, read as an unsigned integer, must
					// equal this value.
					Assert.Equal(33089u, BitConverter.ToUInt32(received.Result.Buffer, 0));
				}
			}
		}

		[Fact]
		public void InstalledServiceStartsAutomaticallyUntilTheModeIsChanged()
		{
			const string key = "SYSTEM\\CurrentControlSet\\Services\\qualeliaHdService";
			// The key is deleted before and after the test, so each run starts with no installed
			// service and leaves none behind.
			Registry.LocalMachine.DeleteSubKeyTree(key, false);
			try
			{
				// the service stand-in finds HdServer/HdServer.exe beside the tests, as beside the program
				new ServiceController("qualeliaHdService").Dispose();
				// Right after the service is found, the mode read through hdstatah must be
				// hdstatbl.hdstatc; after setting hdstatd it must read back as hdstatd.
				Assert.Equal(hdstatbl.hdstatc, hdstatcf.hdstatah);
				hdstatcf.hdstatah = hdstatbl.hdstatd;
				Assert.Equal(hdstatbl.hdstatd, hdstatcf.hdstatah);
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(key, false);
			}
		}

		[Fact]
		public void PagesOfTheHelpMenuAndTheAboutBoxStandBesideTheProgram()
		{
			string dir = Path.GetDirectoryName(typeof(hdstatcf).Assembly.Location);
			// Each file is checked on its own, with its name as the failure message.
			foreach (string page in new[] { "support.htm", "versions_hds.htm", "License_qualelia-software.rtf", "LicenseInformation.txt" })
				Assert.True(File.Exists(Path.Combine(dir, page)), page);
		}
	}
}
