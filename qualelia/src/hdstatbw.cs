using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Finds a window of another instance by name and sends it a message, as Win32's FindWindow and
/// SendMessage do; those do not exist under Mono, so the window is found by the loopback port it
/// listens on (hdstatce) and the message is sent there.
/// </summary>
internal static class hdstatbw
{
	/// <summary>
	/// File in the temp folder that holds the port of the window of that name.
	/// </summary>
	public static string PortFile(string windowName)
	{
		return Path.Combine(Path.GetTempPath(), windowName + ".port");
	}

	private static FileStream instanceLock;

	/// <summary>
	/// Mono shares no named mutex between processes: there the instance also holds a lock on
	/// the file beside the port file of its window, waiting up to the timeout for it.
	/// </summary>
	public static bool Lock(string windowName, TimeSpan timeout)
	{
		if (Type.GetType("Mono.Runtime") == null)
			return true;
		var file = new FileStream(Path.ChangeExtension(PortFile(windowName), ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
		for (DateTime end = DateTime.UtcNow + timeout; ; Thread.Sleep(200))
		{
			try
			{
				file.Lock(0, 1);
				instanceLock = file;
				return true;
			}
			catch (IOException) when (DateTime.UtcNow < end)
			{
			}
			catch (IOException)
			{
				file.Dispose();
				return false;
			}
		}
	}

	public static void Unlock()
	{
		instanceLock?.Dispose();
		instanceLock = null;
	}

	/// <summary>
	/// The window's "handle", its port; zero when no window of that name listens.
	/// </summary>
	public static IntPtr hdstata(string className, string windowName)
	{
		try
		{
			return new IntPtr(int.Parse(File.ReadAllText(PortFile(windowName))));
		}
		catch (Exception)
		{
			return IntPtr.Zero;
		}
	}

	public static void hdstatb(IntPtr window, uint message, int wParam, int lParam)
	{
		byte[] data = new byte[12];
		BitConverter.GetBytes(message).CopyTo(data, 0);
		BitConverter.GetBytes(wParam).CopyTo(data, 4);
		BitConverter.GetBytes(lParam).CopyTo(data, 8);
		using (UdpClient client = new UdpClient())
		{
			client.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, window.ToInt32()));
		}
	}
}
