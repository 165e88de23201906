using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using Xunit;

namespace qualelia.Tests
{
	/// <summary>
	/// The HD server stand-in on a free port, with its own data folder; Dispose ends it and removes the
	/// folder. It runs from its own build folder, so the service stand-in does not take it for the
	/// service (HdServer/ beside the tests).
	/// </summary>
	internal sealed class ServerStandIn : IDisposable
	{
		public readonly int Port;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "hdserver-" + Guid.NewGuid().ToString("N"));
		private readonly Process server;

		/// <summary>
		/// Starts the stand-in and waits until it says that it listens. Another stand-in's own
		/// endpoints may take the port given here before this one binds it, and then answer on it in
		/// its place; this one then ends and starts again on another port.
		/// </summary>
		public ServerStandIn()
		{
			Directory.CreateDirectory(dir);
			string cfg = Path.Combine(dir, "hdGeneral.cfg");
			var bin = new DirectoryInfo(DirHelper.ExecutableDir);
			string exe = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "HdServer", "bin", bin.Parent.Name, bin.Name, "HdServer.exe");
			while (true)
			{
				Port = FreePort();
				File.WriteAllText(cfg, "<Server><port>" + Port + "</port></Server>");
				server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --data \"" + Path.Combine(dir, "data") + "\" --config \"" + cfg + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
				if (server.StandardOutput.ReadLine() != null)
					return;
				server.WaitForExit();
			}
		}

		public bool HasExited => server.HasExited;

		/// <summary>
		/// Imports a.dat (Force: 3 samples from 10:00:00 local, +01:00, every 0.5 s; Note: a text at
		/// 5 s) into the store Default and gives its folder.
		/// </summary>
		public string ImportDat()
		{
			string dir = Path.Combine(Path.GetTempPath(), "datimport-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DatImportTests.WriteDat(dir, "a.dat", "2024-01-02 10:00:00", "2024-01-02 10:00:05");
			using (var importer = new hdcfj(new HdWriterOrigin(Guid.NewGuid(), "test")))
			{
				Assert.True(importer.hdcfv(new UncPath(dir), "a.dat", "", new HdStoreId("localhost", Port, "Default"), "admin", "", new hdcfi()).Activatable);
				importer.hdcfz();
				while (importer.hdcfw())
					Thread.Sleep(100);
				Assert.Null(importer.hdcfaz);
			}
			return dir;
		}

		/// <summary>
		/// Waits until the program's session client (info, status …) is connected to the stand-in
		/// (at most 30 s) and gives it back.
		/// </summary>
		public T Connect<T>(T client) where T : hdstatn
		{
			for (int i = 0; !client.hdstatd(); i++)
			{
				Assert.True(i < 300 && !server.HasExited, "no connection");
				Thread.Sleep(100);
				client.hdstate();
			}
			return client;
		}

		/// <summary>
		/// The HD client's user connection, as the program makes it, logged in with that user and
		/// password once the stand-in listens.
		/// </summary>
		public hdcfck ConnectUser(string user, string password, out HdConnectResult result)
		{
			WaitUntilListening();
			var reader = hdcfae.hdcfa(HdUserType.PdaClient);
			reader.Authenticate(hdcds.hdca(reader.Authenticate(null)));
			reader.DisableAutoReconnect = true;
			reader.UserLoginOptions = HdUserLoginOptions.Never;
			reader.UserLoginInfo.UserName = user;
			reader.UserLoginInfo.Password = password;
			result = reader.ConnectEx("localhost", Port);
			return reader;
		}

		/// <summary>
		/// Waits until the stand-in takes connections on its port (at most 30 s).
		/// </summary>
		public void WaitUntilListening()
		{
			for (int i = 0; ; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", Port).Close();
					return;
				}
				catch (SocketException) when (i < 300 && !server.HasExited)
				{
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>
		/// Writes an analog signal of each name into the Default store, through the HD client's
		/// writer as the DAT import does: a slice each of two samples, 1 ms apart, from now on.
		/// </summary>
		public void WriteSignals(params string[] names)
		{
			var type = new DataType(DataTypeX.EquiTime, DataTypeY.Float);
			var signals = names.Select(n => new TimeWriterSignal(n, LogicalType.TimeAnalog, type, 1000, new HdSegmentText(n))).ToArray();
			var config = new TimeWriterConfig(new HdWriterOrigin(Guid.NewGuid(), "test"), new HdStoreId("localhost", Port, "Default"), signals, new HdWriterProfile[0], DateTime.UtcNow.Ticks, true);
			var ignore = new HdValidatorMulti(HdValidationMessage.Ignore);
			using (var writers = new hdcdy())
			{
				writers.StartConfig();
				var summary = writers.SetConfig(config, null, ignore);
				writers.EndConfig();
				writers.StartCreate();
				var writer = writers.CreateWriter(summary, true, ignore);
				writers.EndCreate();
				var x = BitConverter.GetBytes(0).Concat(BitConverter.GetBytes(DateTime.UtcNow.Ticks)).Concat(BitConverter.GetBytes((int)TimeSpan.TicksPerMillisecond)).ToArray();
				var y = BitConverter.GetBytes(1.5f).Concat(BitConverter.GetBytes(2.5f)).ToArray();
				writer.Write(new TimeWriterData(names.Select((n, i) => new TimeWriterSlice(type, i, x, y)).ToList(), new List<HdWriterBlob>()));
			}
		}

		/// <summary>
		/// A port no listener holds, and none given before (a port just let go may come again).
		/// </summary>
		public static int FreePort()
		{
			int port;
			do
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			while (!Remember(port));
			return port;
		}

		private static readonly HashSet<int> givenPorts = new HashSet<int>();

		private static bool Remember(int port)
		{
			lock (givenPorts)
				return givenPorts.Add(port);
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
