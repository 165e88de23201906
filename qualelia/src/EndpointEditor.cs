/*
 * Builds an endpoint address from a network interface, one of its IP addresses, a port and a
 * protocol, and shows it in a read-only box. The constructor fills the interface list from the
 * given interfaces. It restores a given endpoint when that endpoint's protocol is listed and its
 * interface holds its address; otherwise it picks the first interface and first protocol. Each
 * change handler ends in UpdateResult, so the text follows the controls. Choosing an interface
 * first refills the address list, so that handler must run before an address index is set.
 */
using qualelia.HD.Common.Status;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class EndpointEditor : Form {
	private readonly List<ServerInterface> serverInterfaces;

	private IContainer components;

	private TableLayoutPanel tableMain;

	private Button btnCancel;

	private Label lbResult;

	private Label lbProto;

	private Label lbPort;

	private Label lbIp;

	private Label lbNet;

	private Button btnOk;

	internal ComboBox cbInterface;

	internal ComboBox cbAddress;

	internal ComboBox cbProtocol;

	internal DevExpress.XtraEditors.SpinEdit sePort;

	internal TextBox tbResult;

	private TableLayoutPanel tableButtons;

	public EndpointEditor(string okButtonText, List<qualelia.HD.Common.Status.ServerInterface> interfaces, string dialogText, hdstatcu.OpcEndpointDataSource endpoint, Icon icon) {
		InitializeComponent();
		base.Icon = icon;
		btnOk.Text = okButtonText;
		base.Text = dialogText;
		serverInterfaces = interfaces;
		cbInterface.Items.AddRange(interfaces.Select((ServerInterface item) => item.InterfaceName).ToArray());
		if (endpoint != null && !string.IsNullOrEmpty(endpoint.Protocol) && cbProtocol.Items.Contains(endpoint.Protocol) && interfaces.Exists((ServerInterface item) => item.InterfaceName == endpoint.Interface && item.IpAddresses.Exists((string ip) => ip == endpoint.IpAddress)))
		{
			// Same predicate as the check above, so num is a valid index here.
			int num = interfaces.FindIndex((ServerInterface item) => item.InterfaceName == endpoint.Interface && item.IpAddresses.Exists((string ip) => ip == endpoint.IpAddress));
			cbInterface.SelectedIndex = num;
			// Refills cbAddress with this interface's addresses, so the saved address index below
			// points into the right list.
			cbInterface_SelectedIndexChanged(null, null);
			cbAddress.SelectedIndex = interfaces[num].IpAddresses.FindIndex((string ip) => ip == endpoint.IpAddress);
			sePort.Value = endpoint.Port;
			cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf(endpoint.Protocol);
			UpdateResult();
			return;
		}
		cbInterface.SelectedIndex = 0;
		cbInterface_SelectedIndexChanged(null, null);
		cbProtocol.SelectedIndex = 0;
		cbProtocol_SelectedIndexChanged(null, null);
		hdstatcw.hdstatc(this, "HdSv_OPCUA_Server_Endpoint_add");
	}

	private void cbInterface_SelectedIndexChanged(object sender, EventArgs e) {
		cbAddress.Items.Clear();
		// Precondition: an interface named like the combo text must exist and hold at least one
		// address. Otherwise Find gives null, or setting index 0 throws.
		cbAddress.Items.AddRange(serverInterfaces.Find(IsSelectedInterface).IpAddresses.ToArray());
		cbAddress.SelectedIndex = 0;
		// While the first interface entry is chosen, the address box is disabled and stays on its
		// first address.
		cbAddress.Enabled = cbInterface.SelectedIndex != 0;
		cbAddress_SelectedIndexChanged(null, null);
	}

	private void cbAddress_SelectedIndexChanged(object sender, EventArgs e) {
		UpdateResult();
	}

	private void cbProtocol_SelectedIndexChanged(object sender, EventArgs e) {
		UpdateResult();
	}

	private void sePort_EditValueChanged(object sender, EventArgs e) {
		UpdateResult();
	}

	private void UpdateResult() {
		string text = ((cbProtocol.Text == "TCP") ? "opc.tcp:" : "https:");
		tbResult.Text = $"{text}//{cbAddress.Text}:{Convert.ToInt32(sePort.Value)}";
	}

	protected override void Dispose(bool bdisp) {
		if (bdisp && components != null) {
			components.Dispose();
		}
		base.Dispose(bdisp);
	}

	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(EndpointEditor));
		tableMain = new TableLayoutPanel();
		lbResult = new Label();
		lbProto = new Label();
		lbPort = new Label();
		lbIp = new Label();
		cbInterface = new ComboBox();
		cbAddress = new ComboBox();
		cbProtocol = new ComboBox();
		sePort = new DevExpress.XtraEditors.SpinEdit();
		tbResult = new TextBox();
		lbNet = new Label();
		tableButtons = new TableLayoutPanel();
		btnCancel = new Button();
		btnOk = new Button();
		tableMain.SuspendLayout();
		((ISupportInitialize)sePort.Properties).BeginInit();
		tableButtons.SuspendLayout();
		SuspendLayout();
		resources.ApplyResources(tableMain, "tableMain");
		tableMain.Controls.Add(lbResult, 0, 4);
		tableMain.Controls.Add(lbProto, 0, 3);
		tableMain.Controls.Add(lbPort, 0, 2);
		tableMain.Controls.Add(lbIp, 0, 1);
		tableMain.Controls.Add(cbInterface, 1, 0);
		tableMain.Controls.Add(cbAddress, 1, 1);
		tableMain.Controls.Add(cbProtocol, 1, 3);
		tableMain.Controls.Add(sePort, 1, 2);
		tableMain.Controls.Add(tbResult, 1, 4);
		tableMain.Controls.Add(lbNet, 0, 0);
		tableMain.Controls.Add(tableButtons, 0, 5);
		tableMain.Name = "tableMain";
		resources.ApplyResources(lbResult, "lbResult");
		lbResult.Name = "lbResult";
		resources.ApplyResources(lbProto, "lbProto");
		lbProto.Name = "lbProto";
		resources.ApplyResources(lbPort, "lbPort");
		lbPort.Name = "lbPort";
		resources.ApplyResources(lbIp, "lbIp");
		lbIp.Name = "lbIp";
		resources.ApplyResources(cbInterface, "cbInterface");
		cbInterface.DropDownStyle = ComboBoxStyle.DropDownList;
		cbInterface.FormattingEnabled = true;
		cbInterface.Name = "cbInterface";
		cbInterface.SelectedIndexChanged += new EventHandler(cbInterface_SelectedIndexChanged);
		resources.ApplyResources(cbAddress, "cbAddress");
		cbAddress.DropDownStyle = ComboBoxStyle.DropDownList;
		cbAddress.FormattingEnabled = true;
		cbAddress.Name = "cbAddress";
		cbAddress.SelectedIndexChanged += new EventHandler(cbAddress_SelectedIndexChanged);
		resources.ApplyResources(cbProtocol, "cbProtocol");
		cbProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
		cbProtocol.FormattingEnabled = true;
		cbProtocol.Items.AddRange(new object[2]
		{
			resources.GetString("cbProtocol.Items"),
			resources.GetString("cbProtocol.Items1")
		});
		cbProtocol.Name = "cbProtocol";
		cbProtocol.SelectedIndexChanged += new EventHandler(cbProtocol_SelectedIndexChanged);
		resources.ApplyResources(sePort, "sePort");
		sePort.Name = "sePort";
		sePort.Properties.Appearance.Options.UseTextOptions = true;
		sePort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		sePort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
		{
			new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("sePort.Properties.Buttons"))
		});
		sePort.Properties.IsFloatValue = false;
		sePort.Properties.MaskSettings.Set("mask", "d");
		sePort.Properties.MaxValue = new decimal(new int[4]
		{
			65535,
			0,
			0,
			0
		});
		sePort.Properties.MinValue = new decimal(new int[4]
		{
			1024,
			0,
			0,
			0
		});
		sePort.Properties.Name = "sePort";
		sePort.EditValueChanged += sePort_EditValueChanged;
		resources.ApplyResources(tbResult, "tbResult");
		tbResult.Name = "tbResult";
		tbResult.ReadOnly = true;
		resources.ApplyResources(lbNet, "lbNet");
		lbNet.Name = "lbNet";
		resources.ApplyResources(tableButtons, "tableButtons");
		tableMain.SetColumnSpan(tableButtons, 2);
		tableButtons.Controls.Add(btnCancel, 2, 0);
		tableButtons.Controls.Add(btnOk, 1, 0);
		tableButtons.Name = "tableButtons";
		btnCancel.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(btnCancel, "btnCancel");
		btnCancel.Name = "btnCancel";
		btnCancel.UseVisualStyleBackColor = true;
		btnOk.DialogResult = DialogResult.OK;
		resources.ApplyResources(btnOk, "btnOk");
		btnOk.Name = "btnOk";
		btnOk.UseVisualStyleBackColor = true;
		resources.ApplyResources(this, "$this");
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(tableMain);
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "EndpointEditor";
		tableMain.ResumeLayout(false);
		tableMain.PerformLayout();
		((ISupportInitialize)sePort.Properties).EndInit();
		tableButtons.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	private bool IsSelectedInterface(ServerInterface x) {
		return x.InterfaceName == cbInterface.Text;
	}
}
