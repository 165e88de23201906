/*
 * Shows a list of clients in a read-only DevExpress grid and keeps it in step with a client list
 * fetched on demand. UpdateClients pulls the clients, adds placeholder rows for reserved licenses,
 * wraps each one in a ClientGridInfo that precomputes its display text, and syncs the BindingList
 * that the constructor binds to the grid. The draw handlers grey out rows that have no connection
 * time, draw the address cell themselves and put a star in the row indicator of rows without the
 * client license. A tooltip explains that star, and the row context menu is passed out through
 * RequestClientMenu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.HD.Status.Properties;
using qualelia.Utility;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Grid control for loaded clients
    /// </summary>
    public partial class ClientDiagGrid : UserControl
    {
        /// <summary>
        /// Raised by UpdateClients only when at least one row was added or replaced, never after an
        /// exception.
        /// </summary>
        public event EventHandler ClientsUpdated;
        /// <summary>
        /// Raised when a row's context menu opens, with the row's reader info and the grid's menu,
        /// so a subscriber can add items before it shows.
        /// </summary>
        public event ClientContextMenuArgs RequestClientMenu;

        /// <summary>
        /// Row wrapper computed once per client, so the grid reads ready-made strings instead of
        /// formatting on every draw.
        /// </summary>
        private class ClientGridInfo
        {
            public ClientGridInfo(HdReaderInfo info)
            {
                this.Info = info;
                // Stamps before year 2000, such as the DateTime.MinValue given to reserved-license
                // placeholders, show as empty, which OnCustomDrawCell treats as not connected.
                this.ConnectionTime = info.StampConnect.Year < 2000 ? string.Empty : info.StampConnect.ToString("G");
                this.Licenses = string.Empty;
                this.UsesClientLicense = false;
                if (info.AcquiredLicenses != null && info.AcquiredLicenses.Count > 0)
                {
                    StringBuilder licenses = new StringBuilder();
                    foreach (var kv in info.AcquiredLicenses)
                    {
                        int license = kv.Key;
                        bool isPrimary = kv.Value;
                        // Only the low 16 bits pick the label: a key of 65618 (0x10052) masks to
                        // 82 and shows the client label, while unmatched keys show the full key,
                        // high bits included.
                        int lic_code = license & 0xffff;
                        string str_len;
                        if (lic_code == 82)
                        {
                            str_len = Resources.szClient;
                            this.UsesClientLicense = true;
                        }
                        else if (lic_code == 148)
                            str_len = Resources.szPanel;
                        else
                            str_len = license.ToString();
                        if (str_len != null)
                        {
                            licenses.Append(str_len);
                            // A primary license gets a space and the primary mark after its label,
                            // and every entry ends with CRLF so the memo column shows one license
                            // per line.
                            if (isPrimary)
                            {
                                licenses.Append(' ');
                                licenses.Append(Resources.szPrimaryMark);
                            }
                            licenses.Append("\r\n");
                        }
                    }
                    if (licenses.Length > 0)
                    {
                        // Drops the trailing CRLF: keys {82: primary, 148} give client label,
                        // space, mark, CRLF, panel label.
                        licenses.Remove(licenses.Length - 2, 2);
                        this.Licenses = licenses.ToString();
                    }
                }
            }

            /// <summary>
            /// Kept so the context menu can hand the underlying reader info to RequestClientMenu.
            /// </summary>
            internal HdReaderInfo Info;

            public string Name      => this.Info.Source;
            public string UserName  => this.Info.Username;
            public string IpAddress => this.Info.Ipv4Address;
            public string ConnectionTime { get; }
            public string Licenses { get; }
            public bool UsesClientLicense { get; }
            public string Version { get => this.Info.Version ?? string.Empty; }
        }

        /// <summary>
        /// Bound as the grid's DataSource, so adds, clears and index sets on it update the grid.
        /// </summary>
        private readonly BindingList<ClientGridInfo> gridSource;
        /// <summary>
        /// 16-pixel star drawn in the indicator of rows whose client does not use the client
        /// license.
        /// </summary>
        private readonly Image _imgStarOrange;

        public ClientDiagGrid()
        {
            this.InitializeComponent();
            _imgStarOrange = qualelia.Icons.Gui.All.Images.StarOrange(16);
            gridSource = new BindingList<ClientGridInfo>();
            this.gridClients.DataSource = this.gridSource;
            // Wired here rather than in InitializeComponent; it needs gridViewClients, so it must
            // follow that call.
            this.gridViewClients.PopupMenuShowing += this.OnGridViewPopupMenuShowing;
        }

        /// <summary>
        /// Gets the list of connected clients and updates the internal list.
        /// Fires ClientsUpdated when any changes were made.
        /// </summary>
        public void UpdateClients()
        {
            try
            {
                // The client list and the configuration come from hdstatcf.hdstatag.hdstatai.
                List<HdReaderInfo> clients = hdstatcf.hdstatag.hdstatai.hdstatd();
                HdSACConfig sacConfig = hdstatcf.hdstatag.hdstatai.hdstatbj();
                // With reserved licenses enabled, each reserved name not already among the clients
                // gets a placeholder entry with empty fields, a minimum connection stamp and the
                // reserved license codes, so it shows as a greyed row.
                if (sacConfig != null && sacConfig.EnableReservedLicenses)
                {
                    List<HdSACReservedLicense> reservedLicenses = sacConfig.ReservedLicenses;
                    if (reservedLicenses != null)
                    {
                        foreach (HdSACReservedLicense lic in reservedLicenses)
                        {
                            if (!clients.Any(rdr => rdr.Source.Equals(lic.Name)))
                            {
                                HdReaderInfo newClient = new HdReaderInfo(lic.Name, String.Empty, String.Empty, String.Empty, String.Empty,
                                    DateTime.MinValue, String.Empty, false);
                                if (lic.ClientLicense)
                                    newClient.AcquiredLicenses[82] = true;
                                if (lic.QPanelLicense)
                                    newClient.AcquiredLicenses[148] = true;
                                clients.Add(newClient);
                            }
                        }
                    }
                }
                if (clients == null)
                {
                    if (this.gridSource.Count > 0)
                    {
                        this.gridSource.Clear();
                        this.gridClients.RefreshDataSource();
                    }
                    return;
                }
                // License-free clients are removed after the placeholders are added, so they never
                // reach the grid.
                clients = clients.Where(rdr => !rdr.LicenseFree).ToList();

                bool refresh_layout = false;
                bool updated = false;

                // A changed count rebuilds the whole list through Add below; an equal count is
                // updated in place row by row.
                if (clients.Count != this.gridSource.Count)
                    this.gridSource.Clear();
                for (int i = 0; i < clients.Count; i++)
                {
                    if (i < this.gridSource.Count)
                    {
                        ClientGridInfo local = this.gridSource[i];
                        ClientGridInfo remote = new ClientGridInfo(clients[i]);
                        // Only name, licenses and user name are compared; a change in version,
                        // address or connection time alone keeps the old row.
                        if (local.Name != remote.Name 
                            || local.Licenses != remote.Licenses 
                            || local.UserName != remote.UserName)
                        {
                            refresh_layout = true;
                            updated = true;
                            this.gridSource[i] = remote;
                        }
                    }
                    else
                    {
                        this.gridSource.Add(new ClientGridInfo(clients[i]));
                        updated = true;
                    }
                }

                // Replaced rows can change height, since the license memo uses RowAutoHeight, so
                // the view layout is recalculated.
                if (refresh_layout)
                    this.gridViewClients.LayoutChanged();
                if (updated)
                    ClientsUpdated?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                // Any failure leaves an empty grid.
                this.gridSource.Clear();
            }
        }

        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            ClientGridInfo viewObj = (this.gridViewClients.GetRow(e.RowHandle) as ClientGridInfo);
            if (viewObj == null)
                return;
            // Rows without a connection time, such as reserved placeholders, are painted light
            // grey with black text.
            if (String.IsNullOrEmpty(viewObj.ConnectionTime))
            {
                e.Appearance.BackColor = Color.LightGray;
                e.Appearance.BackColor2 = Color.LightGray;
                e.Appearance.ForeColor = Color.Black;
            }
            // The address cell is painted by hand from IpAddress, with the background grown one
            // pixel on each side; Handled stops the default paint.
            if (e.Column == this.colAddress)
            {
                Rectangle r = e.Bounds;
                r.Inflate(1, 1);
                e.Appearance.DrawBackground(e.Cache, r);
                e.Appearance.DrawString(e.Cache, viewObj.IpAddress, e.Bounds);
                e.Handled = true;
            }
        }

        private void CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            ClientGridInfo viewObj = (this.gridViewClients.GetRow(e.RowHandle) as ClientGridInfo);
            if (viewObj == null)
                return;

            // Star is a square of min(width, height) at the indicator's top, centred with the
            // image width: bounds 30×20 and a 16-pixel image give x offset 7 and size 20×20.
            if (!viewObj.UsesClientLicense)
            {
                e.Graphics.DrawImage(this._imgStarOrange,
                    new Rectangle(e.Bounds.X + (e.Bounds.Width - this._imgStarOrange.Width) / 2,
                        e.Bounds.Y,
                        Math.Min(e.Bounds.Width, e.Bounds.Height),
                        Math.Min(e.Bounds.Width, e.Bounds.Height)));
                e.Handled = true;
            }
        }

        private void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Only hovers over this grid's row indicators get a tooltip; every other spot leaves
            // e.Info untouched.
            if (e.SelectedControl != this.gridClients)
                return;

            ToolTipControlInfo info = null;
            GridView view = this.gridClients.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null)
                return;
            GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.HitTest == GridHitTest.RowIndicator)
            {
                ClientGridInfo viewObj = (this.gridViewClients.GetRow(hitInfo.RowHandle) as ClientGridInfo);
                if (viewObj == null)
                    return;
                if (!viewObj.UsesClientLicense)
                {
                    // The id joins hit type and row handle, e.g. "RowIndicator3", so each row
                    // counts as a separate tooltip object.
                    info = new ToolTipControlInfo(hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString(),
                                                  Resources.szSwitchToHDClient);
                }
            }
            if (info != null)
                e.Info = info;
        }

        private void OnGridViewPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            int rowHandle = e.HitInfo.RowHandle;
            ClientGridInfo viewObj = (this.gridViewClients.GetRow(rowHandle) as ClientGridInfo);
            if (viewObj == null)
                return;

            // Clicks that do not land on a client row, such as the column header, return above and
            // raise no event.
            this.RequestClientMenu?.Invoke(viewObj.Info, e.Menu);
        }
    }
}
