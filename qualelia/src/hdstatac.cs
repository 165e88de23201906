/*
 * Shows a borderless about dialog with the server version, an icon and a table of five
 * caption/detail rows. The constructor keeps the client in hdstatnl, builds the controls and sets
 * every detail to "?". When the form loads, it asks the client for license data and fills the
 * first three details. Two link labels open a text file and a PDF that sit next to the executable,
 * and the OK button closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;


partial class hdstatac : Form
{
    #region Windows-Designer-Code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btOk;
    private System.Windows.Forms.LinkLabel linkLicenses;
    private System.Windows.Forms.LinkLabel linkAgreement;
    private System.Windows.Forms.Label lblDetail2;
    private System.Windows.Forms.Label lblDetail4;
    private System.Windows.Forms.Label lblDetail3;
    private System.Windows.Forms.Label lblCopyRight;
    private System.Windows.Forms.Label lblTrademarks;
    private System.Windows.Forms.PictureBox picIcon;
    private System.Windows.Forms.Label lblProduct;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label lblCaption4;
    private System.Windows.Forms.Label lblCaption1;
    private System.Windows.Forms.Label lblCaption2;
    private System.Windows.Forms.Label lblCaption3;
    private System.Windows.Forms.Label lblDetail1;
    private System.Windows.Forms.Label lblCaption5;
    private System.Windows.Forms.Label lblDetail5;
    #endregion
    #region Methods

    /// <summary>
    /// InitializeComponent must run before any control is touched, because the controls are only
    /// created there.
    /// </summary>
    internal hdstatac(hdstatc client) {
        hdstatnl = client;

        //Required for Windows Form Designer support:
        InitializeComponent();

        picIcon.Image = Resources.hdstatbpq;

        lblProduct.Text = string.Format("qualeliaHD-Server v{0}", hdcau.hdcos());
        lblCopyRight.Top = lblProduct.Top + lblProduct.Height;

        // "?" is a placeholder; OnLoad replaces details 1 to 3, while details 4 and 5 are not
        // changed in this file.
        lblDetail1.Text = "?";
        lblDetail2.Text = "?";
        lblDetail3.Text = "?";
        lblDetail4.Text = "?";
        lblDetail5.Text = "?";

        //Activate Hyperlinks for Licence-Files
        linkLicenses.LinkArea = new LinkArea(0, linkLicenses.Text.Length);
        // Both link areas span the whole text, so a click anywhere on either label raises
        // LinkClicked.
        linkAgreement.LinkArea = new LinkArea(0, linkAgreement.Text.Length);
    }

    /// <summary>
    /// The license data is read before base.OnLoad, so Load handlers already see filled labels. Any
    /// exception from the client resets the three fields to "?" instead of stopping the form.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
        try {
            var licInfo = hdstatnl.hdstatau();

            lblDetail1.Text = licInfo.DongleVersion;
            lblDetail2.Text = licInfo.IdLicense;
            lblDetail3.Text = licInfo.IdCustomer;
        }
        catch {
            lblDetail1.Text = "?";
            lblDetail2.Text = "?";
            lblDetail3.Text = "?";
        }

        // Call the base method
        base.OnLoad(e);
    }

    private void btOk_Click(object sender, EventArgs e) {
        Close();
    }

    // Kunden- und Lizenzinformation aufrufen (.txt)
    private void linkLicenses_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        try {
            // Opens the file through its shell association. A missing file or missing viewer
            // raises an exception, which is swallowed, so the click does nothing.
            System.Diagnostics.Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
                "LicenseInformation.txt"));
        }
        catch (Exception) {
        }
    }

    // Lizenzabkommen aufrufen (.pdf)
    private void linkAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        try {
            System.Diagnostics.Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
                "License_qualeliaHD-Server.pdf"));
        }
        catch (Exception) {
        }
    }

    /// <summary>
    ///     Dispose
    /// </summary>
    protected override void Dispose(bool disposing) {
        // The components container is disposed only on an explicit dispose, not from the finalizer
        // path.
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    #endregion
    #region System.ComponentModel

    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(hdstatac));
        btOk = new System.Windows.Forms.Button();
        linkLicenses = new System.Windows.Forms.LinkLabel();
        linkAgreement = new System.Windows.Forms.LinkLabel();
        lblDetail2 = new System.Windows.Forms.Label();
        lblDetail4 = new System.Windows.Forms.Label();
        lblDetail3 = new System.Windows.Forms.Label();
        lblCopyRight = new System.Windows.Forms.Label();
        lblTrademarks = new System.Windows.Forms.Label();
        picIcon = new System.Windows.Forms.PictureBox();
        lblProduct = new System.Windows.Forms.Label();
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        lblCaption5 = new System.Windows.Forms.Label();
        lblCaption4 = new System.Windows.Forms.Label();
        lblCaption1 = new System.Windows.Forms.Label();
        lblCaption2 = new System.Windows.Forms.Label();
        lblCaption3 = new System.Windows.Forms.Label();
        lblDetail1 = new System.Windows.Forms.Label();
        lblDetail5 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize) picIcon).BeginInit();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // btOk
        // 
        btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        resources.ApplyResources(btOk, "btOk");
        btOk.Name = "btOk";
        btOk.UseVisualStyleBackColor = true;
        btOk.Click += btOk_Click;
        // 
        // linkLicenses
        // 
        linkLicenses.ActiveLinkColor = Color.Black;
        resources.ApplyResources(linkLicenses, "linkLicenses");
        linkLicenses.BackColor = Color.Transparent;
        linkLicenses.LinkColor = Color.FromArgb(87, 87, 86);
        linkLicenses.Name = "linkLicenses";
        linkLicenses.TabStop = true;
        linkLicenses.VisitedLinkColor = Color.FromArgb(87, 87, 86);
        linkLicenses.LinkClicked += linkLicenses_LinkClicked;
        // 
        // linkAgreement
        // 
        linkAgreement.ActiveLinkColor = Color.Black;
        resources.ApplyResources(linkAgreement, "linkAgreement");
        linkAgreement.BackColor = Color.Transparent;
        linkAgreement.LinkColor = Color.FromArgb(87, 87, 86);
        linkAgreement.Name = "linkAgreement";
        linkAgreement.TabStop = true;
        linkAgreement.VisitedLinkColor = Color.FromArgb(87, 87, 86);
        linkAgreement.LinkClicked += linkAgreement_LinkClicked;
        // 
        // lblDetail2
        // 
        resources.ApplyResources(lblDetail2, "lblDetail2");
        lblDetail2.BackColor = Color.Transparent;
        lblDetail2.Name = "lblDetail2";
        // 
        // lblDetail4
        // 
        resources.ApplyResources(lblDetail4, "lblDetail4");
        lblDetail4.BackColor = Color.Transparent;
        lblDetail4.Name = "lblDetail4";
        // 
        // lblDetail3
        // 
        resources.ApplyResources(lblDetail3, "lblDetail3");
        lblDetail3.BackColor = Color.Transparent;
        lblDetail3.Name = "lblDetail3";
        // 
        // lblCopyRight
        // 
        resources.ApplyResources(lblCopyRight, "lblCopyRight");
        lblCopyRight.BackColor = Color.Transparent;
        lblCopyRight.Name = "lblCopyRight";
        // 
        // lblTrademarks
        // 
        lblTrademarks.BackColor = Color.Transparent;
        resources.ApplyResources(lblTrademarks, "lblTrademarks");
        lblTrademarks.Name = "lblTrademarks";
        // 
        // picIcon
        // 
        picIcon.BackColor = Color.Transparent;
        resources.ApplyResources(picIcon, "picIcon");
        picIcon.Name = "picIcon";
        picIcon.TabStop = false;
        // 
        // lblProduct
        // 
        resources.ApplyResources(lblProduct, "lblProduct");
        lblProduct.BackColor = Color.Transparent;
        lblProduct.Name = "lblProduct";
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.BackColor = Color.Transparent;
        resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
        tableLayoutPanel1.Controls.Add(lblCaption5, 0, 4);
        tableLayoutPanel1.Controls.Add(lblCaption4, 0, 3);
        tableLayoutPanel1.Controls.Add(lblCaption1, 0, 0);
        tableLayoutPanel1.Controls.Add(lblCaption2, 0, 1);
        tableLayoutPanel1.Controls.Add(lblCaption3, 0, 2);
        tableLayoutPanel1.Controls.Add(lblDetail1, 1, 0);
        tableLayoutPanel1.Controls.Add(lblDetail2, 1, 1);
        tableLayoutPanel1.Controls.Add(lblDetail4, 1, 3);
        tableLayoutPanel1.Controls.Add(lblDetail3, 1, 2);
        tableLayoutPanel1.Controls.Add(lblDetail5, 1, 4);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        // 
        // lblCaption5
        // 
        resources.ApplyResources(lblCaption5, "lblCaption5");
        lblCaption5.BackColor = Color.Transparent;
        lblCaption5.Name = "lblCaption5";
        // 
        // lblCaption4
        // 
        resources.ApplyResources(lblCaption4, "lblCaption4");
        lblCaption4.BackColor = Color.Transparent;
        lblCaption4.Name = "lblCaption4";
        // 
        // lblCaption1
        // 
        resources.ApplyResources(lblCaption1, "lblCaption1");
        lblCaption1.BackColor = Color.Transparent;
        lblCaption1.Name = "lblCaption1";
        // 
        // lblCaption2
        // 
        resources.ApplyResources(lblCaption2, "lblCaption2");
        lblCaption2.BackColor = Color.Transparent;
        lblCaption2.Name = "lblCaption2";
        // 
        // lblCaption3
        // 
        resources.ApplyResources(lblCaption3, "lblCaption3");
        lblCaption3.BackColor = Color.Transparent;
        lblCaption3.Name = "lblCaption3";
        // 
        // lblDetail1
        // 
        resources.ApplyResources(lblDetail1, "lblDetail1");
        lblDetail1.BackColor = Color.Transparent;
        lblDetail1.Name = "lblDetail1";
        // 
        // lblDetail5
        // 
        resources.ApplyResources(lblDetail5, "lblDetail5");
        lblDetail5.BackColor = Color.Transparent;
        lblDetail5.Name = "lblDetail5";
        // 
        // FormAbout
        // 
        AcceptButton = btOk;
        AutoScaleMode = AutoScaleMode.None;
        BackgroundImage = Resources.hdstatbir;
        resources.ApplyResources(this, "$this");
        CancelButton = btOk;
        Controls.Add(tableLayoutPanel1);
        Controls.Add(lblCopyRight);
        Controls.Add(lblProduct);
        Controls.Add(picIcon);
        Controls.Add(btOk);
        Controls.Add(lblTrademarks);
        Controls.Add(linkAgreement);
        Controls.Add(linkLicenses);
        ForeColor = Color.FromArgb(87, 87, 86);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormAbout";
        ((System.ComponentModel.ISupportInitialize) picIcon).EndInit();
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
