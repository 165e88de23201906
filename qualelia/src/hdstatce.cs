using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Hidden window "HdStatusMessageWindow" of the running instance. A second instance sends it
/// message 33089 to have the status window shown. Win32's FindWindow/SendMessage do not exist
/// under Mono, so the window also listens on a loopback UDP port, written to a file named after
/// the window (hdstatbw finds the port there and sends the message to it).
/// </summary>
internal class hdstatce : NativeWindow
{
	public const string WindowName = "HdStatusMessageWindow";

	private const int ShowStatusMessage = 33089;

	private readonly hdstatcf owner;

	internal SynchronizationContext uiContext;

	private UdpClient listener;

	public hdstatce(hdstatcf owner)
	{
		this.owner = owner;
	}

	public override void CreateHandle(CreateParams cp)
	{
		cp.Caption = WindowName;
		base.CreateHandle(cp);
		uiContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
		try
		{
			listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			File.WriteAllText(hdstatbw.PortFile(WindowName), ((IPEndPoint)listener.Client.LocalEndPoint).Port.ToString());
			listener.BeginReceive(OnReceive, listener);
		}
		catch (Exception)
		{
			// Without the port a second instance cannot reach this one; the window still works.
			listener?.Close();
			listener = null;
		}
	}

	public override void DestroyHandle()
	{
		if (listener != null)
		{
			listener.Close();
			listener = null;
			try
			{
				File.Delete(hdstatbw.PortFile(WindowName));
			}
			catch (Exception)
			{
			}
		}
		try
		{
			base.DestroyHandle();
		}
		catch (InvalidCastException)
		{
			// Mono's NativeWindow cannot destroy a window that belongs to no control; the window
			// is only released then, and goes with the process.
			ReleaseHandle();
		}
	}

	/// <summary>
	/// A datagram holds message, wParam and lParam; it is handled like a window message on the
	/// UI thread.
	/// </summary>
	private void OnReceive(IAsyncResult result)
	{
		UdpClient client = (UdpClient)result.AsyncState;
		byte[] data;
		try
		{
			IPEndPoint sender = null;
			data = client.EndReceive(result, ref sender);
			client.BeginReceive(OnReceive, client);
		}
		catch (Exception)
		{
			// closed by DestroyHandle
			return;
		}
		if (data.Length == 12)
		{
			uiContext.Post(delegate
			{
				Message m = Message.Create(Handle, BitConverter.ToInt32(data, 0), new IntPtr(BitConverter.ToInt32(data, 4)), new IntPtr(BitConverter.ToInt32(data, 8)));
				WndProc(ref m);
			}, null);
		}
	}

	protected override void WndProc(ref Message m)
	{
		if (m.Msg == ShowStatusMessage)
		{
			owner.hdstate();
			return;
		}
		base.WndProc(ref m);
	}
}
