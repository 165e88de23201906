/*
 * Dialog for editing the API server's enable flag, port, TLS certificate and one API key per user.
 * SetConfig loads stored settings, then SetConnection reads users from the reader and builds one
 * grid row each, filling keys from those settings; GetConfig later builds a fresh settings object
 * from the controls and rows. Left-clicking a key cell opens a menu whose handlers act on the row
 * saved in selectedKey.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;
using System.Security.Cryptography.X509Certificates;
using qualelia.HD.Common;
using DevExpress.XtraGrid.Menu;
using DevExpress.Utils.Menu;
using System.Drawing;
using qualelia.HD.Status.Properties;
using Google.Protobuf.Reflection;
using System.Net;
using System.Text;
using System.Text.Json;
using selnoNix.V1;
using qualelia.Logging;
using System.Security.Cryptography;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

public class FormHdApiConfig : Form
{
	private IHdReader reader;

	private PdaClientUser currentUser;

	private List<qualelia.HD.Status.ApiKeyAuth> apiKeys;

	private GridViewMenu keyMenu;

	/// <summary>
	/// Row under the last left-click on a key cell, set by ShowKeyMenu and used by all four menu
	/// handlers; null until a menu has been shown.
	/// </summary>
	private qualelia.HD.Status.ApiKeyAuth selectedKey;

	/// <summary>
	/// Settings from SetConfig; its keys seed the grid rows and carry over users missing from the
	/// grid in GetConfig.
	/// </summary>
	private HdApiConfig config;

	private DXMenuItem miGenerateKey;

	private DXMenuItem miDeleteKey;

	private bool readOnly;

	private IContainer components;

	private GroupBox gbKeys;

	private GroupBox gbServer;

	private Label label2;

	private NumericUpDown udPort;

	private Label label1;

	private CheckBox cbEnabled;

	private Button btnCancel;

	private Button btnOk;

	private ToolTip toolTip;

	private Panel panel1;

	private DevExpress.XtraGrid.GridControl keyGridControl;

	private GridView keys;

	private DevExpress.XtraGrid.Columns.GridColumn colUser;

	private DevExpress.XtraGrid.Columns.GridColumn colKey;

	private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit editButton;

	private GroupBox gbCertificates;

	private CertificatesControl controlCertificates;

	private FormHdApiConfig()
	{
		InitializeComponent();
		apiKeys = new List<qualelia.HD.Status.ApiKeyAuth>();
		keyGridControl.DataSource = apiKeys;
		keyMenu = new GridViewMenu(keys);
		keyMenu.Init(keys);

		miGenerateKey = new DXMenuItem(qualelia.HD.Status.Properties.Resources.hdstataqb, OnGenerateKey);
		miDeleteKey = new DXMenuItem(qualelia.HD.Status.Properties.Resources.hdstatbsn, OnDeleteKey);

		keyMenu.Items.Add(miGenerateKey);
		keyMenu.Items.Add(miDeleteKey);
		keyMenu.Items.Add(new DXMenuItem(qualelia.HD.Status.Properties.Resources.hdstatbly, OnCopyKey));
		keyMenu.Items.Add(new DXMenuItem(qualelia.HD.Status.Properties.Resources.hdstatblx, OnCopyQuickConnect));
	}

	public FormHdApiConfig(HdApiConfig config)
		: this()
	{
		SetConfig(config);
	}

	private void SetReadOnly(bool value)
	{
		gbCertificates.Enabled = !value;
		gbKeys.Enabled = !value;
		gbServer.Enabled = !value;
		readOnly = value;
	}

	public bool IsReadOnly => readOnly;

	public void SetConfig(HdApiConfig value)
	{
		cbEnabled.Checked = value.Enabled;
		// Clamps the stored port into the spinner's 1 to 99999 range, so 0 shows as 1 and 100000
		// as 99999 instead of the Value setter throwing.
		udPort.Value = Math.Max(udPort.Minimum, Math.Min(udPort.Maximum, value.Port));
		if (value.ApiKeys == null)
		{
			// A null key list is replaced on the caller's object so later lookups can iterate it.
			value.ApiKeys = new List<ApiKey>();
		}
		config = value;
		controlCertificates.Config = value;
	}

	/// <summary>
	/// Grid rows come first, then stored keys for users absent from the grid, so keys survive when
	/// no user list could be loaded; a cleared row is written with an empty key rather than
	/// dropped.
	/// </summary>
	public HdApiConfig GetConfig()
	{
		HdApiConfig result = new HdApiConfig();
		result.Enabled = cbEnabled.Checked;
		result.Port = decimal.ToInt32(udPort.Value);
		result.ApiKeys = new List<ApiKey>();
		foreach (qualelia.HD.Status.ApiKeyAuth key in apiKeys)
		{
			result.ApiKeys.Add(new ApiKey(key.User, key.ApiKey));
		}
		if (config?.ApiKeys != null)
		{
			foreach (ApiKey stored in config.ApiKeys)
			{
				if (!apiKeys.Exists(k => k.User == stored.UserName))
				{
					result.ApiKeys.Add(new ApiKey(stored.UserName, stored.Key));
				}
			}
		}
		result.Certificate = controlCertificates.Config.Certificate;
		return result;
	}

	/// <summary>
	/// Returns an empty array, after logging any exception and showing a message box, when the
	/// reader is disconnected, the call throws or it yields null.
	/// </summary>
	private HdUser[] LoadUsers()
	{
		HdUser[] array = null;
		if (reader.IsConnected())
		{
			try
			{
				array = reader.UserManager.GetAllUsers();
			}
			catch (Exception ex)
			{
				qualeliaLogger.DebugFormat("(API config) Error loading users: {0}", (object)ex.ToString());
			}
		}
		if (array == null)
		{
			array = new HdUser[0];
			MessageBox.Show("No connection to user management. API Keys cannot be changed.", "No connection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		return array;
	}

	/// <summary>
	/// Hashes the UTF-8 user name followed by 64 random bytes with SHA-256 and stores the 32-byte
	/// digest as 64 lowercase hex digits; for user "ab" the hash input is 66 bytes.
	/// </summary>
	private void GenerateKey(qualelia.HD.Status.ApiKeyAuth key)
	{
		using (var sha256 = SHA256.Create())
		{
			var userData = Encoding.UTF8.GetBytes(key.User);
			var data = new byte[userData.Length + 64];
			userData.CopyTo(data, 0);
			RandomNumberGenerator.Create().GetBytes(data, userData.Length, 64);
			var hashData = sha256.ComputeHash(data);
			var b = new StringBuilder();
			for (int i = 0; i < hashData.Length; i++)
			{
				b.Append(hashData[i].ToString("x2"));
			}
			key.ApiKey = b.ToString();
		}
	}

	/// <summary>
	/// Appends a row per user except "anonymous", taking the stored key with the same name; rows
	/// are editable only if the current PDA client user has the ManageUser right. The key group is
	/// disabled while the user manager is inactive, and nothing is added when disconnected.
	/// </summary>
	private void UpdateUserList()
	{
		HdUser[] array = LoadUsers();
		PdaClientUser pdaClientUser = null;
		bool isActive;
		if (reader.IsConnected())
		{
			isActive = reader.UserManager.IsActive();
			if (isActive && reader.UserManager.UserType == HdUserType.PdaClient)
			{
				pdaClientUser = reader.UserManager.GetCurrentUser() as PdaClientUser;
			}
		}
		else
		{
			return;
		}
		if (!isActive)
		{
			gbKeys.Enabled = false;
		}
		else
		{
			gbKeys.Enabled = true;
		}
		bool canManageUsers = pdaClientUser?.HasRight(PdaClientUser.ServerFlags.ManageUser) ?? false;
		try
		{
			HdUser[] array2 = array;
			foreach (HdUser hdUser in array2)
			{
				if (hdUser.UserName != "anonymous")
				{
					qualelia.HD.Status.ApiKeyAuth item = new qualelia.HD.Status.ApiKeyAuth(hdUser.UserName, "", canManageUsers);
					if (config?.ApiKeys != null)
					{
						foreach (ApiKey item2 in config.ApiKeys)
						{
							if (item2.UserName == hdUser.UserName)
							{
								item.ApiKey = item2.Key;
								break;
							}
						}
					}
					apiKeys.Add(item);
				}
			}
			keyGridControl.DataSource = apiKeys;
			keyGridControl.RefreshDataSource();
		}
		catch (Exception ex)
		{
			qualeliaLogger.DebugFormat("(API config) Error updating user list: {0}", (object)ex.ToString());
		}
	}

	/// <summary>
	/// Call after SetConfig, since rows take their keys from the stored config.
	/// </summary>
	public void SetConnection(IHdReader hdReader, PdaClientUser user)
	{
		reader = hdReader;
		currentUser = user;
		SetReadOnly(false);
		UpdateUserList();
	}

	private void ShowKeyMenu(GridHitInfo hitInfo)
	{
		selectedKey = keys.GetRow(hitInfo.RowHandle) as qualelia.HD.Status.ApiKeyAuth;
		if (selectedKey == null)
		{
			return;
		}
		// Key managers get the full menu; otherwise only the current user's own row opens it, with
		// generate and delete disabled, and other rows get no menu.
		if (selectedKey.Authenticated)
		{
			miGenerateKey.Enabled = true;
			miDeleteKey.Enabled = true;
			keyMenu.Show(hitInfo.HitPoint);
		}
		else if (selectedKey.User.Equals(currentUser?.UserName))
		{
			miGenerateKey.Enabled = false;
			miDeleteKey.Enabled = false;
			keyMenu.Show(hitInfo.HitPoint);
		}
	}

	private void OnCopyKey(object sender, EventArgs e)
	{
		string text = selectedKey?.ApiKey ?? "";
		if (!string.IsNullOrEmpty(text))
		{
			Clipboard.SetText(text);
		}
		else
		{
			Clipboard.Clear();
		}
	}

	private void OnCopyQuickConnect(object sender, EventArgs e)
	{
		// Resolving an empty name gives the local machine, whose host name goes into the JSON; the
		// port is the spinner's current value, not the saved one.
		var hostname = Dns.GetHostEntry("").HostName;

		Clipboard.SetText(JsonSerializer.Serialize(new QuickConnectJson
		{
			Host = hostname,
			Port = decimal.ToInt32(udPort.Value),
			Username = selectedKey.User,
			ApiKey = selectedKey.ApiKey,
			TlsServerCertificate = GetCertificatePem(),
			ServerApiVersion = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion)
		}, new JsonSerializerOptions
		{
			WriteIndented = true,
		}));
	}

	private string GetCertificatePem()
	{
		if (controlCertificates.SelectedCertificate == null)
		{
			return string.Empty;
		}
		// Round-trips the selected certificate through PFX with an empty password into an
		// exportable machine-key certificate; ToPem then uses only its DER bytes.
		return ToPem(new X509Certificate2(controlCertificates.SelectedCertificate.Certificate.Export(X509ContentType.Pfx, ""), "",
		X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable));
	}

	private static string ToPem(X509Certificate2 c)
	{
		var b = new StringBuilder();
		b.AppendLine("-----BEGIN CERTIFICATE-----");
		b.AppendLine(Convert.ToBase64String(c.RawData, Base64FormattingOptions.InsertLineBreaks));
		b.AppendLine("-----END CERTIFICATE-----");
		return b.ToString();
	}

	private void OnGenerateKey(object sender, EventArgs e)
	{
		GenerateKey(selectedKey);
		keys.RefreshData();
	}

	private void OnDeleteKey(object sender, EventArgs e)
	{
		selectedKey.ApiKey = "";
		keys.RefreshData();
	}

	private void OnKeysRowCellClick(object sender, RowCellClickEventArgs e)
	{
		GridView gridView = sender as GridView;
		if (e.Button != MouseButtons.Left)
		{
			return;
		}
		GridHitInfo gridHitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));
		// AbsoluteIndex 1 is colKey, the second column added in InitializeComponent, so clicks on
		// user names open no menu.
		if (gridHitInfo.HitTest == GridHitTest.RowCell && gridHitInfo.Column.AbsoluteIndex == 1)
		{
			ShowKeyMenu(gridHitInfo);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The key column uses a button editor with its text editor hidden and a password character, so
	/// keys show masked and are copied through the context menu.
	/// </summary>
	private void InitializeComponent()
	{

		ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHdApiConfig));
		gbKeys = new GroupBox();
		keyGridControl = new DevExpress.XtraGrid.GridControl();
		keys = new GridView();
		colUser = new DevExpress.XtraGrid.Columns.GridColumn();
		colKey = new DevExpress.XtraGrid.Columns.GridColumn();
		editButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
		gbServer = new GroupBox();
		label1 = new Label();
		cbEnabled = new CheckBox();
		label2 = new Label();
		udPort = new NumericUpDown();
		btnCancel = new Button();
		btnOk = new Button();
		toolTip = new ToolTip();
		panel1 = new Panel();
		gbCertificates = new GroupBox();
		controlCertificates = new CertificatesControl();
		gbKeys.SuspendLayout();
		((ISupportInitialize)keyGridControl).BeginInit();
		((ISupportInitialize)keys).BeginInit();
		((ISupportInitialize)editButton).BeginInit();
		gbServer.SuspendLayout();
		((ISupportInitialize)udPort).BeginInit();
		panel1.SuspendLayout();
		gbCertificates.SuspendLayout();
		SuspendLayout();

		gbKeys.Controls.Add(keyGridControl);
		resources.ApplyResources(gbKeys, "gbKeys");
		gbKeys.Name = "gbKeys";
		gbKeys.TabStop = false;
		resources.ApplyResources(keyGridControl, "keyGridControl");
		keyGridControl.MainView = keys;
		keyGridControl.Name = "keyGridControl";
		keyGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { editButton });
		keyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
		keys});

		keys.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("keys.Appearance.HeaderPanel.BackColor")));
		keys.Appearance.HeaderPanel.Options.UseBackColor = true;
		keys.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
		colUser,
		colKey});
		keys.GridControl = keyGridControl;
		keys.Name = "keys";
		keys.OptionsMenu.EnableColumnMenu = false;
		keys.OptionsView.ShowGroupPanel = false;
		keys.RowCellClick += OnKeysRowCellClick;
		resources.ApplyResources(colUser, "User");
		colUser.FieldName = "User";
		colUser.Name = "User";
		colUser.OptionsColumn.AllowEdit = false;
		colUser.OptionsColumn.AllowMove = false;
		colUser.OptionsFilter.AllowFilter = false;

		resources.ApplyResources(colKey, "Key");
		colKey.ColumnEdit = editButton;
		colKey.FieldName = "ApiKey";
		colKey.Name = "Key";
		colKey.OptionsColumn.AllowEdit = false;
		colKey.OptionsColumn.AllowMove = false;
		colKey.OptionsColumn.ReadOnly = true;
		colKey.OptionsFilter.AllowFilter = false;
		colKey.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;

		resources.ApplyResources(editButton, "editButton");
		editButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
		new DevExpress.XtraEditors.Controls.EditorButton()});
		editButton.Name = "editButton";
		editButton.PasswordChar = '*';
		editButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
		editButton.UseSystemPasswordChar = true;

		gbServer.Controls.Add(label1);
		gbServer.Controls.Add(cbEnabled);
		gbServer.Controls.Add(label2);
		gbServer.Controls.Add(udPort);
		resources.ApplyResources(gbServer, "gbServer");
		gbServer.Name = "gbServer";
		gbServer.TabStop = false;
		resources.ApplyResources(label1, "label1");
		label1.Name = "label1";
		resources.ApplyResources(cbEnabled, "cbEnabled");
		cbEnabled.Name = "cbEnabled";
		cbEnabled.UseVisualStyleBackColor = true;
		resources.ApplyResources(label2, "label2");
		label2.Name = "label2";
		resources.ApplyResources(udPort, "udPort");
		udPort.Maximum = new decimal(new int[] {
		99999,
		0,
		0,
		0});
		udPort.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		udPort.Name = "udPort";
		udPort.Value = new decimal(new int[] {
		1614,
		0,
		0,
		0});

		btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		resources.ApplyResources(btnCancel, "btnCancel");
		btnCancel.Name = "btnCancel";
		btnCancel.UseVisualStyleBackColor = true;

		btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		resources.ApplyResources(btnOk, "btnOk");
		btnOk.Name = "btnOk";
		btnOk.UseVisualStyleBackColor = true;

		panel1.Controls.Add(btnOk);
		panel1.Controls.Add(btnCancel);
		resources.ApplyResources(panel1, "panel1");
		panel1.Name = "panel1";

		gbCertificates.Controls.Add(controlCertificates);
		resources.ApplyResources(gbCertificates, "gbCertificates");
		gbCertificates.Name = "gbCertificates";
		gbCertificates.TabStop = false;
		controlCertificates.Config = null;
		resources.ApplyResources(controlCertificates, "controlCertificates");
		controlCertificates.Name = "controlCertificates";
		controlCertificates.CertificateSource = null;

		AcceptButton = btnOk;
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = AutoScaleMode.Font;
		CancelButton = btnCancel;
		Controls.Add(gbCertificates);
		Controls.Add(gbKeys);
		Controls.Add(panel1);
		Controls.Add(gbServer);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "FormHdApiConfig";
		gbKeys.ResumeLayout(false);
		((ISupportInitialize)keyGridControl).EndInit();
		((ISupportInitialize)keys).EndInit();
		((ISupportInitialize)editButton).EndInit();
		gbServer.ResumeLayout(false);
		gbServer.PerformLayout();
		((ISupportInitialize)udPort).EndInit();
		panel1.ResumeLayout(false);
		gbCertificates.ResumeLayout(false);
		ResumeLayout(false);

	}
}
