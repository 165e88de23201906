#pragma warning disable CS1591
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable CA1707
#pragma warning disable CA1034
#pragma warning disable SA1507
#pragma warning disable SA1601
#pragma warning disable SA1502
#pragma warning disable SA1505
#pragma warning disable SA1508
#pragma warning disable SA1300
#pragma warning disable CA1812
#pragma warning disable QUALELIA003

namespace qualelia.CertificateStore.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using Forms;
    using System.Linq;
    using Microsoft.Extensions.Logging;
    using Org.BouncyCastle.Asn1.X509;

    public class CertificatesGrid : UserControl
    {
        static CertificatesGrid()
        {
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
                qualelia.Utilities.DesignModeAssemblyResolver.Instance.Initialize();
            }
        }

        private const int imgDimension = 16;
        private const int imgGapPix = 4;

        private int toolTipLastRowHandle = -1;

        protected ToolStripButton tsbToggleCertAuthenticate;

        private ICertificateControlsHost host;
        private CertificateManagerAdapter managerAdapter;
        private readonly ICertificateStoreCryptographer crypto;

        private readonly Image imgKey;
        private readonly Image imgTrusted;
        private readonly Image imgRejected;
        private readonly Image imgPerson;

        private readonly StringFormat textAlign;
        private ToolTipControlInfo lastTooltip;
        private List<Certificate> certList;
        private Utility.GridLayoutSerializer certGridSerializer;
        private DateTime lastChangeTime;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ToolStrip certToolStrip;
        protected System.Windows.Forms.ToolStripButton tsbTrustCert;
        protected System.Windows.Forms.ToolStripButton tsbUntrustCert;
        protected DevExpress.XtraGrid.GridControl gridControlCerts;
        protected DevExpress.XtraGrid.Views.Grid.GridView gridViewCerts;
        protected DevExpress.XtraGrid.Columns.GridColumn colCertName;
        protected DevExpress.XtraGrid.Columns.GridColumn colCertOrganization;
        protected DevExpress.XtraGrid.Columns.GridColumn colCertLocality;
        protected DevExpress.XtraGrid.Columns.GridColumn colCertProvince;
        protected DevExpress.XtraGrid.Columns.GridColumn colCertCountry;
        protected DevExpress.XtraGrid.Columns.GridColumn colIssuedBy;
        protected DevExpress.XtraGrid.Columns.GridColumn colIssueDate;
        protected DevExpress.XtraGrid.Columns.GridColumn colExpDate;
        protected DevExpress.XtraGrid.Columns.GridColumn colAlgorithm;
        protected DevExpress.XtraGrid.Columns.GridColumn colThumbprint;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repItemUsedByViewer;
        protected System.Windows.Forms.ToolStripButton tsbAddCert;
        protected System.Windows.Forms.ToolStripButton tsbGenerateCert;
        protected System.Windows.Forms.ToolStripButton tsbExportCert;
        protected System.Windows.Forms.ToolStripButton tsbRemoveCert;
        protected DevExpress.XtraGrid.Columns.GridColumn colProps;
        protected DevExpress.XtraGrid.Columns.GridColumn colUri;
        protected DevExpress.XtraGrid.Columns.GridColumn colIpAddresses;
        protected DevExpress.XtraGrid.Columns.GridColumn colDnsNames;
        protected DevExpress.XtraGrid.Columns.GridColumn colUsedBy;
        protected System.Windows.Forms.ToolStripButton tsbCertDetails;
        protected System.Windows.Forms.ToolStripSeparator tssCert1;
        protected System.Windows.Forms.ToolStripSeparator tssCert2;
        private DevExpress.Utils.ToolTipController toolTipController;
        private System.Windows.Forms.Timer extUpdTimer;

        public CertificatesGrid()
        {
            this.crypto = CertificateStoreSerializer.Crypt;

            this.ExpirationThreshold = TimeSpan.FromDays(30);

            this.InitializeComponent();

            this.colCertCountry.Visible = false;
            this.colCertLocality.Visible = false;
            this.colCertProvince.Visible = false;
            this.colCertOrganization.Visible = false;
            this.colIssueDate.Visible = false;
            this.colAlgorithm.Visible = false;
            this.colThumbprint.Visible = false;

            this.colIpAddresses.Visible = false;
            this.colDnsNames.Visible = false;

            this.tsbAddCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreAdd;
            this.tsbGenerateCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreCreate;
            this.tsbExportCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreExport;
            this.tsbRemoveCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreRemove;
            this.tsbTrustCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreTrust;
            this.tsbUntrustCert.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreUntrust;
            this.tsbCertDetails.ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreShowDetails;

            this.imgKey = qualelia.Icons.Gui.All.Images.KeyFilledOrange(16);
            this.imgTrusted = qualelia.Icons.Gui.All.Images.ShieldGreenOk(16);
            this.imgRejected = qualelia.Icons.Gui.All.Images.ShieldRedWrong(16);
            this.imgPerson = qualelia.Icons.Gui.All.Images.UserPersonSingle(16);

            this.tsbAddCert.Image = qualelia.Icons.Gui.Standard.Images.Plus(16);
            this.tsbExportCert.Image = qualelia.Icons.Gui.Standard.Images.Export(16);
            this.tsbTrustCert.Image = qualelia.Icons.Gui.All.Images.ShieldGreenOk(16);
            this.tsbUntrustCert.Image = qualelia.Icons.Gui.All.Images.ShieldRedWrong(16);
            this.tsbGenerateCert.Image = qualelia.Icons.Gui.All.Images.Certificate(16);
            this.tsbRemoveCert.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
            this.tsbCertDetails.Image = qualelia.Icons.Gui.Standard.Images.Info(16);

            this.textAlign = new System.Drawing.StringFormat() { Alignment = System.Drawing.StringAlignment.Center };

            this.AfterInitializeComponent();
        }

        public event EventHandler CertificateChanged;

        public TimeSpan ExpirationThreshold { get; set; }

        public Certificate Selected
        {
            get
            {
                int[] selRows = this.gridViewCerts.GetSelectedRows();
                if (selRows == null || selRows.Length == 0 || selRows[0] == -1)
                    return null;

                return this.gridViewCerts.GetRow(selRows[0]) as Certificate;
            }

            set
            {
                this.gridViewCerts.FocusedRowHandle = value == null
                    ? -1
                    : this.certList.FindIndex(el => el.Thumbprint == value.Thumbprint);
            }
        }

        private bool IsReadOnly => this.host == null || this.host.IsReadOnly;

        private void OnCertificateChanged()
        {
            this.CertificateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetControlsHost(ICertificateControlsHost host)
        {
            this.host = host;
            this.managerAdapter = new CertificateManagerAdapter(host?.CertificateManagerProxy);
        }

        public void LoadGrid(int updIntervalS = 0)
        {
            if (this.managerAdapter.ManagerProxy == null)
                return;

            string gridName = this.managerAdapter.ManagerProxy.ApplicationName + "_Certificates";
            if (this.certGridSerializer != null && this.certGridSerializer.GridName != gridName)
            {
                this.certGridSerializer.Close();
                this.certGridSerializer = null;
            }

            if (this.certGridSerializer == null)
                this.certGridSerializer = new Utility.GridLayoutSerializer(this.gridViewCerts, gridName, 1, this.host);
            else
                this.certGridSerializer.LoadLayout();

            var certs = this.GetCertificates();
            this.OnCertificateChanged();

            this.UpdateTrustedCertificates(certs);

            this.UpdateToolstrip();

            if (this.managerAdapter.IsFeatureSupported(CertificateManagerFeature.GetLastChangeTime, out var errMsg))
            {
                if (updIntervalS == 0)
                {
                    this.extUpdTimer.Stop();
                }
                else
                {
                    this.extUpdTimer.Interval = updIntervalS * 1000;
                    this.extUpdTimer.Start();
                }
            }
        }

        public void UnloadGrid()
        {
            this.extUpdTimer.Stop();
        }

        private void OnExtUpdTimer_Tick(object sender, EventArgs e)
        {
            if (!this.UpdateLastChangeTime())
                return;

            var selection = this.Selected;
            var certs = this.GetCertificates();

            this.UpdateTrustedCertificates(certs);
            this.Selected = selection;
            this.UpdateToolstrip();
        }

        private bool UpdateLastChangeTime()
        {
            var lastChangeTime0 = this.lastChangeTime;

            if (!this.managerAdapter.GetLastChangeTime(out var errMsg, out this.lastChangeTime))
                return false;

            if (this.lastChangeTime == default(DateTime))
                return false;

            if (lastChangeTime0 == this.lastChangeTime)
                return false;

            return true;
        }

        private void UpdateToolstrip()
        {
            var bSelected = this.Selected != null;

            this.managerAdapter.GetSupportedFeatures(out var features, out var errMsg);

            UpdateToolstripButton(this.tsbAddCert, !this.IsReadOnly && IsFeatureSupported(CertificateManagerFeature.AddCertificate, features));
            UpdateToolstripButton(this.tsbGenerateCert, !this.IsReadOnly && IsFeatureSupported(CertificateManagerFeature.GenerateCertificate, features));
            UpdateToolstripButton(this.tsbExportCert, bSelected && IsFeatureSupported(CertificateManagerFeature.ExportCertificate, features));
            UpdateToolstripButton(this.tsbRemoveCert, !this.IsReadOnly && bSelected && IsFeatureSupported(CertificateManagerFeature.RemoveCertificate, features));
            UpdateToolstripButton(this.tsbCertDetails, bSelected);

            var bEdit = !this.IsReadOnly && bSelected && IsFeatureSupported(CertificateManagerFeature.EditCertificate, features);
            UpdateToolstripButton(this.tsbTrustCert, bEdit);
            UpdateToolstripButton(this.tsbUntrustCert, bEdit);
            UpdateToolstripButton(this.tsbToggleCertAuthenticate, bEdit);
        }

        private static bool IsFeatureSupported(CertificateManagerFeature feat, CertificateManagerFeature[] supFeats)
        {
            return supFeats != null
                && Array.IndexOf(supFeats, feat) != -1;
        }

        private static void UpdateToolstripButton(ToolStripItem ts, bool bEnabled)
        {
            if (ts != null)
                ts.Enabled = bEnabled;
        }

        private List<Certificate> GetCertificates()
        {
            _ = this.UpdateLastChangeTime();

            if (!this.managerAdapter.GetCertificates(out var errMsg, out var certs))
            {
                if (!String.IsNullOrEmpty(errMsg))
                    this.host.Logger?.LogDebug("Error retrieving certificates: " + errMsg);

                return null;
            }

            return certs;
        }

        protected virtual void AfterInitializeComponent()
        {
            // trusted cert grid
            this.certToolStrip.Items.Add(new ToolStripSeparator());

            this.tsbToggleCertAuthenticate = new ToolStripButton(this.imgPerson)
            {
                ToolTipText = qualelia.CertificateStore.Forms.Properties.Resources.CertStoreToggleCertAuthenticate,
                Enabled = !this.IsReadOnly
            };
            this.tsbToggleCertAuthenticate.Click += this.OnToggleCertAuthenticate;

            this.certToolStrip.Items.Add(this.tsbToggleCertAuthenticate);
        }

        private void AddExtraTooltipInfo(Certificate cert, ref string toolTip)
        {
            if (cert == null || cert.Cert == null)
                return;
            var now = DateTime.UtcNow;

            if (now < cert.Cert.NotBefore || cert.Cert.NotAfter < now)
            {
                // The certificate is not valid yet or anymore
                toolTip = qualelia.CertificateStore.Forms.Properties.Resources.CertificateExpiredOrNotYetValid;
            }
            else if (cert.Cert.NotAfter < now + this.ExpirationThreshold)
            {
                // The certificate will expire in next days
                toolTip = String.Format(
                    qualelia.CertificateStore.Forms.Properties.Resources.CertificateWillExpireSoon,
                    (int)(cert.Cert.NotAfter - now).TotalDays);
            }
            else
            {
                var lines = new List<string>() { toolTip };
                if ((cert.Permissions & CertificatePermissions.ApplicationCredentials)
                     == CertificatePermissions.ApplicationCredentials)
                {
                    lines.Add(qualelia.CertificateStore.Forms.Properties.Resources.CertificateIsAuthentication);
                }

                toolTip = String.Join("; ", lines);
            }
        }

        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != this.gridControlCerts)
                return;

            var view = this.gridControlCerts.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null)
                return;

            // do not use IsValidRowHandle: it might return true in corners of a grid, which do not belong to any column
            var hi = view.CalcHitInfo(e.ControlMousePosition);
            if (hi.InRowCell)
            {
                if (hi.Column != this.colProps)
                    return;

                // make sure the tooltip persists until moving to another cell even when the mouse is not moving!
                // so show the same tooltip on the same row (even when mouse moves within the row).
                if (this.toolTipLastRowHandle != hi.RowHandle)
                {
                    this.toolTipLastRowHandle = hi.RowHandle;
                    string toolTip = null;
                    var cert = view.GetRow(this.toolTipLastRowHandle) as Certificate;
                    if (cert != null)
                    {
                        toolTip = (cert.Trusted)
                            ? qualelia.CertificateStore.Forms.Properties.Resources.CertificateIsTrusted
                            : qualelia.CertificateStore.Forms.Properties.Resources.CertificateIsRejected;

                        if (cert.HasPrivateKey)
                        {
                            toolTip += "; " + qualelia.CertificateStore.Forms.Properties.Resources.CertificateHasPrivateKey;
                        }

                        this.AddExtraTooltipInfo(cert, ref toolTip);
                    }

                    var motModeThingy = hi.HitTest.ToString() + hi.RowHandle.ToString();
                    if (!String.IsNullOrEmpty(toolTip))
                    {
                        this.lastTooltip = new ToolTipControlInfo(motModeThingy, toolTip);
                    }
                    else
                    {
                        this.lastTooltip = null;
                    }
                }

                if (this.lastTooltip != null)
                {
                    e.Info = this.lastTooltip;
                }
            }
        }

        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
                return;

            var cert = view.GetRow(e.RowHandle) as Certificate;
            if (cert == null)
                return;

            var x509 = cert.Cert;
            if (x509 == null)
                return;

            e.Appearance.ForeColor = SystemColors.WindowText;

            var utcNow = DateTime.UtcNow;
            var invalidDueToTime = utcNow < x509.NotBefore;
            var expired = x509.NotAfter < utcNow;
            var expiresSoon = x509.NotAfter < utcNow + this.ExpirationThreshold;

            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;

            if (e.Column == this.colCertName)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.SubjectDN, X509Name.CN);
            }
            else if (e.Column == this.colCertOrganization)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.SubjectDN, X509Name.O);
            }
            else if (e.Column == this.colCertLocality)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.SubjectDN, X509Name.L);
            }
            else if (e.Column == this.colCertProvince)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.SubjectDN, X509Name.ST);
            }
            else if (e.Column == this.colCertCountry)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.SubjectDN, X509Name.C);
            }
            else if (e.Column == this.colIssuedBy)
            {
                e.DisplayText = Certificate.GetCertificateAttribute(x509.IssuerDN, X509Name.CN);
            }
            else if (e.Column == this.colIssueDate)
            {
                e.DisplayText = x509.NotBefore.ToLocalTime().ToString();
                if (invalidDueToTime)
                {
                    e.Appearance.ForeColor = Color.Red;
                }

                e.Appearance.Options.UseForeColor = invalidDueToTime;
            }
            else if (e.Column == this.colExpDate)
            {
                e.DisplayText = x509.NotAfter.ToLocalTime().ToString();

                if (expired)
                    e.Appearance.ForeColor = Color.Red;
                else if (expiresSoon)
                    e.Appearance.ForeColor = Color.Orange;

                e.Appearance.Options.UseForeColor = expired | expiresSoon;
            }
            else if (e.Column == this.colAlgorithm)
            {
                e.DisplayText = x509.SigAlgName;
            }
            else if (e.Column == this.colThumbprint)
            {
                e.DisplayText = cert.Thumbprint;
            }
            else if (e.Column == this.colProps)
            {
                int nr_icons_2_draw = 1;
                int nr_icons_max_per_line = Math.Min((e.Bounds.Width + 4) / (16 + 4), 4);

                if (cert.HasPrivateKey)
                    nr_icons_2_draw++;
                if (expired | invalidDueToTime)
                {
                    nr_icons_2_draw++;
                }

                var iconsExtra = GetExtraIcons(cert);
                if (iconsExtra != null)
                    nr_icons_2_draw += iconsExtra.Length;

                const int imgWidth = 16;
                int totalWidth = (nr_icons_max_per_line * imgWidth) + ((nr_icons_max_per_line - 1) * imgGapPix);

                var point = new Point(e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + ((e.Bounds.Height / 2) - 8));
                if (nr_icons_2_draw > nr_icons_max_per_line)
                {
                    // just print a "..." if we have to much icons for this cell
                    e.Graphics.DrawString(
                        "...",
                        e.Appearance.Font,
                        SystemBrushes.ActiveCaptionText,
                        point,
                        this.textAlign);
                }
                else
                {
                    point.Offset(-totalWidth / 2, 0);

                    float factor = Math.Min(e.Bounds.Height / (float)imgWidth, 1);
                    int width = (int)Math.Floor(imgWidth * factor);
                    int height = (int)Math.Floor(imgWidth * factor);

                    // now all printed icons will be painted with the correct 'width' and 'height' values set above.
                    // We have to do it, because if we use @RowAutoHeight option of GridView and the cell height is dynamically
                    // adjusted according to string length, it will auto increase its height over some value (for my case its 21)
                    // even if you use larger image than 21 pixel, not using 'width' and 'height' values above, but using
                    // the original image size. The images will stretch to more than 'width' value.
                    int nr_icons_drawn = 0;

                    // draw invalid date first
                    if (expired | invalidDueToTime)
                    {
                        e.Graphics.DrawImage(qualelia.Icons.Gui.All.Images.WarningYellowFilled(16), point.X + (20 * nr_icons_drawn), point.Y, width, height);
                        nr_icons_drawn++;
                    }

                    e.Graphics.DrawImage(cert.Trusted ? this.imgTrusted : this.imgRejected, point.X + (20 * nr_icons_drawn), point.Y, width, height);
                    nr_icons_drawn++;
                    if (cert.HasPrivateKey)
                    {
                        e.Graphics.DrawImage(this.imgKey, point.X + (20 * nr_icons_drawn), point.Y, width, height);
                    }

                    nr_icons_drawn++;
                    if (iconsExtra != null)
                    {
                        foreach (var img in iconsExtra)
                        {
                            if (img != null)
                                e.Graphics.DrawImage(img, point.X + (20 * nr_icons_drawn), point.Y, width, height);

                            nr_icons_drawn++;
                        }
                    }
                }

                e.Handled = true;
            }
        }

        private Image[] GetExtraIcons(Certificate cert)
        {
            if (cert == null || cert.Cert == null)
                return null;

            var lstImgs = new List<Image>();

            if ((cert.Permissions & CertificatePermissions.ApplicationCredentials)
                == CertificatePermissions.ApplicationCredentials)
            {
                lstImgs.Add(this.imgPerson);
            }
            else
            {
                lstImgs.Add(null);
            }

            return lstImgs.ToArray();
        }

        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (!(sender is GridView))
                return;

            this.UpdateToolstrip();
        }

        private void UpdateTrustedCertificates(List<Certificate> certs)
        {
            if (certs == null)
                return;

            var visuals = this.host.CertificateInfoRoot?.GetAllCertInfos();
            foreach (var cert in certs)
            {
                try
                {
                    string thumbpr = cert.Thumbprint;

                    var allUse = new List<CertificateInfoDisplayName>();

                    if (visuals != null)
                    {
                        foreach (ICertificateInfo visual in visuals)
                        {
                            if (visual.Thumbprint != thumbpr)
                                continue;
                            if (visual is ICertificateInfo2 v2)
                                allUse.Add(v2.CertDisplayName);
                            else
                                allUse.Add(new CertificateInfoDisplayName(visual.DisplayName, false));
                        }
                    }

                    if (this.managerAdapter.GetCertificateUsage(
                        new CertificateUsageArgs(thumbpr, this.host.UsageCategories),
                        out _,
                        out var serverUse))
                    {
                        if (serverUse != null)
                            allUse.AddRange(serverUse);
                    }

                    var strUse = new List<string>();
                    foreach (var use in allUse.Distinct())
                    {
                        if (String.IsNullOrEmpty(use.Name))
                            continue;
                        if (use.IsId)
                        {
                            var str = this.host.LocalizeDisplayName(use.Name);
                            if (!String.IsNullOrEmpty(str))
                            {
                                strUse.Add(str.Trim());
                                continue;
                            }
                        }

                        strUse.Add(use.Name.Trim());
                    }

                    strUse.Sort();

                    cert.UsedBy = string.Join("\r\n", strUse);
                }
                catch
                {
                    // ignored
                }
            }

            this.certList = certs;
            this.gridControlCerts.DataSource = this.certList;
            this.gridControlCerts.RefreshDataSource();

            this.toolTipLastRowHandle = -1; // to update tooltip on next tooltip request
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            Point pt = this.gridControlCerts.PointToClient(Cursor.Position);
            var hi = this.gridViewCerts.CalcHitInfo(pt);
            if (!hi.IsValid || !hi.InRow)
                return;

            var cert = this.gridViewCerts.GetRow(hi.RowHandle) as Certificate;
            if (cert == null)
                return;

            if (hi.Column == this.colUsedBy)
            {
                if (String.IsNullOrEmpty(cert.UsedBy))
                    return;

                var lines = cert.UsedBy.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                var line = lines[0];
                if (hi.Column == this.colUsedBy && hi.InRowCell && lines.Length > 1)
                {
                    var gridInfo = this.gridViewCerts.GetViewInfo() as GridViewInfo;
                    var cellInfo = gridInfo?.GetGridCellInfo(hi);
                    if (cellInfo != null)
                    {
                        float h = 0;
                        var heights = new float[lines.Length];
                        using (var gr = this.gridControlCerts.CreateGraphics())
                        {
                            for (int i = 0; i < lines.Length; i++)
                            {
                                float height = gr.MeasureString(lines[i], cellInfo.Editor.Appearance.Font, cellInfo.Bounds.Width).Height;
                                h += height;
                                heights[i] = height;
                            }
                        }

                        float y = cellInfo.Bounds.Y + (cellInfo.Bounds.Height / 2f) - (h / 2f);
                        if (y < cellInfo.Bounds.Y)
                            y = cellInfo.Bounds.Y;

                        var idx = 0;
                        foreach (float height in heights)
                        {
                            if (pt.Y < y + height)
                                break;
                            idx++;
                            y = y + height;
                        }

                        line = lines[Math.Min(idx, lines.Length - 1)];
                    }
                }

                if (String.IsNullOrEmpty(line))
                    return;

                this.host.JumpToCertificateInfoNode(line);
            }
            else
            {
                using (var dlg = new brameDex.Forms.CertificateInfoForm())
                {
                    dlg.LoadData(cert, this.certList, this.ExpirationThreshold);
                    dlg.ShowDialog();
                }
            }
        }

        private void OnAddCertificate(object sender, EventArgs e)
        {
            if (this.IsReadOnly)
                return;

            string errMsg = null;

            try
            {
                if (!this.managerAdapter.IsFeatureSupported(CertificateManagerFeature.AddCertificate, out errMsg))
                    return;

                string filePath = null;
                using (var dlg = new OpenFileDialog())
                {
                    dlg.CheckFileExists = true;
                    dlg.Filter = qualelia.CertificateStore.Forms.Properties.Resources.OpenCertDialogFilter;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        filePath = dlg.FileName;
                }

                if (String.IsNullOrEmpty(filePath))
                    return;

                if (!this.managerAdapter.UploadFile(filePath, out errMsg))
                    return;

                var addArgs = new AddCertificateArgs(filePath, null);
                if (!this.managerAdapter.AddCertificate(addArgs, out errMsg, out var addResult))
                    return;

                if (!addResult.Success && addResult.PasswordRequired)
                {
                    using (var pwdDlg = new CertificatesEnterPasswordForm())
                    {
                        if (pwdDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            addArgs.Password = pwdDlg.Password;
                            if (!this.managerAdapter.AddCertificate(addArgs, out errMsg, out addResult))
                                return;
                        }
                        else
                        {
                            addArgs.CleanupOnly = true;
                            _ = this.managerAdapter.AddCertificate(addArgs, out errMsg, out _);

                            return;
                        }
                    }
                }

                if (!addResult.Success)
                {
                    errMsg = addResult.ErrorMsg;
                    return;
                }

                int nrDup = addResult.DuplicateThumbprints?.Count ?? 0;
                if (nrDup > 0)
                {
                    MessageBox.Show(
                        this.host.Instance,
                        String.Format(
                            nrDup == 1
                                ? qualelia.CertificateStore.Forms.Properties.Resources.CertAlreadyPresentSingle
                                : qualelia.CertificateStore.Forms.Properties.Resources.CertAlreadyPresentMultiple,
                            String.Join("\r\n", addResult.DuplicateThumbprints)),
                        qualelia.CertificateStore.Forms.Properties.Resources.AddCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                var certs = this.GetCertificates();

                this.UpdateTrustedCertificates(certs);

                string firstThumbPr = addResult.Thumbprints?.FirstOrDefault();
                foreach (var cert in certs)
                {
                    if (cert.Thumbprint == firstThumbPr)
                    {
                        var index = this.gridViewCerts.FindRow(cert);
                        this.gridViewCerts.FocusedRowHandle = index;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(
                        this.host.Instance,
                        String.Format(qualelia.CertificateStore.Forms.Properties.Resources.AddCertificateAddFailed, errMsg),
                        qualelia.CertificateStore.Forms.Properties.Resources.AddCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        private void OnExportCertificate(object sender, EventArgs e)
        {
            var cert = this.Selected;
            if (cert == null)
                return;

            string errMsg = null;
            try
            {
                if (cert.Cert == null)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.CertificateInvalidData;
                    return;
                }

                if (!this.managerAdapter.IsFeatureSupported(CertificateManagerFeature.ExportCertificate, out errMsg))
                    return;

                if (!this.managerAdapter.ExportCertificate(
                    new ExportCertificateArgs(cert.Thumbprint, null, default(CertificateFormat), true, true),
                    out errMsg,
                    out var exportState))
                {
                    return;
                }

                if (!exportState.HasValue)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.Unknown;
                    return;
                }

                ExportCertificateArgs exportArgs = null;
                CertificateExportState? exportState2;
                if (exportState.HasValue)
                    switch (exportState.GetValueOrDefault())
                    {
                        case CertificateExportState.MissingPrivateKeyExportNotAllowed:
                            if (MessageBox.Show(
                                this.host.Instance,
                                String.Format(
                                    qualelia.CertificateStore.Forms.Properties.Resources.CertExportPrivateKeyNoPassword),
                                qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                exportArgs = new ExportCertificateArgs(
                                    cert.Thumbprint,
                                    null,
                                    default(CertificateFormat),
                                    false,
                                    false);
                            }
                            else
                            {
                                return;
                            }

                            break;

                        case CertificateExportState.MissingPrivateKeyExportAllowed:
                            if (DialogResult.Yes == MessageBox.Show(
                                    this.host.Instance,
                                    qualelia.CertificateStore.Forms.Properties.Resources.CertExportPrivateKeyQuestion,
                                    qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question))
                            {
                                using (var pwdDlg = new CertificatesEnterPasswordForm(CertificatesEnterPasswordMode.ForExportWithNewPassword))
                                {
                                    if (pwdDlg.ShowDialog(this) == DialogResult.OK)
                                    {
                                        exportArgs = new ExportCertificateArgs(
                                            cert.Thumbprint,
                                            pwdDlg.Password,
                                            default(CertificateFormat),
                                            true,
                                            false,
                                            this.crypto);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                exportArgs = new ExportCertificateArgs(cert.Thumbprint, null, default(CertificateFormat), false, false);
                            }

                            break;

                        case CertificateExportState.PendingDownload:
                            exportArgs = new ExportCertificateArgs(
                                cert.Thumbprint,
                                null,
                                default(CertificateFormat),
                                false,
                                false);
                            break;
                    }

                if (exportArgs == null)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.Unknown;
                    return;
                }

                string outputPath = null;
                using (var dlg = new SaveFileDialog())
                {
                    dlg.AddExtension = true;
                    dlg.Filter = exportArgs.IncludePrivateKey
                        ? qualelia.CertificateStore.Forms.Properties.Resources.CertDialogFilterPfx
                        : qualelia.CertificateStore.Forms.Properties.Resources.SaveCertDialogFilter;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;

                    outputPath = dlg.FileName;
                }

                if (String.IsNullOrEmpty(outputPath))
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.InvalidOutputPath;
                    return;
                }

                var ext = System.IO.Path.GetExtension(outputPath).ToUpperInvariant();
                if (ext == ".P12" || ext == ".PFX")
                    exportArgs.Format = CertificateFormat.Pkcs12;
                else if (ext == ".CRT" || ext == ".PEM")
                    exportArgs.Format = CertificateFormat.Pem;
                else if (ext == ".DER" || ext == ".CER")
                    exportArgs.Format = CertificateFormat.Der;

                if (!this.managerAdapter.ExportCertificate(exportArgs, out errMsg, out exportState2))
                {
                    return;
                }

                if (!exportState2.HasValue)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.Unknown;
                    return;
                }

                switch (exportState2.GetValueOrDefault())
                {
                    case CertificateExportState.PendingDownload:
                    case CertificateExportState.PendingDownloadPartial:
                        // -> causes trying to download the exported file
                        break;

                    case CertificateExportState.Failed:
                    case CertificateExportState.CertificateNotFound:
                    case CertificateExportState.FileNotCreated:
                        MessageBox.Show(
                            this.host.Instance,
                            String.Format(
                                qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateFailed,
                                qualelia.CertificateStore.Forms.Properties.Resources.Unknown),
                            qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;

                    case CertificateExportState.PasswordIncorrect:
                        MessageBox.Show(
                            this.host.Instance,
                            qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateIncorrectPassword,
                            qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;

                    default:
                        errMsg = qualelia.CertificateStore.Forms.Properties.Resources.Unknown;
                        return;
                }

                if (!this.managerAdapter.DownloadFile(exportArgs.IncludePrivateKey ? "PFX" : "CER", out var fileName, out errMsg))
                {
                    return;
                }

                if (String.IsNullOrEmpty(fileName))
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.NoFileLoaded;
                    return;
                }

                try
                {
                    System.IO.File.Copy(fileName, outputPath, true);
                    System.IO.File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    errMsg = ex.Message;
                    return;
                }

                MessageBox.Show(
                    this.host.Instance,
                    qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateSuccess,
                    qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(
                        this.host.Instance,
                        String.Format(qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateFailed, errMsg),
                        qualelia.CertificateStore.Forms.Properties.Resources.ExportCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        private void OnGenerateCertificate(object sender, EventArgs e)
        {
            if (this.IsReadOnly)
                return;

            try
            {
                var cert = GenerateCertificate(this.managerAdapter);
                if (cert == null)
                    return;

                {
                    var certs = this.GetCertificates();

                    this.UpdateTrustedCertificates(certs);
                    this.OnCertificateChanged();

                    foreach (var cert2 in certs)
                    {
                        if (cert2.Thumbprint == cert.Thumbprint)
                        {
                            var index = this.gridViewCerts.FindRow(cert2);
                            this.gridViewCerts.FocusedRowHandle = index;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this.host.Instance,
                    String.Format(
                        qualelia.CertificateStore.Forms.Properties.Resources.GenerateCertificateFailed,
                        ex.Message),
                    qualelia.CertificateStore.Forms.Properties.Resources.GenerateCertificateCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        internal static Certificate GenerateCertificate(CertificateManagerAdapter managerAdapter)
        {
            if (!managerAdapter.IsFeatureSupported(CertificateManagerFeature.GenerateCertificate, out var errMsg))
                throw new CertificateStoreException(errMsg);

            bool bAdvLoaded = managerAdapter.IsFeatureSupported(
                CertificateManagerFeature.ExtendedGenerationParams,
                out _);

            GenerateCertificateArgs args = null;
            if (bAdvLoaded)
                managerAdapter.GetDefaultGenerationParams(out _, out args);

            if (args == null)
            {
                var host = managerAdapter.ManagerProxy.ManagerHostname;
                if (string.Equals(host, "localhost", StringComparison.InvariantCultureIgnoreCase))
                {
                    try
                    {
                        host = System.Net.Dns.GetHostName();
                    }
                    catch
                    {
                        // no need to echo an exception
                    }
                }

                string appName = managerAdapter.ManagerProxy.ApplicationName;
                if (String.IsNullOrEmpty(appName))
                    appName = "qualelia";

                args = new GenerateCertificateArgs
                {
                    CertificateName = appName + "@" + host,
                    ApplicationName = appName,
                    ApplicationUri = GenerateCertificateArgs.GetDefaultApplicationUri(host, appName),
                    Lifetime = 120,
                    Algorithm = HashAlgorithm.Sha256,
                    KeySize = 2048,
                };
            }

            using (var dlg = new CertificatesGenerateForm())
            {
                dlg.ShowAdvancedFeatures(bAdvLoaded);
                dlg.LoadDataSource(args);
                if (dlg.ShowDialog() == DialogResult.OK)
                    dlg.ApplySettings(args);
                else
                    return null;
            }

            if (!managerAdapter.GenerateCertificate(args, out errMsg, out var cert))
                throw new CertificateStoreException(errMsg);

            return cert;
        }

        private void OnRemoveCertificate(object sender, EventArgs e)
        {
            var cert = this.Selected;
            int[] selRows = this.gridViewCerts.GetSelectedRows();
            if (selRows != null && selRows.Length != 0 && selRows[0] != -1)
            {
                cert = this.gridViewCerts.GetRow(selRows[0]) as Certificate;
            }

            if (cert == null)
            {
                this.OnCertificateChanged();
                return;
            }

            string errMsg = null;
            try
            {
                if (cert.Cert == null)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.CertificateInvalidData;
                    this.OnCertificateChanged();
                    return;
                }

                var dlgRes = MessageBox.Show(
                    this.host.Instance,
                    qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateConfirm,
                    qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (dlgRes != DialogResult.Yes)
                    return;

                if (!this.managerAdapter.IsFeatureSupported(CertificateManagerFeature.RemoveCertificate, out errMsg))
                {
                    this.OnCertificateChanged();
                    return;
                }

                if (!this.managerAdapter.RemoveCertificate(cert.Thumbprint, out errMsg, out var remRes))
                    return;

                if (!remRes)
                {
                    MessageBox.Show(
                        this.host.Instance,
                        qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateRemFailed,
                        qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    var certs = this.GetCertificates();
                    this.UpdateTrustedCertificates(certs);

                    this.gridViewCerts.FocusedRowHandle = selRows[0] - 1;
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(
                        this.host.Instance,
                        qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateRemFailed + " " + errMsg,
                        qualelia.CertificateStore.Forms.Properties.Resources.RemoveCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        private void OnShowCertDetails(object sender, EventArgs e)
        {
            var cert = this.Selected;
            if (cert == null)
                return;

            using (var dlg = new brameDex.Forms.CertificateInfoForm())
            {
                dlg.LoadData(cert, this.certList, this.ExpirationThreshold);
                dlg.ShowDialog();
            }
        }

        private void OnTrustCertificate(object sender, EventArgs e)
        {
            this.SetCertificateTrust(true);
            this.OnCertificateChanged();
        }

        private void OnRejectCertificate(object sender, EventArgs e)
        {
            this.SetCertificateTrust(false);
            this.OnCertificateChanged();
        }

        private void SetCertificateTrust(bool bTrust)
        {
            if (this.IsReadOnly)
                return;

            var cert = this.Selected;
            int[] selRows = this.gridViewCerts.GetSelectedRows();
            if (selRows != null && selRows.Length != 0 && selRows[0] != -1)
            {
                cert = this.gridViewCerts.GetRow(selRows[0]) as Certificate;
            }

            if (cert == null)
                return;

            string errMsg = null;
            try
            {
                if (cert.Cert == null)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.CertificateInvalidData;
                    return;
                }

                if (!this.managerAdapter.IsFeatureSupported(CertificateManagerFeature.EditCertificate, out errMsg))
                {
                    return;
                }

                if (!this.managerAdapter.EditCertificate(
                    new EditCertificateArgs(cert.Thumbprint, bTrust),
                    out errMsg,
                    out bool editRes))
                {
                    return;
                }

                if (!editRes)
                {
                    errMsg = qualelia.CertificateStore.Forms.Properties.Resources.Unknown;
                    return;
                }

                var certs = this.GetCertificates();
                this.UpdateTrustedCertificates(certs);

                this.gridViewCerts.FocusedRowHandle = selRows[0];
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(
                        this.host.Instance,
                        (bTrust
                             ? qualelia.CertificateStore.Forms.Properties.Resources.TrustCertificateFailed
                             : qualelia.CertificateStore.Forms.Properties.Resources.RejectCertificateFailed) + " " + errMsg,
                        bTrust
                            ? qualelia.CertificateStore.Forms.Properties.Resources.TrustCertificateCaption
                            : qualelia.CertificateStore.Forms.Properties.Resources.RejectCertificateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        internal static void AllowAuthenticationForCertificate(
            CertificateManagerAdapter managerAdapter,
            Certificate certificate)
        {
            if (certificate.Cert == null)
                throw new CertificateStoreException(
                    qualelia.CertificateStore.Forms.Properties.Resources.CertificateInvalidData);
            if (!managerAdapter.IsFeatureSupported(CertificateManagerFeature.EditCertificate, out var errMsg))
                throw new CertificateStoreException(errMsg);
            var newPermissions = certificate.Permissions ^ CertificatePermissions.ApplicationCredentials;
            if (!managerAdapter.EditCertificate(new EditCertificateArgs(certificate.Thumbprint, newPermissions), out errMsg, out var success))
                throw new CertificateStoreException(errMsg);
            if (!success)
                throw new CertificateStoreException(qualelia.CertificateStore.Forms.Properties.Resources.Unknown);
        }

        protected virtual void OnToggleCertAuthenticate(object sender, EventArgs e)
        {
            if (this.IsReadOnly)
                return;
            var cert = this.Selected;
            int[] selRows = this.gridViewCerts.GetSelectedRows();
            if (selRows != null && selRows.Length != 0 && selRows[0] != -1)
            {
                cert = this.gridViewCerts.GetRow(selRows[0]) as Certificate;
            }

            if (cert == null)
                return;

            string errMsg = null;
            try
            {
                CertificatesGrid.AllowAuthenticationForCertificate(this.managerAdapter, cert);

                var certs = this.GetCertificates();
                this.UpdateTrustedCertificates(certs);

                this.gridViewCerts.FocusedRowHandle = selRows[0];
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (!String.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(
                        this.host.Instance,
                        qualelia.CertificateStore.Forms.Properties.Resources.ToggleCertAuthenticateFailed
                        + " "
                        + errMsg,
                        qualelia.CertificateStore.Forms.Properties.Resources.ToggleCertAuthenticateCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificatesGrid));
            this.certToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbAddCert = new System.Windows.Forms.ToolStripButton();
            this.tsbGenerateCert = new System.Windows.Forms.ToolStripButton();
            this.tsbExportCert = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveCert = new System.Windows.Forms.ToolStripButton();
            this.tssCert1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCertDetails = new System.Windows.Forms.ToolStripButton();
            this.tssCert2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTrustCert = new System.Windows.Forms.ToolStripButton();
            this.tsbUntrustCert = new System.Windows.Forms.ToolStripButton();
            this.gridControlCerts = new DevExpress.XtraGrid.GridControl();
            this.gridViewCerts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCertName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProps = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCertOrganization = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCertLocality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCertProvince = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCertCountry = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIssuedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIssueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExpDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAlgorithm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colThumbprint = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUsedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemUsedByViewer = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colUri = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAddresses = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDnsNames = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.extUpdTimer = new System.Windows.Forms.Timer(this.components);
            this.certToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridControlCerts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewCerts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repItemUsedByViewer).BeginInit();
            this.SuspendLayout();
            //
            // certToolStrip
            //
            this.certToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsbAddCert,
                this.tsbGenerateCert,
                this.tsbExportCert,
                this.tsbRemoveCert,
                this.tssCert1,
                this.tsbCertDetails,
                this.tssCert2,
                this.tsbTrustCert,
                this.tsbUntrustCert,
            });
            resources.ApplyResources(this.certToolStrip, "certToolStrip");
            this.certToolStrip.Name = "certToolStrip";
            //
            // tsbAddCert
            //
            this.tsbAddCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddCert, "tsbAddCert");
            this.tsbAddCert.Name = "tsbAddCert";
            this.tsbAddCert.Click += new System.EventHandler(this.OnAddCertificate);
            //
            // tsbGenerateCert
            //
            this.tsbGenerateCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbGenerateCert, "tsbGenerateCert");
            this.tsbGenerateCert.Name = "tsbGenerateCert";
            this.tsbGenerateCert.Click += new System.EventHandler(this.OnGenerateCertificate);
            //
            // tsbExportCert
            //
            this.tsbExportCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbExportCert, "tsbExportCert");
            this.tsbExportCert.Name = "tsbExportCert";
            this.tsbExportCert.Click += new System.EventHandler(this.OnExportCertificate);
            //
            // tsbRemoveCert
            //
            this.tsbRemoveCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRemoveCert, "tsbRemoveCert");
            this.tsbRemoveCert.Name = "tsbRemoveCert";
            this.tsbRemoveCert.Click += new System.EventHandler(this.OnRemoveCertificate);
            //
            // tssCert1
            //
            this.tssCert1.Name = "tssCert1";
            resources.ApplyResources(this.tssCert1, "tssCert1");
            //
            // tsbCertDetails
            //
            this.tsbCertDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbCertDetails, "tsbCertDetails");
            this.tsbCertDetails.Name = "tsbCertDetails";
            this.tsbCertDetails.Click += new System.EventHandler(this.OnShowCertDetails);
            //
            // tssCert2
            //
            this.tssCert2.Name = "tssCert2";
            resources.ApplyResources(this.tssCert2, "tssCert2");
            //
            // tsbTrustCert
            //
            this.tsbTrustCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbTrustCert, "tsbTrustCert");
            this.tsbTrustCert.Name = "tsbTrustCert";
            this.tsbTrustCert.Click += new System.EventHandler(this.OnTrustCertificate);
            //
            // tsbUntrustCert
            //
            this.tsbUntrustCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbUntrustCert, "tsbUntrustCert");
            this.tsbUntrustCert.Name = "tsbUntrustCert";
            this.tsbUntrustCert.Click += new System.EventHandler(this.OnRejectCertificate);
            //
            // gridControlCerts
            //
            resources.ApplyResources(this.gridControlCerts, "gridControlCerts");
            this.gridControlCerts.MainView = this.gridViewCerts;
            this.gridControlCerts.Name = "gridControlCerts";
            this.gridControlCerts.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repItemUsedByViewer });
            this.gridControlCerts.ToolTipController = this.toolTipController;
            this.gridControlCerts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewCerts });
            this.gridControlCerts.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            //
            // gridViewCerts
            //
            this.gridViewCerts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
            {
                this.colCertName,
                this.colProps,
                this.colCertOrganization,
                this.colCertLocality,
                this.colCertProvince,
                this.colCertCountry,
                this.colIssuedBy,
                this.colIssueDate,
                this.colExpDate,
                this.colAlgorithm,
                this.colThumbprint,
                this.colUsedBy,
                this.colUri,
                this.colIpAddresses,
                this.colDnsNames,
            });
            this.gridViewCerts.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewCerts.GridControl = this.gridControlCerts;
            this.gridViewCerts.Name = "gridViewCerts";
            this.gridViewCerts.OptionsBehavior.Editable = false;
            this.gridViewCerts.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gridViewCerts.OptionsBehavior.ReadOnly = true;
            this.gridViewCerts.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCerts.OptionsCustomization.AllowFilter = false;
            this.gridViewCerts.OptionsCustomization.AllowGroup = false;
            this.gridViewCerts.OptionsCustomization.AllowRowSizing = true;
            this.gridViewCerts.OptionsCustomization.AllowSort = false;
            this.gridViewCerts.OptionsDetail.AllowZoomDetail = false;
            this.gridViewCerts.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewCerts.OptionsDetail.ShowDetailTabs = false;
            this.gridViewCerts.OptionsDetail.SmartDetailExpand = false;
            this.gridViewCerts.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewCerts.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCerts.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewCerts.OptionsHint.ShowCellHints = false;
            this.gridViewCerts.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewCerts.OptionsMenu.EnableColumnMenu = false;
            this.gridViewCerts.OptionsMenu.EnableFooterMenu = false;
            this.gridViewCerts.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewCerts.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCerts.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewCerts.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewCerts.OptionsView.RowAutoHeight = true;
            this.gridViewCerts.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCerts.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewCerts.OptionsView.ShowGroupPanel = false;
            this.gridViewCerts.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            this.gridViewCerts.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            //
            // colCertName
            //
            resources.ApplyResources(this.colCertName, "colCertName");
            this.colCertName.FieldName = "Subject";
            this.colCertName.Name = "colCertName";
            //
            // colProps
            //
            resources.ApplyResources(this.colProps, "colProps");
            this.colProps.FieldName = "Properties";
            this.colProps.MaxWidth = 100;
            this.colProps.Name = "colProps";
            //
            // colCertOrganization
            //
            resources.ApplyResources(this.colCertOrganization, "colCertOrganization");
            this.colCertOrganization.FieldName = "Organization";
            this.colCertOrganization.Name = "colCertOrganization";
            //
            // colCertLocality
            //
            resources.ApplyResources(this.colCertLocality, "colCertLocality");
            this.colCertLocality.FieldName = "Locality";
            this.colCertLocality.Name = "colCertLocality";
            //
            // colCertProvince
            //
            resources.ApplyResources(this.colCertProvince, "colCertProvince");
            this.colCertProvince.FieldName = "Province";
            this.colCertProvince.Name = "colCertProvince";
            //
            // colCertCountry
            //
            resources.ApplyResources(this.colCertCountry, "colCertCountry");
            this.colCertCountry.FieldName = "Country";
            this.colCertCountry.Name = "colCertCountry";
            //
            // colIssuedBy
            //
            resources.ApplyResources(this.colIssuedBy, "colIssuedBy");
            this.colIssuedBy.FieldName = "Issuer";
            this.colIssuedBy.Name = "colIssuedBy";
            //
            // colIssueDate
            //
            resources.ApplyResources(this.colIssueDate, "colIssueDate");
            this.colIssueDate.FieldName = "NotBefore";
            this.colIssueDate.Name = "colIssueDate";
            //
            // colExpDate
            //
            resources.ApplyResources(this.colExpDate, "colExpDate");
            this.colExpDate.FieldName = "NotAfter";
            this.colExpDate.Name = "colExpDate";
            //
            // colAlgorithm
            //
            resources.ApplyResources(this.colAlgorithm, "colAlgorithm");
            this.colAlgorithm.FieldName = "Algorithm";
            this.colAlgorithm.Name = "colAlgorithm";
            //
            // colThumbprint
            //
            resources.ApplyResources(this.colThumbprint, "colThumbprint");
            this.colThumbprint.FieldName = "Thumbprint";
            this.colThumbprint.Name = "colThumbprint";
            //
            // colUsedBy
            //
            this.colUsedBy.AppearanceCell.Options.UseTextOptions = true;
            this.colUsedBy.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colUsedBy, "colUsedBy");
            this.colUsedBy.ColumnEdit = this.repItemUsedByViewer;
            this.colUsedBy.FieldName = "UsedBy";
            this.colUsedBy.Name = "colUsedBy";
            //
            // repItemUsedByViewer
            //
            this.repItemUsedByViewer.Name = "repItemUsedByViewer";
            this.repItemUsedByViewer.WordWrap = false;
            //
            // colUri
            //
            resources.ApplyResources(this.colUri, "colUri");
            this.colUri.FieldName = "ApplicationUri";
            this.colUri.Name = "colUri";
            //
            // colIpAddresses
            //
            this.colIpAddresses.AppearanceCell.Options.UseTextOptions = true;
            this.colIpAddresses.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colIpAddresses, "colIpAddresses");
            this.colIpAddresses.ColumnEdit = this.repItemUsedByViewer;
            this.colIpAddresses.FieldName = "IpAddresses";
            this.colIpAddresses.Name = "colIpAddresses";
            //
            // colDnsNames
            //
            this.colDnsNames.AppearanceCell.Options.UseTextOptions = true;
            this.colDnsNames.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colDnsNames, "colDnsNames");
            this.colDnsNames.ColumnEdit = this.repItemUsedByViewer;
            this.colDnsNames.FieldName = "DnsNames";
            this.colDnsNames.Name = "colDnsNames";
            //
            // toolTipController
            //
            this.toolTipController.InitialDelay = 1;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
            //
            // extUpdTimer
            //
            this.extUpdTimer.Tick += new System.EventHandler(this.OnExtUpdTimer_Tick);
            //
            // CertificatesGrid
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlCerts);
            this.Controls.Add(this.certToolStrip);
            this.Name = "CertificatesGrid";
            this.certToolStrip.ResumeLayout(false);
            this.certToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridControlCerts).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewCerts).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repItemUsedByViewer).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore 108
#pragma warning restore 114
#pragma warning restore CA1707
#pragma warning restore CA1034
#pragma warning restore SA1507
#pragma warning restore SA1601
#pragma warning restore SA1502
#pragma warning restore SA1505
#pragma warning restore SA1508
#pragma warning restore SA1300
#pragma warning restore CA1812
#pragma warning restore QUALELIA003
