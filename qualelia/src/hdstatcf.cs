/*
 * Runs a system-tray application context that shows and controls a local server service. It keeps
 * two clients connected to localhost on the configured port, turns the primary client's connection
 * status into the tray icon and tooltip, and offers menu items to open a status window, start,
 * stop or restart the service, build a support package, and show help and about information.
 * Service and administrative actions run in place when the process has administrator rights.
 * Otherwise the program starts a new copy of itself, elevated or under other credentials, with
 * command-line switches naming the action, then releases its mutex and exits. A separate user
 * connection is created on first use for logins and reported through CurrentUserChanged, and a
 * one-second timer retries dropped client connections on a worker thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;
using qualelia.Icons.SystemTray;
using qualelia.Logging;
using qualelia.Utilities.Forms;
using Microsoft.Win32;
using qualelia.HD.Status;

internal partial class hdstatcf : ApplicationContext
{
	/// <summary>
	/// 0 when free and 1 while hdstate runs. It is compared and set atomically, so a call made
	/// while the window is being shown returns at once.
	/// </summary>
	private static int showGuard;

	/// <summary>
	/// Single instance created by hdstata and exposed by hdstatag; null until hdstata runs.
	/// </summary>
	private static hdstatcf instance;

	/// <summary>
	/// Released by RestartProcess just before this process exits, so the restarted copy can take
	/// it.
	/// </summary>
	public static Mutex akn;

	/// <summary>
	/// Set by ExitThreadCore; hdstata returns its negation, so the caller can tell whether startup
	/// already ended the message loop.
	/// </summary>
	private bool exited;

	/// <summary>
	/// Owns the tray icon and both timers; Dispose releases them all together.
	/// </summary>
	private IContainer components;

	private readonly NotifyIcon notifyIcon;

	/// <summary>
	/// Full-size icon matching the current tray state, used as the About window's icon.
	/// </summary>
	private Icon currentIcon;

	internal static Icon ako = Ico.QualeliaHdserverStart();

	internal static Icon akp = Ico.QualeliaHdserverStop();

	internal static Icon akq = Ico.QualeliaHdserverDisconnected();

	/// <summary>
	/// Small variants sized to the system small-icon size for the tray, built once from the full
	/// icons above.
	/// </summary>
	private static readonly Icon startSmallIcon = new Icon(ako, SystemInformation.SmallIconSize);

	private static readonly Icon stopSmallIcon = new Icon(akp, SystemInformation.SmallIconSize);

	private static readonly Icon disconnectedSmallIcon = new Icon(akq, SystemInformation.SmallIconSize);

	private hdstatbm statusForm;

	private hdstatce messageWindow;

	/// <summary>
	/// Non-null while a service control dialog is open; the menu keeps start, stop and restart
	/// disabled then.
	/// </summary>
	private FormServiceControl serviceDialog;

	private readonly ToolStripItem startMenuItem;

	private readonly ToolStripItem stopMenuItem;

	private readonly ToolStripItem restartMenuItem;

	private readonly ToolStripItem supportMenuItem;

	/// <summary>
	/// Primary client; assign it through hdstatai so events are wired and it starts connecting.
	/// </summary>
	private hdstatm alf;

	/// <summary>
	/// Secondary client; its status events also trigger a tray refresh.
	/// </summary>
	private hdstatby secondaryClient;

	/// <summary>
	/// User connection, created on first use by hdstatz and disposed in Dispose.
	/// </summary>
	private hdcfck userConnection;

	private PdaClientUser currentUser;

	private HdServerConfig serverConfig;

	private bool reconnecting;

	/// <summary>
	/// True while this class itself connects or disconnects the user connection, so
	/// OnUserConnectionChanged ignores those changes.
	/// </summary>
	private bool suppressConnectionEvents;

	private readonly hdstatcc sharedState;

	private readonly HdWriterOrigin writerOrigin;

	private readonly hdstatcw features;

	public static hdstatcf hdstatag => instance;

	/// <summary>
	/// Builds the single instance and runs the startup action chosen by the switches. With
	/// stopAndExit only the message window and a one-shot stop-and-exit timer are set up. Otherwise
	/// the reconnect timer starts, then show, stop, start and an admin operation run in that order,
	/// so passing both stop and start gives a restart. Admin operations hdstatc and hdstatd are not
	/// run here. Returns false if one of these steps already exited the thread, for example by
	/// handing over to a restarted process.
	/// </summary>
	public static bool hdstata(bool stopAndExit, bool show, bool stop, bool start, hdstatcd adminOperation)
	{
		instance = new hdstatcf();
		// hdstatan is already set by the constructor, so its port is available. Assigning through
		// the property subscribes to events and starts connecting at once.
		instance.hdstatai = new hdstatm("localhost", instance.hdstatan.Port);
		instance.hdstataj = new hdstatby("localhost", instance.hdstatan.Port);
		if (stopAndExit)
		{
			// The message window comes first because hdstatw uses it as dialog owner when no
			// status form exists.
			instance.CreateMessageWindow();
			instance.hdstatd();
		}
		else
		{
			instance.hdstatc();
			instance.CreateMessageWindow();
			if (show)
			{
				instance.hdstate();
			}
			if (stop)
			{
				// force makes the non-administrator path ask for credentials instead of using the
				// runas prompt; showPrompt false skips the stop confirmation.
				instance.hdstatw(stop: true, start: false, showPrompt: false, force: true);
			}
			if (start)
			{
				instance.hdstatw(stop: false, start: true, showPrompt: false, force: true);
			}
			if (adminOperation != hdstatcd.hdstatc && adminOperation != hdstatcd.hdstatd)
			{
				instance.hdstatv(adminOperation, force: true);
			}
		}
		return !instance.exited;
	}

	/// <summary>
	/// Sets up the tray icon in its stopped state with its context menu, the look and feel, the
	/// shared state, a writer origin with a fresh id, the server config and the feature object.
	/// Clients are not created here; hdstata assigns them.
	/// </summary>
	public hdstatcf()
	{
		qualeliaLogger.Log(Level.Debug, Environment.OSVersion.ToString());
		qualeliaLogger.Log("taldeVik v" + HdVersion.GetVersion());
		statusForm = null;
		serviceDialog = null;
		exited = false;
		reconnecting = false;
		components = new Container();
		notifyIcon = new NotifyIcon(components);
		notifyIcon.Text = Resources.hdstatka;
		notifyIcon.Icon = stopSmallIcon;
		currentIcon = akp;
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		startMenuItem = new ToolStripMenuItem(Resources.hdstatkm, null, OnServiceMenuClick);
		stopMenuItem = new ToolStripMenuItem(Resources.hdstatkp, null, OnServiceMenuClick);
		restartMenuItem = new ToolStripMenuItem(Resources.hdstatjc, null, OnServiceMenuClick);
		// Without administrator rights the service items carry a shield image, since using them
		// restarts the program with other rights.
		if (!hdstatt())
		{
			startMenuItem.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
			stopMenuItem.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
			restartMenuItem.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
		}
		supportMenuItem = new ToolStripMenuItem(Resources.hdstatlq, null, hdstatj);
		ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(Resources.hdstatfr);
		toolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatik, null, OnHelpItemClick));
		toolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
		toolStripMenuItem.DropDownItems.Add(supportMenuItem);
		toolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatlp, null, OnSupportInfoClick));
		toolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatnf, null, OnVersionHistoryClick));
		toolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
		toolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatg, null, OnAboutClick));
		ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem(Resources.hdstatij, null, OnOpenClick);
		// Bold marks Open as the default item; a double-click on the tray icon runs the same
		// action.
		toolStripMenuItem2.Font = new Font(toolStripMenuItem2.Font.FontFamily, toolStripMenuItem2.Font.Size, FontStyle.Bold);
		contextMenuStrip.Items.Add(toolStripMenuItem2);
		contextMenuStrip.Items.Add(new ToolStripSeparator());
		contextMenuStrip.Items.Add(startMenuItem);
		contextMenuStrip.Items.Add(stopMenuItem);
		contextMenuStrip.Items.Add(restartMenuItem);
		contextMenuStrip.Items.Add(new ToolStripSeparator());
		contextMenuStrip.Items.Add(toolStripMenuItem);
		contextMenuStrip.Items.Add(new ToolStripSeparator());
		contextMenuStrip.Items.Add(new ToolStripMenuItem(Resources.hdstateq, null, OnExitClick));
		// Enabling of the service items is recomputed from the live service state each time the
		// menu opens.
		contextMenuStrip.Opening += OnContextMenuOpening;
		notifyIcon.ContextMenuStrip = contextMenuStrip;
		notifyIcon.DoubleClick += OnTrayDoubleClick;
		notifyIcon.Visible = true;
		DefaultLookAndFeel defaultLookAndFeel = new DefaultLookAndFeel();
		defaultLookAndFeel.LookAndFeel.Style = LookAndFeelStyle.Flat;
		defaultLookAndFeel.LookAndFeel.UseWindowsXPTheme = true;
		sharedState = new hdstatcc();
		writerOrigin = new HdWriterOrigin(Guid.NewGuid(), "qualeliaHD Manager");
		serverConfig = new HdServerConfig();
		features = new hdstatcw();
	}

	/// <summary>
	/// Creates a hidden native window. Its uiContext is used to post balloons onto the UI thread,
	/// and it owns message boxes when no status form exists.
	/// </summary>
	private void CreateMessageWindow()
	{
		messageWindow = new hdstatce(this);
		messageWindow.CreateHandle(new CreateParams());
	}

	/// <summary>
	/// Starts the one-second reconnect timer. It is owned by components, so Dispose stops it.
	/// </summary>
	public void hdstatc()
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer(components);
		timer.Tick += OnReconnectTimerTick;
		timer.Interval = 1000;
		timer.Start();
	}

	/// <summary>
	/// Waits 250 ms so the message loop is running, then stops the service once (the timer stops
	/// itself in the handler) and exits the application.
	/// </summary>
	public void hdstatd()
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer(components);
		timer.Tick += delegate
		{
			timer.Stop();
			hdstatw(stop: true, start: false, showPrompt: false);
			Application.Exit();
		};
		timer.Interval = 250;
		timer.Start();
	}

	/// <summary>
	/// Components, including the tray icon and timers, are released only when disposing. The user
	/// connection is disposed in either case, and setting both client properties to null
	/// unsubscribes and disposes them.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			components?.Dispose();
			components = null;
		}
		userConnection?.Dispose();
		hdstatai = null;
		hdstataj = null;
		base.Dispose(disposing);
	}

	/// <summary>
	/// The closing handler is detached first so Close really closes instead of hiding. exited is
	/// set only after the base call has ended the thread's loop.
	/// </summary>
	protected override void ExitThreadCore()
	{
		if (statusForm != null)
		{
			statusForm.FormClosing -= OnStatusFormClosing;
			statusForm.Close();
			statusForm = null;
		}
		if (messageWindow != null)
		{
			messageWindow.DestroyHandle();
			messageWindow = null;
		}
		notifyIcon.Visible = false;
		base.ExitThreadCore();
		exited = true;
	}

	/// <summary>
	/// Shows, restores and activates the status window, creating it on first use; hdstatb on the
	/// form runs after it is visible.
	/// </summary>
	public void hdstate()
	{
		if (Interlocked.CompareExchange(ref showGuard, 1, 0) != 0)
		{
			return;
		}
		try
		{
			if (statusForm == null)
			{
				statusForm = new hdstatbm();
				statusForm.FormClosing += OnStatusFormClosing;
			}
			statusForm.WindowState = FormWindowState.Normal;
			statusForm.ShowInTaskbar = true;
			statusForm.Visible = true;
			statusForm.Activate();
			statusForm.hdstatb();
		}
		finally
		{
			Interlocked.Exchange(ref showGuard, 0);
		}
	}

	private void OnStatusFormClosing(object? sender, FormClosingEventArgs e)
	{
		statusForm.hdstatc();
		statusForm.WindowState = FormWindowState.Minimized;
		statusForm.ShowInTaskbar = false;
		statusForm.Visible = false;
		// Closing is cancelled so the window is hidden and kept alive, unless Windows shuts down or
		// the user logs off; the user session is signed out at the same time. ExitThreadCore
		// detaches this handler before a real close.
		e.Cancel = e.CloseReason != CloseReason.WindowsShutDown;
		if (!e.Cancel)
			statusForm = null;
		// Signing out here means the next rights check through hdstatab has to connect again.
		this.hdstataa();
	}

	private void OnContextMenuOpening(object? sender, EventArgs e)
	{
		// All three items start disabled. They stay disabled while a service dialog is open, when
		// the service cannot be opened, or when reading its status throws.
		startMenuItem.Enabled = false;
		stopMenuItem.Enabled = false;
		restartMenuItem.Enabled = false;
		if (serviceDialog == null)
		{
			ServiceController serviceController;
			try
			{
				serviceController = new ServiceController("qualeliaHdService");
			}
			catch
			{
				serviceController = null;
			}
			if (serviceController != null)
			{
				try
				{
					// Stopped allows only start; any other status, including pending ones, allows
					// stop and restart.
					if (serviceController.Status == ServiceControllerStatus.Stopped)
					{
						startMenuItem.Enabled = true;
					}
					else
					{
						stopMenuItem.Enabled = true;
						restartMenuItem.Enabled = true;
					}
				}
				catch
				{
				}
				finally
				{
					serviceController.Close();
				}
			}
		}
		// Building a support package needs the primary client to be connected.
		supportMenuItem.Enabled = ((hdstatn)alf).hdstatd();
	}

	private void OnOpenClick(object? sender, EventArgs e)
	{
		this.hdstate();
	}

	private void OnServiceMenuClick(object? sender, EventArgs e)
	{
		// Restart sets both flags, so stop runs first and then start.
		bool stop = sender == stopMenuItem || sender == restartMenuItem;
		bool start = sender == startMenuItem || sender == restartMenuItem;
		this.hdstatw(stop, start);
	}

	/// <summary>
	/// Builds a support package on the server and saves it locally. It runs an options dialog, a
	/// save-file dialog, a creation dialog that returns the server file name, and then a download
	/// dialog that streams into the chosen file. Cancelling any dialog returns. After a download
	/// the server copy is deleted best-effort, and the user may open Explorer on the file. Errors
	/// are logged and shown.
	/// </summary>
	public void hdstatj(object? sender, EventArgs e)
	{
		try
		{
			// A menu item is not an IWin32Window, so from the tray this is null and dialogs center
			// on the screen.
			IWin32Window? parentControl = sender as IWin32Window;
			HdSupportOptions hdSupportOptions;
			using (hdstatbr optionsDialog = new hdstatbr())
			{
				optionsDialog.StartPosition = ((parentControl != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen);
				if (optionsDialog.ShowDialog(parentControl) != DialogResult.OK)
				{
					return;
				}
				hdSupportOptions = optionsDialog.hdstatl;
			}
			string text;
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				RegistryHelper? registryHelper = null;
				try
				{
					// The last used folder is remembered under SupportDir; if reading fails, the
					// dialog keeps its default folder.
					registryHelper = new RegistryHelper("Software\\qualelia\\qualeliaHD\\Status\\", false, false);
					string value = registryHelper.ReadString(string.Empty, "SupportDir", string.Empty);
					saveFileDialog.InitialDirectory = value;
				}
				catch
				{
				}
				saveFileDialog.DefaultExt = "zip";
				saveFileDialog.AddExtension = true;
				saveFileDialog.Filter = "(*.zip)|*.zip";
				DateTime now = DateTime.Now;
				// Default name uses local time, for example qualeliaHDSupport_20240105_093007 for 5 Jan
				// 2024 09:30:07.
				saveFileDialog.FileName = $"qualeliaHDSupport_{now.Year}{now.Month:D2}{now.Day:D2}_{now.Hour:D2}{now.Minute:D2}{now.Second:D2}";
				if (saveFileDialog.ShowDialog(parentControl) != DialogResult.OK)
				{
					return;
				}
				text = saveFileDialog.FileName;
				try
				{
					string path = Path.GetDirectoryName(saveFileDialog.FileName);
					registryHelper.WriteString(string.Empty, "SupportDir", path);
				}
				catch
				{
				}
			}
			bool success = false;
			try
			{
				using FileStream outputStream = new FileStream(text, FileMode.Create, FileAccess.Write, FileShare.None);
				string filename;
				using (hdstatbs createDialog = new hdstatbs(alf, hdSupportOptions))
				{
					createDialog.StartPosition = ((parentControl != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen);
					if (createDialog.ShowDialog(parentControl) != DialogResult.OK)
					{
						return;
					}
					filename = createDialog.hdstatk;
				}
				using (hdcfcz downloadDialog = new hdcfcz(false, true))
				{
					// A negative id or a false result from hdstataf throws with a resource
					// message. The outer catch shows it, and the finally removes the local file.
					int requestId = alf.hdstatae(new FileDownloadRequest(filename), downloadDialog);
					if (requestId < 0)
					{
						throw new Exception(Resources.hdstatma);
					}
					downloadDialog.hdcfa(requestId, outputStream);
					if (!alf.hdstataf(requestId))
					{
						throw new Exception(Resources.hdstatmb);
					}
					downloadDialog.StartPosition = ((parentControl != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen);
					if (downloadDialog.ShowDialog(parentControl) != DialogResult.OK)
					{
						return;
					}
				}
				// success is set before the server-side delete, so a failure there keeps the
				// downloaded file.
				success = true;
				try
				{
					using HdBrowseClient remoteFiles = new HdBrowseClient(((hdstatn)alf).hdstatd, ((hdstatn)alf).hdstatc);
					remoteFiles.Delete(filename);
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				if (!success)
				{
					DeleteFile();
				}
			}
			// Removes the partial file and ignores errors, so the pending return or exception
			// carries on unchanged.
			void DeleteFile()
			{
				try
				{
					if (File.Exists(text))
					{
						File.Delete(text);
					}
				}
				catch (Exception)
				{
				}
			}
			if (MessageBox.Show(parentControl, string.Format(Resources.hdstatls, text), supportMenuItem.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
			{
				return;
			}
			// Collapses runs of slashes or backslashes into one backslash, e.g. C:/a//b.zip
			// becomes C:\a\b.zip, so Explorer's /select gets a Windows path.
			Regex regex = new Regex("[\\\\/]+");
			string cmd = regex.Replace(text, "\\");
			Process.Start("explorer.exe", $"/select, \"{cmd}\"");
		}
		catch (Exception ex2)
		{
			qualeliaLogger.Log(Level.Exception, Resources.hdstatlr + ": " + ex2.Message);
			MessageBox.Show(Resources.hdstatlr + ": " + ex2.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// Opens a file shipped next to the entry assembly with the system's default handler; any
	/// failure is ignored.
	/// </summary>
	private static void OpenDocument(string fileName)
	{
		try
		{
			string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileName);
			// Mono's shell start runs no viewer for a document: there the desktop's opener does
			Process.Start(Type.GetType("Mono.Runtime") != null ? new ProcessStartInfo("xdg-open", "\"" + path + "\"") : new ProcessStartInfo(path));
		}
		catch
		{
		}
	}

	private void OnHelpItemClick(object? sender, EventArgs e)
	{
		// The status form is the owner when it exists; otherwise null is passed.
		hdstatao.hdstatb(statusForm, null);
	}

	private static void OnSupportInfoClick(object? sender, EventArgs e)
	{
		OpenDocument("support.htm");
	}

	private static void OnVersionHistoryClick(object? sender, EventArgs e)
	{
		OpenDocument("versions_hds.htm");
	}

	private void OnAboutClick(object? sender, EventArgs e)
	{
		using AboutForm aboutForm = new AboutForm();
		aboutForm.ProductNameAndVersion = string.Format("qualeliaHD-Server v{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
		aboutForm.ProductIcon = Resources.hdstatfw;
		aboutForm.Caption1 = Resources.hdstatkc;
		aboutForm.Value1 = HdVersion.GetVersion();
		aboutForm.Caption2 = Resources.hdstatgu;
		aboutForm.Caption3 = Resources.hdstatdc;
		try
		{
			// License data comes from the primary client; a null result or any exception shows "?"
			// for both values.
			hdstatc license = global::hdstatc.hdstatq(alf.hdstatc()?.LicenseContents);
			aboutForm.Value2 = license?.hdstatb() ?? "?";
			AboutForm aboutForm2 = aboutForm;
			string eo = license?.eo;
			aboutForm2.Value3 = eo ?? "?";
		}
		catch
		{
			aboutForm.Value2 = "?";
			aboutForm.Value3 = "?";
		}
		aboutForm.QualeliaLicenseFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "License_qualelia-software.rtf");
		aboutForm.ThirdPartyLicensesFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "LicenseInformation.txt");
		aboutForm.StartPosition = FormStartPosition.CenterScreen;
		aboutForm.Icon = currentIcon;
		aboutForm.ShowDialog();
	}

	private void OnExitClick(object? sender, EventArgs e)
	{
		ExitThread();
	}

	private void OnTrayDoubleClick(object? sender, EventArgs e)
	{
		this.hdstate();
	}

	/// <summary>
	/// Replaces the server config with a fresh instance; clients already built keep the port they
	/// were given.
	/// </summary>
	public void hdstatr()
	{
		serverConfig = new HdServerConfig();
	}

	/// <summary>
	/// True when the OS major version is 6 or higher, e.g. 10 passes and 5 fails. Callers use it to
	/// choose between the runas prompt and asking for credentials.
	/// </summary>
	public static bool hdstats()
	{
		return Environment.OSVersion.Version.Major >= 6;
	}

	/// <summary>
	/// Administrator check. On major version 6 or later it tests membership in the Administrators
	/// role. On earlier systems it writes a new GUID to a registry value, reads it back, and
	/// returns true only if the same text comes back.
	/// </summary>
	public static bool hdstatt()
	{
		if (hdstats())
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		}
		RegistryHelper registryHelper = new RegistryHelper("Software\\qualelia\\qualeliaHD\\", true, true);
		string text = Guid.NewGuid().ToString();
		registryHelper.WriteString(string.Empty, "TestAccess", text);
		string text2 = registryHelper.ReadString(string.Empty, "TestAccess", string.Empty);
		return text == text2;
	}

	/// <summary>
	/// Reads or writes the service's Start registry value as hdstatbl. If the key is missing,
	/// reading gives hdstatc and writing does nothing. Writing opens the machine key for write
	/// access.
	/// </summary>
	public static hdstatbl hdstatah
	{
		get
		{
			hdstatbl result = hdstatbl.hdstatc;
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\qualeliaHdService");
			if (registryKey != null)
			{
				result = (hdstatbl)registryKey.GetValue("Start");
				registryKey.Close();
			}
			return result;
		}
		set
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\qualeliaHdService", writable: true);
			if (registryKey != null)
			{
				registryKey.SetValue("Start", (int)value);
				registryKey.Close();
			}
		}
	}

	private void RestartProcess(ProcessStartInfo startInfo)
	{
		// The new process is started first, so a start that fails (a cancelled elevation, a wrong
		// password) throws while this instance still runs; the new instance waits for the mutex,
		// which is released here before exiting.
		Process.Start(startInfo);
		akn.ReleaseMutex();
		hdstatbw.Unlock();
		ExitThread();
	}

	/// <summary>
	/// Runs an administrative operation; hdstata does nothing. With admin rights, hdstatb toggles
	/// the service start value between hdstatc and hdstatd and refreshes the status form, and every
	/// operation other than hdstatc and hdstatd ends there. Without rights, and always for hdstatc
	/// and hdstatd, the program restarts itself with arguments describing the operation.
	/// </summary>
	public void hdstatv(hdstatcd operation, bool force, string? language = null)
	{
		bool flag = hdstatt();
		if (operation == hdstatcd.hdstata)
		{
			return;
		}
		if (flag && operation != hdstatcd.hdstatc && operation != hdstatcd.hdstatd)
		{
			if (operation == hdstatcd.hdstatb)
			{
				hdstatah = ((hdstatah == hdstatbl.hdstatc) ? hdstatbl.hdstatd : hdstatbl.hdstatc);
				statusForm?.hdstatx();
			}
			return;
		}
		ProcessStartInfo processStartInfo = new ProcessStartInfo();
		processStartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
		processStartInfo.FileName = Application.ExecutablePath;
		processStartInfo.ErrorDialog = true;
		processStartInfo.Arguments = "/force";
		if (statusForm != null && statusForm.Visible)
		{
			processStartInfo.Arguments += " show";
		}
		// For example, an operation whose value is 2 with a visible form gives "/force show
		// /opadmin:2".
		processStartInfo.Arguments = processStartInfo.Arguments + " /opadmin:" + ((int)operation).ToString();
		if (operation == hdstatcd.hdstatc)
		{
			processStartInfo.Arguments = processStartInfo.Arguments + " /changeLanguage:" + language;
		}
		else if (operation == hdstatcd.hdstatd)
		{
			processStartInfo.Arguments = processStartInfo.Arguments + " /changeLanguage:" + language + " stop start";
		}
		// Administrator rights keep a plain start. Otherwise credentials are asked when hdstats is
		// false or force is set; in the other cases the runas verb requests elevation.
		if (!flag)
		{
			if (!hdstats() || force)
			{
				using (hdstatas loginDialog = new hdstatas())
				{
					loginDialog.hdstato = Resources.hdstatl;
					loginDialog.hdstatn = Resources.hdstatm;
					if (loginDialog.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					// UseShellExecute must be false for UserName and Password to take effect.
					processStartInfo.UseShellExecute = false;
					processStartInfo.LoadUserProfile = true;
					processStartInfo.UserName = loginDialog.hdstatj;
					processStartInfo.Password = loginDialog.hdstatk;
				}
			}
			else
			{
				processStartInfo.UseShellExecute = true;
				processStartInfo.Verb = "runas";
			}
		}
		try
		{
			this.RestartProcess(processStartInfo);
		}
		catch (Exception ex)
		{
			IWin32Window win32Window2;
			if (statusForm != null)
			{
				IWin32Window win32Window = statusForm;
				win32Window2 = win32Window;
			}
			else
			{
				IWin32Window win32Window = messageWindow;
				win32Window2 = win32Window;
			}
			// The owner is the status form if present, else the message window, passed through
			// DialogOwner.
			MessageBox.Show(DialogOwner(win32Window2), ex.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// The owner of a dialog or message box. Under Mono only a control can own one (the message
	/// window, a NativeWindow, throws InvalidCastException there), so it is then null.
	/// </summary>
	private static IWin32Window DialogOwner(IWin32Window window)
	{
		return Type.GetType("Mono.Runtime") != null && !(window is Control) ? null : window;
	}

	/// <summary>
	/// Stops and/or starts the service; with showPrompt, a stop asks for confirmation first. With
	/// admin rights a FormServiceControl dialog runs for the stop and then for the start, and the
	/// primary client reconnects after a start if needed. Otherwise the program restarts itself
	/// with show, stop and start arguments, using credentials or runas as hdstatv does, and shows
	/// any error in a message box.
	/// </summary>
	public void hdstatw(bool stop, bool start, bool showPrompt = true, bool force = false)
	{
		IWin32Window win32Window;
		if (statusForm != null)
		{
			IWin32Window win32Window2 = statusForm;
			win32Window = win32Window2;
		}
		else
		{
			IWin32Window win32Window2 = messageWindow;
			win32Window = win32Window2;
		}
		IWin32Window parentControl = DialogOwner(win32Window);
		if (stop && showPrompt && MessageBox.Show(Resources.hdstatkr, Resources.hdstatkq, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
		{
			return;
		}
		if (hdstatt())
		{
			if (stop)
			{
				// serviceDialog stays set while the dialog is open, so the tray menu keeps service
				// items disabled meanwhile.
				using (serviceDialog = new FormServiceControl(false))
				{
					serviceDialog.ShowDialog(parentControl);
				}
				serviceDialog = null;
			}
			if (start)
			{
				using (serviceDialog = new FormServiceControl(true))
				{
					serviceDialog.ShowDialog(parentControl);
				}
				serviceDialog = null;
				if (!((hdstatn)alf).hdstatd())
				{
					((hdstatn)alf).hdstate();
				}
			}
			return;
		}
		try
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			processStartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
			processStartInfo.FileName = Path.GetFileName(Application.ExecutablePath);
			processStartInfo.ErrorDialog = true;
			processStartInfo.Arguments = string.Empty;
			if (statusForm != null && statusForm.Visible)
			{
				processStartInfo.Arguments += " show";
			}
			if (stop)
			{
				processStartInfo.Arguments += " stop";
			}
			if (start)
			{
				processStartInfo.Arguments += " start";
			}
			if (!hdstats() || force)
			{
				using (hdstatas loginDialog = new hdstatas())
				{
					loginDialog.hdstato = Resources.hdstatl;
					loginDialog.hdstatn = Resources.hdstatm;
					if (loginDialog.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					processStartInfo.UseShellExecute = false;
					processStartInfo.LoadUserProfile = true;
					processStartInfo.UserName = loginDialog.hdstatj;
					processStartInfo.Password = loginDialog.hdstatk;
				}
			}
			else
			{
				processStartInfo.UseShellExecute = true;
				processStartInfo.Verb = "runas";
			}
			this.RestartProcess(processStartInfo);
		}
		catch (Exception ex)
		{
			MessageBox.Show(parentControl, ex.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// A new primary client replaces the old one: the old one is unsubscribed and disposed, then
	/// the new one is subscribed and starts connecting if not already connected. Assigning null
	/// only removes the old one.
	/// </summary>
	public hdstatm hdstatai
	{
		get
		{
			return alf;
		}
		set
		{
			if (alf != null)
			{
				((hdstatn)alf).hdstata -= this.UpdateTrayStatus;
				alf.NotifyEvent -= this.OnNotification;
				alf.Dispose();
				alf = null;
			}
			if (value != null)
			{
				alf = value;
				((hdstatn)alf).hdstata += this.UpdateTrayStatus;
				alf.NotifyEvent += this.OnNotification;
				if (!((hdstatn)alf).hdstatd())
				{
					((hdstatn)alf).hdstate();
				}
			}
		}
	}

	/// <summary>
	/// Same swap as hdstatai, but only the status event is wired; notifications come from the
	/// primary client alone.
	/// </summary>
	public hdstatby hdstataj
	{
		get
		{
			return secondaryClient;
		}
		set
		{
			if (secondaryClient != null)
			{
				((hdstatn)secondaryClient).hdstata -= this.UpdateTrayStatus;
				secondaryClient.Dispose();
				secondaryClient = null;
			}
			if (value != null)
			{
				secondaryClient = value;
				((hdstatn)secondaryClient).hdstata += this.UpdateTrayStatus;
				if (!((hdstatn)secondaryClient).hdstatd())
				{
					((hdstatn)secondaryClient).hdstate();
				}
			}
		}
	}

	/// <summary>
	/// Only the primary client decides the tray state. Online and NoReadWrite show the start icon
	/// with different text; a missing or unconnected client counts as Error and shows the
	/// disconnected icon; any other status shows the stop icon.
	/// </summary>
	private void UpdateTrayStatus()
	{
		HdConnectionStatus hdConnectionStatus = HdConnectionStatus.Error;
		if (alf != null && ((hdstatn)alf).hdstatd())
		{
			hdConnectionStatus = alf.hdstatb();
		}
		if (hdConnectionStatus == HdConnectionStatus.Online)
		{
			notifyIcon.Text = Resources.hdstatkb;
			notifyIcon.Icon = startSmallIcon;
			currentIcon = ako;
		}
		else if (hdConnectionStatus == HdConnectionStatus.NoReadWrite)
		{
			notifyIcon.Text = Resources.hdstatjz;
			notifyIcon.Icon = startSmallIcon;
			currentIcon = ako;
		}
		else
		{
			notifyIcon.Text = Resources.hdstatka;
			notifyIcon.Icon = ((hdConnectionStatus == HdConnectionStatus.Error) ? disconnectedSmallIcon : stopSmallIcon);
			currentIcon = ((hdConnectionStatus == HdConnectionStatus.Error) ? akq : akp);
		}
	}

	private void OnNotification(HdNotification notification)
	{
		if (notification.NotificationType != HdNotificationType.IntermediateOverflow)
		{
			return;
		}
		// Only overflow warnings with at least one string are shown; the first string fills both
		// title and text. The balloon timeout of 60000 ms is 60 seconds. The notification comes
		// on a callback thread; the balloon is shown on the tray's UI thread.
		if (notification.Strings != null && notification.Strings.Count >= 1)
		{
			string text = string.Format(Resources.hdstatgn, notification.Strings[0]);
			messageWindow.uiContext.Post(delegate
			{
				notifyIcon.ShowBalloonTip(60000, string.Format(Resources.hdstatld, notification.Strings[0]), text, ToolTipIcon.Warning);
			}, null);
		}
	}

	public PdaClientUser hdstatak => currentUser;

	/// <summary>
	/// Returns a connected user connection, or null. The first call creates it, passes the first
	/// Authenticate result through hdcds.hdca and back into Authenticate, defaults the user name to
	/// admin and turns off auto-reconnect. When not connected it connects to the primary client's
	/// endpoint, showing a login dialog only if showConnectionError is true. On success the current
	/// user is read; on failure it disconnects and clears the user. CurrentUserChanged is raised in
	/// either case.
	/// </summary>
	public hdcfck hdstatz(IWin32Window? parent, string username = null, bool allowCurrentWindowsUser = true, bool showConnectionError = false)
	{
		if (userConnection == null)
		{
			userConnection = hdcfae.hdcfa(HdUserType.PdaClient);
			object authenticate = userConnection.Authenticate(null);
			authenticate = hdcds.hdca(authenticate);
			authenticate = userConnection.Authenticate(authenticate);
			userConnection.UserLoginInfo.UserName = "admin";
			userConnection.DisableAutoReconnect = true;
			userConnection.ConnectionChanged += this.OnUserConnectionChanged;
		}
		if (userConnection.IsConnected())
		{
			return userConnection;
		}
		using (new hdstatch())
		{
			userConnection.UserLoginInfo.AllowSavePassword = false;
			userConnection.UserLoginInfo.SavePassword = true;
			userConnection.UserLoginInfo.Parent = parent;
			userConnection.UserLoginInfo.AllowCurrentWindowsUser = allowCurrentWindowsUser;
			if (username != null)
			{
				userConnection.UserLoginInfo.UserName = username;
			}
			userConnection.ShowConnectionError = true;
			userConnection.UserLoginOptions = (showConnectionError ? HdUserLoginOptions.ShowDialog : HdUserLoginOptions.NoDialog);
			// Suppression keeps OnUserConnectionChanged out during the connect; this method raises
			// CurrentUserChanged itself afterwards.
			suppressConnectionEvents = true;
			HdConnectResult hdConnectResult = userConnection.ConnectEx(((hdstatn)alf).hdstatd, ((hdstatn)alf).hdstatc, null);
			suppressConnectionEvents = false;
			if (hdConnectResult == HdConnectResult.Success)
			{
				currentUser = userConnection.UserManager.GetCurrentUser() as PdaClientUser;
				this.CurrentUserChanged?.Invoke();
				return userConnection;
			}
			userConnection.Disconnect();
			currentUser = null;
			this.CurrentUserChanged?.Invoke();
			return null;
		}
	}

	/// <summary>
	/// Signs the user out: disconnects without triggering OnUserConnectionChanged, clears the user
	/// and raises the event. Nothing happens if no connection was ever created.
	/// </summary>
	public void hdstataa()
	{
		if (userConnection != null)
		{
			suppressConnectionEvents = true;
			userConnection.Disconnect();
			suppressConnectionEvents = false;
			currentUser = null;
			this.CurrentUserChanged?.Invoke();
		}
	}

	/// <summary>
	/// Loops until the connected user has the requested rights. A null connection returns false.
	/// Missing rights ask whether to sign in again: No returns false, Yes signs out and loops.
	/// connection holds the last hdstatz result, so it can be non-null when false is returned.
	/// </summary>
	public bool hdstatab(IWin32Window? parent, PdaClientUser.ServerFlags rights, out hdcfck? connection)
	{
		while (true)
		{
			connection = this.hdstatz(parent, null, allowCurrentWindowsUser: true, showConnectionError: true);
			if (connection == null)
			{
				return false;
			}
			PdaClientUser pdaClientUser = this.hdstatak;
			if (pdaClientUser != null && pdaClientUser.HasRight(rights))
			{
				break;
			}
			if (MessageBox.Show(parent, Resources.hdstatml, Resources.hdstatfq, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.No)
			{
				return false;
			}
			this.hdstataa();
		}
		return true;
	}

	/// <summary>
	/// Rereads the current user from the connection state and raises CurrentUserChanged; does
	/// nothing before a connection exists.
	/// </summary>
	public void hdstatac()
	{
		if (userConnection != null)
		{
			if (userConnection.IsConnected())
			{
				currentUser = userConnection.UserManager.GetCurrentUser() as PdaClientUser;
			}
			else
			{
				currentUser = null;
			}
			this.CurrentUserChanged?.Invoke();
		}
	}

	/// <summary>
	/// False when no user connection has been created yet.
	/// </summary>
	public bool hdstatad()
	{
		if (userConnection == null)
		{
			return false;
		}
		return userConnection.UserManager.IsActive();
	}

	public event Action CurrentUserChanged;

	/// <summary>
	/// Reacts only to changes not caused by this class. A drop runs hdstataa, which raises
	/// CurrentUserChanged, and the event is raised once more below.
	/// </summary>
	private void OnUserConnectionChanged()
	{
		if (suppressConnectionEvents || userConnection == null)
		{
			return;
		}
		if (userConnection.IsConnected())
		{
			currentUser = userConnection.UserManager.GetCurrentUser() as PdaClientUser;
		}
		else
		{
			this.hdstataa();
		}
		this.CurrentUserChanged?.Invoke();
	}

	public hdstatcc hdstatal => sharedState;

	public HdWriterOrigin hdstatam => writerOrigin;

	public HdServerConfig hdstatan => serverConfig;

	public hdstatcw hdstatao => features;

	/// <summary>
	/// Returns while both clients are connected or a retry is still running. Otherwise each
	/// disconnected client is reconnected on a thread-pool thread, so the UI thread is not blocked
	/// by the attempt.
	/// </summary>
	private void OnReconnectTimerTick(object? sender, EventArgs e)
	{
		if (((hdstatn)alf).hdstatd() && ((hdstatn)secondaryClient).hdstatd())
		{
			return;
		}
		if (reconnecting)
		{
			return;
		}
		_ = Task.Run(delegate
		{
			try
			{
				reconnecting = true;
				if (!((hdstatn)alf).hdstatd())
				{
					((hdstatn)alf).hdstate();
				}
				if (!((hdstatn)secondaryClient).hdstatd())
				{
					((hdstatn)secondaryClient).hdstate();
				}
			}
			finally
			{
				reconnecting = false;
			}
		});
	}
}
