using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Common;
using Xunit;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;

namespace qualelia.Tests
{
	/// <summary>
	/// The status program (009) through its own start: Program, the tray context hdstatcf and its clients.
	/// </summary>
	[Collection("forms")]
	public class ProgramTests
	{
		private static void Call(string method, params object[] args)
		{
			typeof(hdstatcf).Assembly.GetType("Program").GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
		}

		/// <summary>
		/// Program.Main with these arguments while another thread holds the program's mutex: after 5 s
		/// it hands over to that "running instance" instead of running the tray (a message loop would
		/// not run here under Mono once another test thread has used WinForms).
		/// </summary>
		private static void RunMainBesideInstance(params string[] args)
		{
			var held = new ManualResetEvent(false);
			var done = new ManualResetEvent(false);
			var instance = new Thread(() =>
			{
				using (var mutex = new Mutex(true, "HdStatusMutex"))
				{
					held.Set();
					done.WaitOne();
					mutex.ReleaseMutex();
				}
			});
			instance.Start();
			held.WaitOne();
			try
			{
				Call("Main", (object)args);
			}
			finally
			{
				done.Set();
				instance.Join();
			}
		}

		[Fact]
		public void ShowOpensTheTrayAndTheStatusWindowWithEveryTab()
		{
			// the program's clients go to the port in hdGeneral.cfg beside it: here no server listens
			string cfg = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
			File.WriteAllText(cfg, "<Server><port>" + ServerStandIn.FreePort() + "</port></Server>");
			Assert.True(hdstatcf.hdstata(false, true, false, false, hdstatcd.hdstata));
			try
			{
				var form = Assert.Single(Application.OpenForms.OfType<hdstatbm>());
				Assert.True(form.Visible);
				var tabs = (TabControl)form.Controls.Find("tabControl", true)[0];
				Assert.Equal(11, tabs.TabPages.Count);
				foreach (TabPage page in tabs.TabPages)
				{
					tabs.SelectedTab = page;
					Application.DoEvents();
					Assert.NotEmpty(page.Controls);
				}
				// closing only hides the window, but a Windows shutdown or logoff is not held up
				var closing = typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance);
				var close = new FormClosingEventArgs(CloseReason.UserClosing, false);
				closing.Invoke(form, new object[] { close });
				Assert.True(close.Cancel);
				Assert.False(form.Visible);
				var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
				closing.Invoke(form, new object[] { shutdown });
				Assert.False(shutdown.Cancel);
				form.Dispose();
			}
			finally
			{
				hdstatcf.hdstatag.ExitThread();
				hdstatcf.hdstatag.Dispose();
				File.Delete(cfg);
			}
		}

		[Fact]
		public void ChangeLanguageStoresAKnownCultureInHdGeneralCfgOnly()
		{
			var ui = Thread.CurrentThread.CurrentUICulture;
			try
			{
				// the unknown culture comes last: had it been stored, it would have replaced "de"
				RunMainBesideInstance("/changelanguage:de", "/changelanguage:xx-nonsense");
				Assert.Equal("de", new HdServerConfig().Language);
			}
			finally
			{
				File.Delete(Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg"));
				Thread.CurrentThread.CurrentUICulture = ui;
				CultureInfo.DefaultThreadCurrentUICulture = null;
			}
		}

		[Fact]
		public void LangSetsTheUiCulture()
		{
			var ui = Thread.CurrentThread.CurrentUICulture;
			try
			{
				Call("InitCulture", (object)new[] { "show", "/lang:fr-FR" });
				Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = ui;
				CultureInfo.DefaultThreadCurrentUICulture = null;
			}
		}

		[Fact]
		public void ConnectsToTheServerAndShowsItsStoresAndSettings()
		{
			using (var server = new ServerStandIn())
			{
				var info = server.Connect(new hdstatm("localhost", server.Port));
				var status = server.Connect(new hdstatby("localhost", server.Port));
				using (info)
				using (status)
				{
					Assert.Equal(HdConnectionStatus.Online, info.hdstatb());
					Assert.Equal(new[] { "Default" }, info.hdstatf(true, false, false).Select(s => s.Name));
					Assert.NotEmpty(info.hdstatd());
					SnmpConfig snmp = status.hdstath();
					snmp.Port = 1700;
					snmp.Community = "plant";
					Assert.True(status.hdstatg(snmp));
					Assert.Equal(snmp, status.hdstath());
				}
			}
		}

		/// <summary>
		/// Keeps what is posted to it, to run it on the test's thread.
		/// </summary>
		private sealed class PostedCalls : SynchronizationContext
		{
			public readonly BlockingCollection<Action> Calls = new BlockingCollection<Action>();

			public override void Post(SendOrPostCallback d, object state) => Calls.Add(() => d(state));
		}

		[Fact]
		public void AnOverflowNotificationShowsItsBalloonOnTheTraysThread()
		{
			using (var server = new ServerStandIn())
			{
				string cfg = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
				File.WriteAllText(cfg, "<Server><port>" + server.Port + "</port></Server>");
				Assert.True(hdstatcf.hdstata(false, false, false, false, hdstatcd.hdstata));
				try
				{
					// the tray's thread, as the message window keeps it (Mono's own context goes to the process's first forms thread)
					var tray = new PostedCalls();
					((hdstatce)typeof(hdstatcf).GetField("messageWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hdstatcf.hdstatag)).uiContext = tray;
					server.Connect((hdstatm)hdstatcf.hdstatag.hdstatai);
					using (var reader = server.ConnectUser("admin", "", out _))
					{
						var channel = (IHdReaderContract)typeof(hdcfck).GetProperty("Channel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
						channel.NotifyClients(new HdNotification(HdNotificationType.IntermediateOverflow) { Strings = new List<string> { "Default" } });
					}
					Assert.True(tray.Calls.TryTake(out var show, 10000));
					show();
					var balloon = Assert.Single(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "BalloonWindow");
					balloon.Close();
				}
				finally
				{
					hdstatcf.hdstatag.ExitThread();
					hdstatcf.hdstatag.Dispose();
					File.Delete(cfg);
				}
			}
		}

		[Fact]
		public void TheTrayStartsAndStopsTheServiceAndItsClientsReachTheServer()
		{
			// "start" as the tray's service command runs it: the service stand-in starts HdServer/HdServer.exe
			// beside the program (the test build copies it there) on the port of the program's hdGeneral.cfg
			string cfg = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
			File.WriteAllText(cfg, "<Server><port>" + ServerStandIn.FreePort() + "</port></Server>");
			var service = new ServiceController("qualeliaHdService");
			try
			{
				Assert.Equal(ServiceControllerStatus.Stopped, service.Status);
				Assert.True(hdstatcf.hdstata(false, false, false, true, hdstatcd.hdstata));
				Assert.Equal(ServiceControllerStatus.Running, service.Status);
				var status = (hdstatn)hdstatcf.hdstatag.hdstataj;
				for (int i = 0; !status.hdstatd(); i++)
				{
					Assert.True(i < 300, "no connection");
					Thread.Sleep(100);
					status.hdstate();
				}
				Assert.Equal(HdConnectionStatus.Online, hdstatcf.hdstatag.hdstatai.hdstatb());

				hdstatcf.hdstatag.hdstatw(stop: true, start: false, showPrompt: false);
				Assert.Equal(ServiceControllerStatus.Stopped, service.Status);
				// the stopped server has told its clients
				for (int i = 0; status.hdstatd(); i++)
				{
					Assert.True(i < 50, "still connected");
					Thread.Sleep(100);
				}
			}
			finally
			{
				if (service.Status == ServiceControllerStatus.Running)
					service.Stop();
				hdstatcf.hdstatag.ExitThread();
				hdstatcf.hdstatag.Dispose();
				File.Delete(cfg);
				if (Directory.Exists(DirHelper.DataDir))
					Directory.Delete(DirHelper.DataDir, true);
			}
		}
	}
}
