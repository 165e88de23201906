// Stand-in for System.ServiceProcess.ServiceController and ServiceControllerStatus, for the one
// service the status program controls, qualeliaHdService: the HD server stand-in (stubs/HdServer).
// The service is installed when HdServer/HdServer.exe stands in the program's folder (the program's
// build copies it there); it runs while mono runs that HdServer.exe (found by its command line, so
// a server started from another folder is not the service).
// Start launches it with the program's hdGeneral.cfg (so both use the same port) and the program's
// data folder (DirHelper.DataDir: <program folder>/Data, where the program reads the server log);
// Stop ends it as a service stop (SIGTERM: the server tells its clients first). The start mode
// (Start in the service's registry key) is kept for the program to read and set.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7
	}

	public class ServiceController : Component
	{
		private const string HdServiceName = "qualeliaHdService";
		private const string ServerExe = "HdServer.exe";

		private static readonly string ProgramDir = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly string ServerPath = Path.Combine(ProgramDir, "HdServer", ServerExe);

		/// <summary>
		/// An installed service has its key with the start mode (2, automatic, at first), as
		/// installing it makes on Windows.
		/// </summary>
		public ServiceController(string name)
		{
			ServiceName = name;
			if (name == HdServiceName && File.Exists(ServerPath))
			{
				using (var key = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\" + HdServiceName))
				{
					if (key.GetValue("Start") == null)
						key.SetValue("Start", 2);
				}
			}
		}

		public string ServiceName { get; }

		/// <summary>
		/// Running while the server process runs, else Stopped; a service that is not installed
		/// throws, as the service manager does.
		/// </summary>
		public ServiceControllerStatus Status
		{
			get
			{
				if (ServiceName != HdServiceName)
					throw new InvalidOperationException("Cannot open " + ServiceName + " service on computer '.'.");
				using (var server = FindServer())
				{
					if (server != null)
						return ServiceControllerStatus.Running;
				}
				if (!File.Exists(ServerPath))
					throw new InvalidOperationException("Cannot open " + ServiceName + " service on computer '.': " + ServerPath + " not found.");
				return ServiceControllerStatus.Stopped;
			}
		}

		public void Start()
		{
			if (Status != ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Cannot start service " + ServiceName + " on computer '.': it is already running.");
			string arguments = "--config \"" + Path.Combine(ProgramDir, "hdGeneral.cfg") + "\" --data \"" + Path.Combine(ProgramDir, "Data") + "\"";
			var startInfo = new ProcessStartInfo("mono", "\"" + ServerPath + "\" " + arguments)
			{
				UseShellExecute = false,
				WorkingDirectory = Path.GetDirectoryName(ServerPath)
			};
			Process.Start(startInfo).Dispose();
		}

		public void Stop()
		{
			using (var server = FindServer())
			{
				if (server == null)
					throw new InvalidOperationException("Cannot stop service " + ServiceName + " on computer '.': it is not running.");
				Mono.Unix.Native.Syscall.kill(server.Id, Mono.Unix.Native.Signum.SIGTERM);
			}
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			var watch = Stopwatch.StartNew();
			while (Status != desiredStatus)
			{
				if (watch.Elapsed > timeout)
					throw new TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(250);
			}
		}

		public void Close()
		{
			Dispose();
		}

		/// <summary>
		/// The process that runs this program's HdServer.exe under Mono: its command line (in
		/// /proc/&lt;id&gt;/cmdline) is mono, options, then the full path of HdServer.exe.
		/// </summary>
		private static Process FindServer()
		{
			Process found = null;
			foreach (var process in Process.GetProcesses())
			{
				if (found == null && RunsServer(process.Id))
					found = process;
				else
					process.Dispose();
			}
			return found;
		}

		private static bool RunsServer(int id)
		{
			string[] args;
			try
			{
				args = File.ReadAllText("/proc/" + id + "/cmdline").Split('\0');
			}
			catch (Exception)
			{
				// Gone meanwhile, not ours to read, or no /proc (not Linux).
				return false;
			}
			return Path.GetFileName(args[0]).StartsWith("mono") && args.Skip(1).FirstOrDefault(arg => !arg.StartsWith("-")) == ServerPath;
		}
	}
}
