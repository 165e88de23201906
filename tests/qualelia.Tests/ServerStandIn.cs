using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using qualelia.HD.Common;

namespace qualelia.Tests
{
	/// <summary>
	/// The HD server stand-in on a free port, with its own data folder; Dispose ends it and removes the
	/// folder. It runs from its own build folder, so the service stand-in does not take it for the
	/// service (HdServer/ beside the tests).
	/// </summary>
	internal sealed class ServerStandIn : IDisposable
	{
		public readonly int Port = FreePort();
		private readonly string dir = Path.Combine(Path.GetTempPath(), "hdserver-" + Guid.NewGuid().ToString("N"));
		private readonly Process server;

		public ServerStandIn()
		{
			Directory.CreateDirectory(dir);
			string cfg = Path.Combine(dir, "hdGeneral.cfg");
			File.WriteAllText(cfg, "<Server><port>" + Port + "</port></Server>");
			var bin = new DirectoryInfo(DirHelper.ExecutableDir);
			string exe = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "HdServer", "bin", bin.Parent.Name, bin.Name, "HdServer.exe");
			server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --data \"" + Path.Combine(dir, "data") + "\" --config \"" + cfg + "\"") { UseShellExecute = false });
		}

		public bool HasExited => server.HasExited;

		public static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Dispose()
		{
			if (!server.HasExited)
				server.Kill();
			server.WaitForExit();
			Directory.Delete(dir, true);
		}
	}
}
