// Stand-in for the HD server Windows service process: hosts the WCF services the status program
// reaches, all on the port of hdGeneral.cfg, by net.tcp (the only duplex transport WCF has under
// Mono). Mono allows one net.tcp listener per port and process, so each service listens on a port
// of its own on 127.0.0.1, and a front on the configured port reads the start of each connection
// (the .NET framing preamble), points its via at the service named in it and then copies bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Mono.Unix;
using Mono.Unix.Native;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;

namespace HdServer
{
	internal static class Program
	{
		/// <summary>
		/// (endpoint name, service class, contract) of every service hosted. The reader service
		/// also carries the HD client's user and transfer operations.
		/// </summary>
		private static readonly (string Name, Type Service, Type Contract)[] Services =
		{
			("HdInfoService", typeof(InfoService), typeof(IHdInfoContract)),
			("HdStatusService", typeof(StatusService), typeof(IHdStatusContract)),
			("HdStoreService", typeof(StoreService), typeof(IHdStoreContract)),
			("HdConfigService", typeof(ConfigService), typeof(IHdConfigContract)),
			("HdBrowseService", typeof(BrowseService), typeof(IHdBrowseContract)),
			("HdReaderService", typeof(ReaderService), typeof(IHdReaderContract)),
			("HdWriterService", typeof(WriterService), typeof(IHdWriterContract)),
			("HdTimePeriodService", typeof(TimePeriodService), typeof(IHdTimePeriodContract)),
		};

		/// <summary>
		/// "host/name_1.2.1" of each address a client may use, to the listen address that serves it.
		/// </summary>
		private static readonly Dictionary<string, Uri> routes = new Dictionary<string, Uri>(StringComparer.OrdinalIgnoreCase);

		private static int Main(string[] args)
		{
			string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HdServerData");
			string config = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--config") config = args[i + 1];
				else
				{
					Console.Error.WriteLine("usage: HdServer.exe [--data <folder>] [--config <hdGeneral.cfg of the program>]");
					return 2;
				}
			}
			State.Open(Path.GetFullPath(data), config);

			var hosts = new List<ServiceHost>();
			foreach (var service in Services)
			{
				var host = new ServiceHost(service.Service);
				var name = service.Name + "_1.2.1";
				foreach (var alias in new[] { "localhost", "127.0.0.1", Environment.MachineName }.Concat(OwnAddresses()).Distinct(StringComparer.OrdinalIgnoreCase))
				{
					var listen = new Uri("net.tcp://127.0.0.1:" + FreePort() + "/" + name);
					host.AddServiceEndpoint(service.Contract, CreateBinding(), "net.tcp://" + alias + ":" + State.Port + "/" + name, listen).EndpointBehaviors.Add(new CallNoter());
					routes[alias + "/" + name] = listen;
				}
				host.Open();
				hosts.Add(host);
			}

			// A service stop (SIGTERM, from the service manager stand-in) tells the clients before the end.
			new Thread(() =>
			{
				new UnixSignal(Signum.SIGTERM).WaitOne();
				State.Log(HdValidationType.Info, "HD server stand-in stopped");
				State.Send<IHdSessionCallback>(c => c.Disconnect("The HD server was stopped."));
				ApiService.Stop();
				Environment.Exit(0);
			}) { IsBackground = true }.Start();
			InfoService.StartScheduler();
			// WCF's listeners keep pool threads waiting; gRPC's calls and its end need free ones at once.
			ThreadPool.SetMinThreads(64, 64);
			ApiService.Apply();
			State.StartSessionCheck();
			var front = new TcpListener(IPAddress.Any, State.Port);
			front.Start();
			State.Log(HdValidationType.Info, "HD server stand-in started on port " + State.Port + ", data folder " + State.DataDir);
			Console.WriteLine("HD server stand-in listening on port {0}, data folder {1}", State.Port, State.DataDir);
			while (true)
			{
				var client = front.AcceptTcpClient();
				Task.Factory.StartNew(() => Forward(client), TaskCreationOptions.LongRunning);
			}
		}

		/// <summary>
		/// The IPv4 addresses of this machine, by which other computers reach it (as a store
		/// migration source, which may not be this computer by name).
		/// </summary>
		private static IEnumerable<string> OwnAddresses() => NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
			.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address.ToString());

		/// <summary>
		/// The binding the program builds (HdServiceHelper.CreateBindingAndAddress, TCP branch).
		/// </summary>
		internal static Binding CreateBinding()
		{
			var constants = new HdSessionConstants(State.Port, 1024 * 1024);
			return new NetTcpBinding(SecurityMode.None, false)
			{
				TransferMode = TransferMode.Buffered,
				OpenTimeout = constants.OpenTimeout,
				CloseTimeout = constants.CloseTimeout,
				SendTimeout = constants.SendTimeout,
				ReceiveTimeout = constants.ReceiveTimeout,
				MaxReceivedMessageSize = constants.MaxReceivedMessageSize,
				MaxBufferPoolSize = constants.MaxBufferPoolSize,
				MaxBufferSize = constants.MaxBufferSize,
				MaxConnections = constants.MaxConnections,
				ReaderQuotas = XmlDictionaryReaderQuotas.Max,
				ListenBacklog = constants.ListenBackLog,
			};
		}

		/// <summary>
		/// A port no listener holds, and none given before (a port just let go may come again).
		/// </summary>
		private static int FreePort()
		{
			int port;
			do
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			while (!givenPorts.Add(port));
			return port;
		}

		private static readonly HashSet<int> givenPorts = new HashSet<int>();

		/// <summary>
		/// Reads the preamble (version record 00 01 00, mode record 01 xx, via record 02, 7-bit
		/// length, URI, then the rest up to the end record 0C), hands it to the service the via names
		/// with the via changed to its listen address, and copies both ways once the service answers.
		/// </summary>
		private static void Forward(TcpClient client)
		{
			try
			{
				var input = client.GetStream();
				var head = ReadBytes(input, 6);
				if (head[0] != 0 || head[3] != 1 || head[5] != 2)
					return;
				int length = 0;
				for (int shift = 0; ; shift += 7)
				{
					int b = ReadBytes(input, 1)[0];
					length |= (b & 0x7F) << shift;
					if (b < 0x80) break;
				}
				var via = new Uri(Encoding.UTF8.GetString(ReadBytes(input, length)));
				if (!routes.TryGetValue(via.Host + via.AbsolutePath, out var listen) && !routes.TryGetValue("localhost" + via.AbsolutePath, out listen))
					return;

				var uri = Encoding.UTF8.GetBytes(listen.ToString());
				var start = new MemoryStream();
				start.Write(head, 0, 6);
				for (int n = uri.Length; ; n >>= 7)
				{
					start.WriteByte((byte)(n < 0x80 ? n : (n & 0x7F) | 0x80));
					if (n < 0x80) break;
				}
				start.Write(uri, 0, uri.Length);
				// The rest up to the preamble end (record 0C); the client then waits for the answer.
				for (int b; (b = ReadBytes(input, 1)[0]) != 0x0C;)
					start.WriteByte((byte)b);
				start.WriteByte(0x0C);
				// Mono's WCF listener can leave a connection untaken: it misses one that comes while it
				// starts to wait (it looks at its queue before it registers its wait), and under load one
				// was seen taken from the queue and never read. So a service that has not answered the
				// preamble in 3 s is offered it again on a new connection.
				TcpClient service;
				NetworkStream output;
				int answer;
				while (true)
				{
					service = new TcpClient();
					service.Connect(IPAddress.Loopback, listen.Port);
					output = service.GetStream();
					output.Write(start.ToArray(), 0, (int)start.Length);
					output.ReadTimeout = 3000;
					try
					{
						answer = output.ReadByte();
						break;
					}
					catch (IOException)
					{
						service.Close();
					}
				}
				using (service)
				{
					output.ReadTimeout = Timeout.Infinite;
					if (answer >= 0)
						input.WriteByte((byte)answer);
					var back = Task.Factory.StartNew(() => Copy(output, input), TaskCreationOptions.LongRunning);
					Copy(input, output);
					back.Wait();
				}
			}
			catch (Exception)
			{
				// A dropped connection ends its copy.
			}
			finally
			{
				client.Close();
			}
		}

		private static byte[] ReadBytes(Stream stream, int count)
		{
			var buffer = new byte[count];
			for (int read = 0; read < count;)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0) throw new EndOfStreamException();
				read += n;
			}
			return buffer;
		}

		/// <summary>
		/// Copies until the source ends, then ends the other direction too.
		/// </summary>
		private static void Copy(NetworkStream from, NetworkStream to)
		{
			try
			{
				var buffer = new byte[32768];
				for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0;)
					to.Write(buffer, 0, n);
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			try
			{
				to.Close();
				from.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
