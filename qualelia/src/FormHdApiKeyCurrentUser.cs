/*
 * Dialog that shows one user's API key read-only and copies either the bare key or a quick-connect
 * JSON block to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using System.Drawing;
using System.Text.Json;
using selnoNix.V1;
using System.Net;
using Google.Protobuf.Reflection;

public class FormHdApiKeyCurrentUser : Form
{
	private HdApiInfo apiInfo;

	private string userName;

	private IContainer components;

	private Button btnQuickConnectCopy;

	private Button btnCopy;

	private TextBox tbKey;

	private Label label3;

	private Button btClose;

	private ToolTip toolTip;

	public FormHdApiKeyCurrentUser(HdApiInfo info, string user, string key)
	{
		InitializeComponent();
		apiInfo = info;
		userName = user;
		tbKey.Text = key;
		// Replaces a {0} placeholder in the resource title with the user name; a title without one
		// stays unchanged.
		Text = Text.Replace("{0}", user);
	}

	private void OnCopyClick(object sender, EventArgs e)
	{
		if (!string.IsNullOrEmpty(tbKey.Text))
		{
			Clipboard.SetText(tbKey.Text);
		}
	}

	/// <summary>
	/// Port and certificate PEM come from the HdApiInfo passed in, the host name from resolving the
	/// local machine, and the version from the HdApiService proto file options.
	/// </summary>
	private void OnQuickConnectCopyClick(object sender, EventArgs e)
	{
		var hostname = Dns.GetHostEntry("").HostName;

		Clipboard.SetText(JsonSerializer.Serialize(new QuickConnectJson
		{
			Host = hostname,
			Port = apiInfo.Port,
			Username = userName,
			ApiKey = tbKey.Text,
			TlsServerCertificate = apiInfo.CertificatePem,
			ServerApiVersion = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion)
		}, new JsonSerializerOptions
		{
			WriteIndented = true,
		}));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHdApiKeyCurrentUser));

		btnQuickConnectCopy = new Button();
		btnCopy = new Button();
		tbKey = new TextBox();
		label3 = new Label();
		btClose = new Button();
		toolTip = new System.Windows.Forms.ToolTip(this.components);
		SuspendLayout();

		resources.ApplyResources(btnQuickConnectCopy, "btnQuickConnectCopy");
		btnQuickConnectCopy.BackColor = System.Drawing.SystemColors.Control;
		btnQuickConnectCopy.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpb;
		btnQuickConnectCopy.Name = "btnQuickConnectCopy";
		toolTip.SetToolTip(btnQuickConnectCopy, resources.GetString("btnQuickConnectCopy.ToolTip"));
		btnQuickConnectCopy.UseVisualStyleBackColor = false;
		btnQuickConnectCopy.Click += OnQuickConnectCopyClick;
		resources.ApplyResources(btnCopy, "btnCopy");
		btnCopy.BackColor = System.Drawing.SystemColors.Control;
		btnCopy.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpa;
		btnCopy.Name = "btnCopy";
		toolTip.SetToolTip(btnCopy, resources.GetString("btnCopy.ToolTip"));
		btnCopy.UseVisualStyleBackColor = false;
		btnCopy.Click += OnCopyClick;
		resources.ApplyResources(tbKey, "tbKey");
		tbKey.Name = "tbKey";
		tbKey.ReadOnly = true;
		resources.ApplyResources(label3, "label3");
		label3.Name = "label3";
		resources.ApplyResources(btClose, "btClose");
		btClose.DialogResult = System.Windows.Forms.DialogResult.OK;
		btClose.Name = "btClose";
		btClose.UseVisualStyleBackColor = true;

		AcceptButton = btClose;
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = btClose;
		Controls.Add(btClose);
		Controls.Add(btnQuickConnectCopy);
		Controls.Add(btnCopy);
		Controls.Add(tbKey);
		Controls.Add(label3);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "FormHdApiKeyCurrentUser";
		SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		ResumeLayout(false);
		PerformLayout();

	}
}
