/*
 * Shows the certificates held by a status service in a read-only grid, with toolbar buttons to
 * import, generate, export, remove, trust and untrust them. Every change is sent to the service
 * through `_service` and then followed by a full reload through `RefreshCertificates`, which
 * rebinds the grid and resets the tooltip cache. The custom cell painter takes display text
 * straight from each row's `X509Certificate2` and draws the Properties column as a row of icons.
 * Protected virtual hooks let a subclass add tooltip text, cell colours, extra icons and a
 * callback after generation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
    public class CertificatesControl : UserControl
    {
        /// <summary>
        /// Protected so a subclass can set it; `handler_generateCert` uses it as the prefix of the
        /// default application name, followed by "@" and the machine name.
        /// </summary>
        protected string _applicationName;
        private Image _certUntrustedImage;
        private Image _certTrustedImage;
        private Image _certPrivateKeyImage;
        /// <summary>
        /// Nominal icon size in pixels; one icon slot is this width plus `_certImageSpacing`, so
        /// each slot takes 20 pixels.
        /// </summary>
        private const int _certImageWidth = 16;
        private const int _certImageHeight = 16;
        private const int _certImageSpacing = 4;
        private StringFormat _center;
        /// <summary>
        /// Row handle whose tooltip is held in `_lastCertTooltip`; -1 means none, and each reload
        /// resets it so the tooltip text is rebuilt.
        /// </summary>
        private int _hotCertRow = -1;
        /// <summary>
        /// Null when the hot row has no tooltip text, in which case the controller is given no
        /// info.
        /// </summary>
        private ToolTipControlInfo _lastCertTooltip;

        /// <summary>
        /// The list last bound to the grid; the `selectedCert` setter searches it by index.
        /// </summary>
        private List<HdCertificate> _certs;

        /// <summary>
        /// `InitializeComponent` must run first because the column, button and image fields it
        /// creates are used below; the initial load comes last, after the icons are set.
        /// </summary>
        public CertificatesControl()
        {
            InitializeComponent();

            // XtraGrid Columns aren't available in design mode, so hide some here
            colThumbprint.Visible = false;
            // Each column is marked visible in `InitializeComponent`, so these lines decide the
            // startup layout: only name, properties, issuer and expiry stay shown.
            colIssueDate.Visible = false;
            colCertLocality.Visible = false;
            colCertOrganization.Visible = false;
            colAlgorithm.Visible = false;
            colCertProvince.Visible = false;
            colCertCountry.Visible = false;

            tsbAddCert.ToolTipText = Resources.AddCert;
            tsbGenerateCert.ToolTipText = Resources.GenerateCert;
            tsbExportCert.ToolTipText = Resources.ExportCert;
            tsbRemoveCert.ToolTipText = Resources.RemoveCert;
            tsbTrustCert.ToolTipText = Resources.TrustCert;
            tsbUntrustCert.ToolTipText = Resources.UntrustCert;

            _certTrustedImage = Resources.Trusted;
            _certUntrustedImage = Resources.Untrusted;
            _certPrivateKeyImage = Resources.PrivateKey;

            _center = new StringFormat();
            _center.Alignment = StringAlignment.Center;

            // The parameterless overload swallows exceptions, so the control is still built when
            // the service call fails; the grid then stays empty.
            RefreshCertificates();
        }

        /// <summary>
        /// Hook called while the Properties column tooltip is built; a subclass may change or
        /// replace the text, and a null or empty result shows no tooltip.
        /// </summary>
        protected virtual void SetThumbprintColumnTooltip(HdCertificate cert, ref string tt)
        {
        }

        /// <summary>
        /// Runs for every drawn cell that has a certificate, before the text and alignment are set;
        /// the default only resets the text colour.
        /// </summary>
        protected virtual void SetCellAppearance(HdCertificate cert, RowCellCustomDrawEventArgs e)
        {
            e.Appearance.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Called after a generated certificate is added and the list is reloaded, with the
        /// certificate the service returned.
        /// </summary>
        protected virtual void PerformAddCert(HdCertificate cert)
        {
        }

        /// <summary>
        /// Extra icons to draw after the trust and private-key icons in the Properties column; null
        /// adds none, and null entries leave an empty slot.
        /// </summary>
        protected virtual Image[] GetProperties(HdCertificate cert)
        {
            return null;
        }

        /// <summary>
        /// Read again on each access, so every call uses whatever client the service manager holds
        /// at that moment.
        /// </summary>
        private HdStatusClient _service { get { return ServiceManager.Instance._service; } }

        public HdCertificate selectedCert
        {
            // Uses the first selected row; null when nothing is selected or when that row holds no
            // `HdCertificate`.
            get
            {
                int[] selection = gridViewCerts.GetSelectedRows();
                if (selection == null || selection.Length == 0 || selection[0] == -1)
                    return null;

                var cert = gridViewCerts.GetRow(selection[0]) as HdCertificate;
                return cert;
            }

            set
            {
                // The list index from `FindIndex` is used as a row handle. That matches because
                // sorting, grouping and filtering are turned off. A thumbprint that isn't found
                // gives -1, which leaves no row focused.
                gridViewCerts.FocusedRowHandle = value == null ? -1 : _certs.FindIndex(c => c.Certificate.Thumbprint == value.Certificate.Thumbprint);
            }
        }

        /// <summary>
        /// Gives tooltips only for cells in the Properties column and rebuilds the text only when
        /// the mouse moves to another row.
        /// </summary>
        private void handler_CertificateToolTip(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gridControlCerts)
                return;
            var gridView = gridControlCerts.GetViewAt(e.ControlMousePosition) as GridView;
            if (gridView == null)
                return;
            GridHitInfo ghi = gridView.CalcHitInfo(e.ControlMousePosition);
            if (ghi.InRowCell)
            {
                if (ghi.Column != colProps)
                    return;

                // The cache key is the row handle, so moving between rows rebuilds the text while
                // staying on one row reuses it.
                if (_hotCertRow != ghi.RowHandle)
                {
                    _hotCertRow = ghi.RowHandle;
                    string tooltip = null;
                    HdCertificate cert = gridView.GetRow(_hotCertRow) as HdCertificate;
                    if (cert != null)
                    {
                        tooltip = cert.Trusted ? Resources.TrustedTooltipTrusted : Resources.TrustedTooltipUntrusted;
                        if (cert.HasPrivateKey)
                            tooltip += "; " + Resources.PrivateKeyTooltip;
                        SetThumbprintColumnTooltip(cert, ref tooltip);
                    }
                    if (!string.IsNullOrEmpty(tooltip))
                        _lastCertTooltip = new ToolTipControlInfo(ghi.HitTest.ToString() + ghi.RowHandle.ToString(), tooltip);
                    else
                        _lastCertTooltip = null;
                }

                if (_lastCertTooltip != null)
                    e.Info = _lastCertTooltip;
            }
        }

        /// <summary>
        /// Handles CustomDrawCell for every column. Text columns only get their display text
        /// replaced and are still painted by the grid. The Properties column is painted here.
        /// </summary>
        private void handler_DrawCertGridCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;

            HdCertificate cert = gridView.GetRow(e.RowHandle) as HdCertificate;
            // Rows without a certificate keep the grid's default appearance and text.
            if (cert == null)
                return;

            X509Certificate2 cert2 = cert.Certificate;

            if (cert2 == null)
                return;

            SetCellAppearance(cert, e);

            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;

            // Name, organization, locality, state and country come from the subject; the issuer
            // column uses the issuer's CN.
            if (e.Column == colCertName)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Subject, "CN=");
            else if (e.Column == colCertOrganization)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Subject, "O=");
            else if (e.Column == colCertLocality)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Subject, "L=");
            else if (e.Column == colCertProvince)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Subject, "S=");
            else if (e.Column == colCertCountry)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Subject, "C=");
            else if (e.Column == colIssuedBy)
                e.DisplayText = HdCertificate.GetCertificateAttribute(cert2.Issuer, "CN=");
            else if (e.Column == colIssueDate)
                e.DisplayText = cert2.NotBefore.ToString();
            else if (e.Column == colExpDate)
                e.DisplayText = cert2.NotAfter.ToString();
            else if (e.Column == colAlgorithm)
                e.DisplayText = cert2.SignatureAlgorithm.FriendlyName;
            else if (e.Column == colThumbprint)
                e.DisplayText = cert2.Thumbprint;
            else if (e.Column == colProps)
            {
                // Counts the icons needed: trust always, private key if present, plus any extra
                // images from `GetProperties`.
                int count = 1;  // trust status is always available

                // Number of 20-pixel slots that fit, capped at 5. Example: a width of 100 gives
                // (100+4)/20 = 5 slots, and a width of 50 gives 54/20 = 2.
                int maximg = Math.Min((e.Bounds.Width + _certImageSpacing) / (_certImageWidth + _certImageSpacing), 5);
                if (cert.HasPrivateKey)
                    count++;

                var props = GetProperties(cert);
                if (props != null)
                    count += props.Length;

                // The block is sized for `maximg` slots, not for `count`. Example: 5 slots gives
                // 5*16 + 4*4 = 96 pixels, centred on the cell midpoint.
                var totalwidth = maximg * _certImageWidth + (maximg - 1) * _certImageSpacing;

                var pt = new Point(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y);

                // If the icons don't all fit, a centred ellipsis is drawn in their place.
                if (count > maximg)
                {
                    e.Graphics.DrawString("...", e.Appearance.Font, SystemBrushes.ActiveCaptionText, pt, _center);
                }
                else
                {                    
                    pt.Offset(-totalwidth / 2, 0);

                    // Icons shrink only when the row is shorter than 16 pixels and never grow.
                    // Example: a height of 12 gives scale 0.75 and 12x12 icons, while the slot
                    // step stays 20.
                    float scale = Math.Min(((float)e.Bounds.Height) / _certImageHeight, 1);
                    int imgwidth = (int)Math.Floor(_certImageWidth * scale);
                    int imgheight = (int)Math.Floor(_certImageHeight * scale);

                    int idx = 0;
                    e.Graphics.DrawImage(cert.Trusted ? _certTrustedImage : _certUntrustedImage, pt.X + (_certImageWidth + _certImageSpacing) * idx, pt.Y, imgwidth, imgheight);
                    idx++;
                    if (cert.HasPrivateKey)
                        e.Graphics.DrawImage(_certPrivateKeyImage, pt.X + (_certImageWidth + _certImageSpacing) * idx, pt.Y, imgwidth, imgheight);
                    // The second slot is taken up even without a private key, so extra images
                    // always start at slot index 2.
                    idx++;
                    if (props != null)
                    {
                        foreach (var image in props)
                        {
                            if (image != null)
                                e.Graphics.DrawImage(image, pt.X + (_certImageWidth + _certImageSpacing) * idx, pt.Y, imgwidth, imgheight);
                            idx++;
                        }
                    }
                }

                // Stops the grid from drawing its own content for this cell; other columns leave
                // `Handled` false.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the bound list with the one given. The tooltip cache is reset because row
        /// handles may now point to other certificates.
        /// </summary>
        public void RefreshCertificates(List<HdCertificate> certificates)
        {
            _certs = certificates;
            // Note that it works better to regenerate the entire datasource 
            gridControlCerts.DataSource = _certs;
            // rather than just calling this command which uses and existing datasource without checking for changes
            gridControlCerts.RefreshDataSource();

            _hotCertRow = -1;
        }

        private void handler_addCert(object sender, EventArgs e)
        {
            // An empty name after the dialog means the user cancelled, and nothing happens.
            string filename = "";
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.Filter = Resources.CertPkcs;
                if (dlg.ShowDialog() == DialogResult.OK)
                    filename = dlg.FileName;
            }
            if (string.IsNullOrEmpty(filename))
                return;

            try
            {
                byte[] certBytes = File.ReadAllBytes(filename);
                // If the password prompt is cancelled, the empty password is still used; a
                // protected file then fails when it is loaded below.
                string password = "";

                using (var dlg = new PromptPasswordForm(PromptPasswordForm.Type.Certificate))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        password = dlg.Password;
                }

                X509Certificate2 cert;
                // This will throw if password is wrong
                cert = new X509Certificate2(certBytes, password, X509KeyStorageFlags.Exportable);

                if (!cert.HasPrivateKey)
                {
                    MessageBox.Show(this, Resources.AddNoPrivateKey, Resources.Certificate, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An empty thumbprint means the service added nothing, and no reload takes place.
                string thumbprint = _service.AddCert(certBytes, password);

                if (string.IsNullOrEmpty(thumbprint))
                    MessageBox.Show(this, Resources.AddCertNoResult, Resources.Certificate, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    var certs = _service.GetCertificates();
                    RefreshCertificates(certs);

                    // After the reload, focuses the row whose thumbprint matches the one the
                    // service returned; `FindRow` turns the list item into a row handle.
                    foreach (var c in certs)
                    {
                        if (c.Certificate.Thumbprint == thumbprint)
                        {
                            gridViewCerts.FocusedRowHandle = gridViewCerts.FindRow(c);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches file read errors, wrong passwords and service errors, and shows the
                // exception message.
                MessageBox.Show(this, string.Format(Resources.AddCertFail, ex.Message), Resources.Certificate, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the file bytes, or null after showing an error. An empty `Key` means the export
        /// failed, and `Value` then holds the message shown.
        /// </summary>
        private byte[] ExportCert(HdCertificate cert, ExportFormat format, string password)
        {
            var result = _service.ExportCert(cert.Certificate.Thumbprint, format, password);
            if (string.IsNullOrEmpty(result.Key))
            {
                MessageBox.Show(this, string.Format(Resources.ExportFail, result.Value), Resources.ExportCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // The decrypted payload is base64 text. A PEM public key is written as that ASCII text
            // itself, and every other format is decoded into binary bytes.
            string base64 = HdEncrypted.Decrypt(result.Key);

            if (format == ExportFormat.PemPublicKey)
                return System.Text.Encoding.ASCII.GetBytes(base64);
            else
                return Convert.FromBase64String(base64);
        }

        private void handler_exportCert(object sender, EventArgs e)
        {
            HdCertificate cert = selectedCert;
            if (cert == null)
                return;
            // A selected row without a certificate gets an error; no selection at all returns
            // silently.
            if (cert.Certificate == null)
            {
                MessageBox.Show(this, Resources.NoSelection, Resources.ExportCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                byte[] certBytes = null;

                // Defaults to No. Answering Yes exports the PKCS file with a password before the
                // file name is asked for, so a cancelled password prompt or a failed export stops
                // here.
                bool incPrivateKey = MessageBox.Show(this, Resources.ExportWithPrivateKey, Resources.ExportCertCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;

                if (incPrivateKey)
                {                    
                    using (var dlg = new PromptPasswordForm(PromptPasswordForm.Type.Certificate))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            certBytes = ExportCert(cert, ExportFormat.PkcsCert, dlg.Password);
                    }
                    if (certBytes == null)
                        return;
                }

                ExportFormat format;
                string fileName;
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.AddExtension = true;
                    // The filter list depends on the earlier answer, and the chosen format is
                    // derived from it below.
                    dlg.Filter = incPrivateKey ? Resources.CertPkcs : Resources.CertPublicKey;
                    if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
                        return;

                    fileName = dlg.FileName;
                    if (incPrivateKey)
                        format = ExportFormat.PkcsCert;
                    else if (dlg.FilterIndex == 1)
                        format = ExportFormat.PemPublicKey;
                    else
                        format = ExportFormat.XmlPublicKey;
                }

                if (string.IsNullOrEmpty(fileName))
                    return;

                // Public-key exports are fetched only now, once the format is known, with an empty
                // password.
                if (certBytes == null)
                {
                    certBytes = ExportCert(cert, format, "");
                    if (certBytes == null)
                        return;
                }

                // Write errors get their own message and return, so the success box below shows
                // only after a write that didn't throw.
                try
                {
                    File.WriteAllBytes(fileName, certBytes);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, string.Format(Resources.ExportFail, ex.Message), Resources.ExportCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Resources.ExportFail, ex.Message), Resources.ExportCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(this, Resources.ExportSuccess, Resources.ExportCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void handler_generateCert(object sender, EventArgs e)
        {
            try
            {
                GenerateCertificateArgs args = new GenerateCertificateArgs();
                // Default name shown in the dialog; the user's edits are copied back into `args`
                // only on OK.
                args.ApplicationName = _applicationName + "@" + Environment.MachineName;

                using (var dlg = new GenerateCertificateForm())
                {
                    dlg.InitFromArgs(args);

                    if (dlg.ShowDialog() == DialogResult.OK)
                        dlg.CopyToArgs(args);
                    else
                        return;
                }

                var result = _service.GenerateCert(args);
                // A null `Key` means failure, and `Value` holds the message. On success `Key` is
                // the new `HdCertificate`.
                if (result.Key == null)
                {
                    MessageBox.Show(this, string.Format(Resources.GenerateCertFail, result.Value), Resources.GenerateCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var certs = _service.GetCertificates();
                RefreshCertificates(certs);

                // Runs after the reload, so a subclass sees the updated grid.
                PerformAddCert(result.Key);

                foreach (var c in certs)
                {
                    if (c.Certificate.Thumbprint == result.Key.Certificate.Thumbprint)
                    {
                        gridViewCerts.FocusedRowHandle = gridViewCerts.FindRow(c);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Resources.GenerateCertFail, ex.Message), Resources.GenerateCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }            
        }

        protected virtual void handler_removeCert(object sender, EventArgs e)
        {
            // The selection is read here as well because its row index is needed after the reload.
            HdCertificate cert = selectedCert;
            int[] selection = gridViewCerts.GetSelectedRows();
            if (selection != null && selection.Length != 0 && selection[0] != -1)
                cert = gridViewCerts.GetRow(selection[0]) as HdCertificate;
            if (cert == null)
                return;
            if (cert.Certificate == null)
            {
                MessageBox.Show(this, Resources.NoSelection, Resources.RemoveCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show(this, Resources.RemovePromptCerts, Resources.RemoveCertCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    if (!_service.RemoveCert(cert.Certificate))
                        MessageBox.Show(this, Resources.RemoveCertFail, Resources.RemoveCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        var certs = _service.GetCertificates();
                        RefreshCertificates(certs);

                        // Focuses the row above the removed one. Example: removing row 3 focuses
                        // row 2, and removing row 0 gives -1, which leaves no row focused.
                        gridViewCerts.FocusedRowHandle = selection[0] - 1;
                    }
                }
                catch (Exception _)
                {
                    MessageBox.Show(this, Resources.RemoveCertFail, Resources.RemoveCertCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void handler_trustCert(object sender, EventArgs e)
        {
            TrustCert(true);
        }

        private void handler_untrustCert(object sender, EventArgs e)
        {
            TrustCert(false);
        }

        /// <summary>
        /// Shared by the trust and untrust buttons; `trust` picks the value sent to the service and
        /// the captions and messages shown.
        /// </summary>
        private void TrustCert(bool trust)
        {
            HdCertificate cert = selectedCert;
            int[] selection = gridViewCerts.GetSelectedRows();
            if (selection != null && selection.Length != 0 && selection[0] != -1)
                cert = gridViewCerts.GetRow(selection[0]) as HdCertificate;
            if (cert == null)
                return;
            if (cert.Certificate == null)
            {
                MessageBox.Show(this, Resources.NoSelection, (trust ? Resources.TrustCertCaption : Resources.UntrustCertCaption), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // A false return and an exception both show the same failure message, and no
                // reload takes place.
                if (!_service.TrustCert(cert.Certificate.Thumbprint, trust))
                    MessageBox.Show(this, (trust ? Resources.TrustCertFail : Resources.UntrustCertFail), (trust ? Resources.TrustCertCaption : Resources.UntrustCertCaption), MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    var certs = _service.GetCertificates();
                    RefreshCertificates(certs);

                    // Focuses the same row handle it had before the reload.
                    gridViewCerts.FocusedRowHandle = selection[0];
                }
            }
            catch (Exception _)
            {
                MessageBox.Show(this, (trust ? Resources.TrustCertFail : Resources.UntrustCertFail), (trust ? Resources.TrustCertCaption : Resources.UntrustCertCaption), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads from the service. Errors are ignored and leave the current list in place, which
        /// lets the constructor run without a working service.
        /// </summary>
        public void RefreshCertificates()
        {
            try
            {
                var certs = _service.GetCertificates();
                RefreshCertificates(certs);
            }
            catch (Exception _)
            {
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and grid. It wires each button's Click to its handler, CustomDrawCell
        /// to the cell painter and the tooltip controller to `handler_CertificateToolTip`. It also
        /// makes the view read-only with sorting, grouping, filtering and column menus off, which
        /// keeps row handles equal to list indexes.
        /// </summary>
        private void InitializeComponent()
        {
            this.certToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbAddCert = new System.Windows.Forms.ToolStripButton();
            this.tsbGenerateCert = new System.Windows.Forms.ToolStripButton();
            this.tsbExportCert = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveCert = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTrustCert = new System.Windows.Forms.ToolStripButton();
            this.tsbUntrustCert = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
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
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.certToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCerts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCerts)).BeginInit();
            this.SuspendLayout();
            // 
            // certToolStrip
            // 
            this.certToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddCert,
            this.tsbGenerateCert,
            this.tsbExportCert,
            this.tsbRemoveCert,
            this.toolStripSeparator1,
            this.tsbTrustCert,
            this.tsbUntrustCert,
            this.toolStripSeparator2});
            this.certToolStrip.Location = new System.Drawing.Point(0, 0);
            this.certToolStrip.Name = "certToolStrip";
            this.certToolStrip.Size = new System.Drawing.Size(796, 25);
            this.certToolStrip.TabIndex = 12;
            this.certToolStrip.Text = "toolStrip1";
            // 
            // tsbAddCert
            // 
            this.tsbAddCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddCert.Image = Resources.AddCertImage;
            this.tsbAddCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddCert.Name = "tsbAddCert";
            this.tsbAddCert.Size = new System.Drawing.Size(23, 22);
            this.tsbAddCert.Click += new System.EventHandler(this.handler_addCert);
            // 
            // tsbGenerateCert
            // 
            this.tsbGenerateCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGenerateCert.Image = Resources.GenerateCertImage;
            this.tsbGenerateCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGenerateCert.Name = "tsbGenerateCert";
            this.tsbGenerateCert.Size = new System.Drawing.Size(23, 22);
            this.tsbGenerateCert.Click += new System.EventHandler(this.handler_generateCert);
            // 
            // tsbExportCert
            // 
            this.tsbExportCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExportCert.Image = Resources.ExportCertImage;
            this.tsbExportCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportCert.Name = "tsbExportCert";
            this.tsbExportCert.Size = new System.Drawing.Size(23, 22);
            this.tsbExportCert.Click += new System.EventHandler(this.handler_exportCert);
            // 
            // tsbRemoveCert
            // 
            this.tsbRemoveCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemoveCert.Image = Resources.RemoveCertImage;
            this.tsbRemoveCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveCert.Name = "tsbRemoveCert";
            this.tsbRemoveCert.Size = new System.Drawing.Size(23, 22);
            this.tsbRemoveCert.Click += new System.EventHandler(this.handler_removeCert);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbTrustCert
            // 
            this.tsbTrustCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTrustCert.Image = Resources.Trusted;
            this.tsbTrustCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTrustCert.Name = "tsbTrustCert";
            this.tsbTrustCert.Size = new System.Drawing.Size(23, 22);
            this.tsbTrustCert.Click += new System.EventHandler(this.handler_trustCert);
            // 
            // tsbUntrustCert
            // 
            this.tsbUntrustCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUntrustCert.Image = Resources.Untrusted;
            this.tsbUntrustCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUntrustCert.Name = "tsbUntrustCert";
            this.tsbUntrustCert.Size = new System.Drawing.Size(23, 22);
            this.tsbUntrustCert.Click += new System.EventHandler(this.handler_untrustCert);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // gridControlCerts
            // 
            this.gridControlCerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlCerts.Location = new System.Drawing.Point(0, 25);
            this.gridControlCerts.MainView = this.gridViewCerts;
            this.gridControlCerts.Name = "gridControlCerts";
            this.gridControlCerts.Size = new System.Drawing.Size(796, 481);
            this.gridControlCerts.TabIndex = 11;
            this.gridControlCerts.ToolTipController = this.toolTipController;
            this.gridControlCerts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCerts});
            // 
            // gridViewCerts
            // 
            this.gridViewCerts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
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
            this.colThumbprint});
            this.gridViewCerts.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridViewCerts.GridControl = this.gridControlCerts;
            this.gridViewCerts.Name = "gridViewCerts";
            this.gridViewCerts.OptionsBehavior.Editable = false;
            this.gridViewCerts.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gridViewCerts.OptionsBehavior.ReadOnly = true;
            this.gridViewCerts.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCerts.OptionsCustomization.AllowFilter = false;
            this.gridViewCerts.OptionsCustomization.AllowGroup = false;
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
            this.gridViewCerts.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCerts.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewCerts.OptionsView.ShowGroupPanel = false;
            this.gridViewCerts.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.handler_DrawCertGridCell);
            // 
            // colCertName
            // 
            this.colCertName.Caption = "Name";
            this.colCertName.FieldName = "Subject";
            this.colCertName.Name = "colCertName";
            this.colCertName.Visible = true;
            this.colCertName.VisibleIndex = 0;
            // 
            // colProps
            // 
            this.colProps.Caption = "Properties";
            this.colProps.FieldName = "Properties";
            this.colProps.Name = "colProps";
            this.colProps.Visible = true;
            this.colProps.VisibleIndex = 1;
            // 
            // colCertOrganization
            // 
            this.colCertOrganization.Caption = "Organization";
            this.colCertOrganization.FieldName = "Organization";
            this.colCertOrganization.Name = "colCertOrganization";
            this.colCertOrganization.Visible = true;
            this.colCertOrganization.VisibleIndex = 2;
            // 
            // colCertLocality
            // 
            this.colCertLocality.Caption = "Locality";
            this.colCertLocality.FieldName = "Locality";
            this.colCertLocality.Name = "colCertLocality";
            this.colCertLocality.Visible = true;
            this.colCertLocality.VisibleIndex = 3;
            // 
            // colCertProvince
            // 
            this.colCertProvince.Caption = "State";
            this.colCertProvince.FieldName = "Province";
            this.colCertProvince.Name = "colCertProvince";
            this.colCertProvince.Visible = true;
            this.colCertProvince.VisibleIndex = 4;
            // 
            // colCertCountry
            // 
            this.colCertCountry.Caption = "Country";
            this.colCertCountry.FieldName = "Country";
            this.colCertCountry.Name = "colCertCountry";
            this.colCertCountry.Visible = true;
            this.colCertCountry.VisibleIndex = 5;
            // 
            // colIssuedBy
            // 
            this.colIssuedBy.Caption = "Issued By";
            this.colIssuedBy.FieldName = "Issuer";
            this.colIssuedBy.Name = "colIssuedBy";
            this.colIssuedBy.Visible = true;
            this.colIssuedBy.VisibleIndex = 6;
            // 
            // colIssueDate
            // 
            this.colIssueDate.Caption = "Issuing Date";
            this.colIssueDate.FieldName = "NotBefore";
            this.colIssueDate.Name = "colIssueDate";
            this.colIssueDate.Visible = true;
            this.colIssueDate.VisibleIndex = 7;
            // 
            // colExpDate
            // 
            this.colExpDate.Caption = "Expiration Date";
            this.colExpDate.FieldName = "NotAfter";
            this.colExpDate.Name = "colExpDate";
            this.colExpDate.Visible = true;
            this.colExpDate.VisibleIndex = 8;
            // 
            // colAlgorithm
            // 
            this.colAlgorithm.Caption = "Algorithm";
            this.colAlgorithm.FieldName = "Algorithm";
            this.colAlgorithm.Name = "colAlgorithm";
            this.colAlgorithm.Visible = true;
            this.colAlgorithm.VisibleIndex = 9;
            // 
            // colThumbprint
            // 
            this.colThumbprint.Caption = "Thumbprint";
            this.colThumbprint.FieldName = "Thumbprint";
            this.colThumbprint.Name = "colThumbprint";
            this.colThumbprint.Visible = true;
            this.colThumbprint.VisibleIndex = 10;
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 1;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.handler_CertificateToolTip);
            // 
            // CertificatesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlCerts);
            this.Controls.Add(this.certToolStrip);
            this.Name = "CertificatesControl";
            this.Size = new System.Drawing.Size(796, 506);
            this.certToolStrip.ResumeLayout(false);
            this.certToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCerts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCerts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The toolbar, grid view and tooltip controller are protected so a subclass can add
        /// buttons or reach the grid directly.
        /// </summary>
        protected System.Windows.Forms.ToolStrip certToolStrip;
        private System.Windows.Forms.ToolStripButton tsbAddCert;
        private System.Windows.Forms.ToolStripButton tsbGenerateCert;
        private System.Windows.Forms.ToolStripButton tsbExportCert;
        private System.Windows.Forms.ToolStripButton tsbRemoveCert;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbTrustCert;
        private System.Windows.Forms.ToolStripButton tsbUntrustCert;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private DevExpress.XtraGrid.GridControl gridControlCerts;
        protected DevExpress.XtraGrid.Views.Grid.GridView gridViewCerts;
        private DevExpress.XtraGrid.Columns.GridColumn colCertName;
        private DevExpress.XtraGrid.Columns.GridColumn colProps;
        private DevExpress.XtraGrid.Columns.GridColumn colCertOrganization;
        private DevExpress.XtraGrid.Columns.GridColumn colCertLocality;
        private DevExpress.XtraGrid.Columns.GridColumn colCertProvince;
        private DevExpress.XtraGrid.Columns.GridColumn colCertCountry;
        private DevExpress.XtraGrid.Columns.GridColumn colIssuedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colIssueDate;
        private DevExpress.XtraGrid.Columns.GridColumn colExpDate;
        private DevExpress.XtraGrid.Columns.GridColumn colAlgorithm;
        private DevExpress.XtraGrid.Columns.GridColumn colThumbprint;
        protected DevExpress.Utils.ToolTipController toolTipController;
    }
}
