/*
 * A modal dialog that edits an API server configuration: enabled flag, port, TLS certificate and
 * one API key per server user. The constructor fills the server controls from an HdApiConfig
 * through SetConfig, and hdstatg then supplies the reader and user that UpdateUserList needs to
 * fill the key grid. It merges the server's user list with the keys stored in the config. Clicking
 * a key cell opens a menu that generates, blanks or copies the key of the row kept in selectedKey.
 * hdstatc builds a fresh HdApiConfig from the controls and the grid rows. The form also acts as
 * the certificate controls host for the certificate combo.
 */
using qualelia.CertificateStore;
using qualelia.CertificateStore.Forms;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using ApiKey = qualelia.HD.Common.Status.ApiKey;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.Standard;
using qualelia.Logging;
using qualelia.Logging.Abstractions;
using selnoNix.V1;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace qualelia.HD.Status
{
    /// <summary>
    /// One grid row. Authenticated does not record a login: UpdateUserList fills it with whether
    /// the current user is an administrator, and ShowKeyMenu reads it to decide which menu items
    /// are enabled.
    /// </summary>
    public class ApiKeyAuth
    {
        public ApiKeyAuth(string userName, string apiKey, bool authenticated = false)
        {
            User = userName;
            ApiKey = apiKey;
            Authenticated = authenticated;
        }

        public string User { get; set; }
        public string ApiKey { get; set; }
        public bool Authenticated { get; set; }
    }

    /// <summary>
    /// hdReader is null until hdstatg runs, so LoadUsers and UpdateUserList must not be reached
    /// before that call.
    /// </summary>
    public class hdstatbc : Form, ICertificateControlsHost
    {
        IHdReader hdReader;
        PdaClientUser currentUser;
        /// <summary>
        /// The same list instance stays bound to the grid. Rows are changed in place and shown
        /// after keys.RefreshData or RefreshDataSource, because List&lt;T&gt; raises no change
        /// notifications.
        /// </summary>
        readonly List<ApiKeyAuth> apiKeys;
        readonly GridViewMenu keyMenu;
        /// <summary>
        /// Set by ShowKeyMenu before the menu is shown; the menu handlers read it and change this
        /// row directly.
        /// </summary>
        ApiKeyAuth selectedKey;

        /// <summary>
        /// Last config passed to SetConfig. UpdateUserList looks up stored keys in it, and hdstatc
        /// falls back to its keys when the grid is empty.
        /// </summary>
        HdApiConfig config;

        /// <summary>
        /// Kept as fields so ShowKeyMenu can enable or disable them per row; the two copy items are
        /// never disabled.
        /// </summary>
        readonly DXMenuItem generateKeyItem;
        readonly DXMenuItem removeKeyItem;
        /// <summary>
        /// Thumbprint passed to the public constructor; CopyQuickConnectData writes it out as
        /// TlsServerCertificate.
        /// </summary>
        private readonly string serverCertificate;


        //Only null before this instance gets assigned
        CertificatesComboBox certificateCombo;

        /// <summary>
        /// Written only by SetConfig and read back by ManageCertificates.
        /// </summary>
        string certificateThumbprint;

        //we need to store the orginal thumbprint of the certificate not of the wrapped CertificateInfo

        private hdstatbc()
        {
            // Must run first: every later line uses keyGridControl or the keys view that it
            // creates.
            InitializeComponent();
            apiKeys = new List<ApiKeyAuth>();
            keyGridControl.DataSource = apiKeys;
            // The menu is bound to the keys view but only opened by code, from KeysRowCellClick
            // through ShowKeyMenu.
            keyMenu = new GridViewMenu(keys);
            keyMenu.Init(keys);

            generateKeyItem = new DXMenuItem(Resources.hdstatfi, GenerateKeyClicked);
            removeKeyItem = new DXMenuItem(Resources.hdstatco, RemoveKeyClicked);
            keyMenu.Items.Add(generateKeyItem);
            keyMenu.Items.Add(removeKeyItem);
            keyMenu.Items.Add(new DXMenuItem(Resources.hdstatdb, CopyKeyToClipboard)); //Copy -> To Clipboard
            keyMenu.Items.Add(new DXMenuItem(Resources.hdstatda, CopyQuickConnectData)); //Copy -> Quick Connect Data
        }

        /// <summary>
        /// Chaining to this() builds the controls and the menu before SetConfig writes into them.
        /// </summary>
        public hdstatbc(HdApiConfig config, string thumbprint) : this()
        {
            SetConfig(config);
            serverCertificate = thumbprint;
        }
        /// <summary>
        /// Besides enabling or disabling both group boxes, the flag is exposed through hdstatah and
        /// IsReadOnly to the certificate controls. hdstatg passes false, and UpdateUserList may
        /// then disable gbKeys again.
        /// </summary>
        private void SetReadOnlyMode(bool enabled)
        {
            gbKeys.Enabled = !enabled;
            gbServer.Enabled = !enabled;
            hdstatah = enabled;
        }

        public bool hdstatah { get; private set; }

        /// <summary>
        /// Mutates the passed object: a null ApiKeys on the caller's config becomes an empty list.
        /// </summary>
        public void SetConfig(HdApiConfig config)
        {
            cbEnabled.Checked = config.Enabled;
            // Clamps the stored port into the spin box range (1 to 99999), because setting
            // NumericUpDown.Value outside Minimum/Maximum throws. A stored port of 0 shows as 1.
            udPort.Value = Math.Max(udPort.Minimum, Math.Min(udPort.Maximum, config.Port));
            // Later lookups in UpdateUserList walk config.ApiKeys, so it is never left null once a
            // config is set.
            config.ApiKeys ??= new List<ApiKey>();
            this.config = config;
            // Swaps the designer placeholder combo for the certificate combo; this must run after
            // InitializeComponent has created dummyAppCert.
            certificateCombo = CertificatesComboBox.ReplaceCombobox(dummyAppCert, this, string.Empty);
            certificateCombo.Target = new CertificateInfo(config.Certificate);
            // The raw thumbprint is kept apart from the wrapped CertificateInfo so
            // ManageCertificates can restore the selection after the store dialog closes.
            certificateThumbprint = config.Certificate;
        }

        /// <summary>
        /// Builds a new object and leaves the stored config untouched. For example, grid rows u1
        /// with key k and u2 with an empty key give two ApiKeys entries, one of them with an empty
        /// key. With no rows and stored keys A and B, copies of A and B are returned.
        /// </summary>
        public HdApiConfig hdstatc()
        {
            HdApiConfig c = new HdApiConfig();
            c.Enabled = cbEnabled.Checked;
            c.Port = decimal.ToInt32(udPort.Value);
            // The fallback copies into a new list, so later edits to the result do not alias
            // config.ApiKeys.
            c.ApiKeys = apiKeys.Count == 0 && config?.ApiKeys is not null ? new List<ApiKey>(config.ApiKeys) : new List<ApiKey>();
            // When the grid is filled, only its rows are written back, so keys in the incoming config
            // for users not listed by the server are not carried over. An empty grid keeps the stored keys.
            foreach (ApiKeyAuth key in apiKeys)
            {
                c.ApiKeys.Add(new ApiKey(key.User, key.ApiKey));
            }
            // A null thumbprint is saved as an empty string.
            string thumbprint = certificateCombo.Target.Thumbprint;
            c.Certificate = thumbprint is null ? string.Empty : thumbprint.ToString();

            return c;
        }

        private HdUser[] LoadUsers()
        {
            HdUser[] users = null;
            // Any failure or lack of connection ends with an empty array and a message box, never
            // null.
            if (hdReader.IsConnected())
            {
                try
                {
                    // An exception is only written to the debug log; the user sees the same
                    // generic message box as for no connection.
                    users = hdReader.UserManager.GetAllUsers();
                }
                catch (Exception e)
                {
                    qualeliaLogger.DebugFormat("(API config) Error loading users: {0}", e.ToString());
                }
            }
            if (users == null)
            {
                users = Array.Empty<HdUser>();
                MessageBox.Show("No connection to user management. API Keys cannot be changed.", "No connection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return users;
        }

        /// <summary>
        /// SHA-256 over the UTF-8 user name followed by 64 random bytes. For user "ab" the buffer
        /// is 66 bytes, bytes 2 to 65 are random, and so every call yields a different key. The key
        /// is written into the given row, and the caller must refresh the grid.
        /// </summary>
        private static void GenerateApiKey(ApiKeyAuth key)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] userNameBytes = Encoding.UTF8.GetBytes(key.User);
                byte[] saltedUserNameBytes = new byte[userNameBytes.Length + 64];
                userNameBytes.CopyTo(saltedUserNameBytes, 0);

                RandomNumberGenerator saltGenerator = RandomNumberGenerator.Create();
                // The offset overload fills only the tail, so the user name bytes at the front
                // stay intact.
                saltGenerator.GetBytes(saltedUserNameBytes, userNameBytes.Length, 64);

                byte[] binaryApiKey = sha256.ComputeHash(saltedUserNameBytes);
                StringBuilder apiKeyStringBuilder = new StringBuilder();
                // Each of the 32 hash bytes becomes two lowercase hex digits, so the key is always
                // 64 characters long.
                for (int i = 0; i < binaryApiKey.Length; i++)
                {
                    apiKeyStringBuilder.Append(binaryApiKey[i].ToString("x2"));
                }
                key.ApiKey = apiKeyStringBuilder.ToString();
            }
        }

        /// <summary>
        /// The local currentUser below shadows the field. The local decides isAdmin for every row,
        /// while the field set by hdstatg decides in ShowKeyMenu which row a non-admin may open.
        /// </summary>
        private void UpdateUserList()
        {
            HdUser[] users = LoadUsers();

            bool enableApiKeys = false;
            PdaClientUser currentUser = null;
            // With no connection the method returns before touching the grid, leaving it empty;
            // LoadUsers has already shown the message.
            if (hdReader.IsConnected())
            {
                // When the user manager is not active, gbKeys is disabled below, but the rows are
                // still listed.
                enableApiKeys = hdReader.UserManager.IsActive();
                // The current user is only looked up for PDA client accounts; any other user type
                // leaves isAdmin false, so every row is read-only.
                if (enableApiKeys && hdReader.UserManager.UserType == HdUserType.PdaClient)
                {
                    currentUser = hdReader.UserManager.GetCurrentUser() as PdaClientUser;
                }
            }
            else
            {
                return;
            }

            if (!enableApiKeys)
            {
                gbKeys.Enabled = false;
            }
            else
            {
                gbKeys.Enabled = true;
            }
            // A null current user, from a non-PDA account or an inactive manager, gives false.
            bool isAdmin = currentUser?.HasRight(PdaClientUser.ServerFlags.Administrator) ?? false;
            try
            {
                foreach (HdUser user in users)
                {
                    // The anonymous account never gets a key row.
                    if (user.UserName == "anonymous")
                    {
                        continue;
                    }
                    // Each row starts with an empty key and takes the first matching stored key by
                    // user name; later duplicates for the same user are ignored.
                    ApiKeyAuth userAndKey = new ApiKeyAuth(user.UserName, string.Empty, isAdmin);
                    if (config?.ApiKeys is not null)
                    {
                        foreach (ApiKey key in config.ApiKeys)
                        {
                            if (key.UserName == user.UserName)
                            {
                                userAndKey.ApiKey = key.Key;
                                break;
                            }
                        }
                    }
                    // Rows are appended, not replaced, so each call adds the users again.
                    apiKeys.Add(userAndKey);
                }
                // Reassigning the same list and calling RefreshDataSource makes the grid pick up
                // the rows appended above.
                keyGridControl.DataSource = apiKeys;
                keyGridControl.RefreshDataSource();
            }
            catch (Exception e)
            {
                // A failure partway through leaves the rows added so far in apiKeys and the grid
                // not refreshed.
                qualeliaLogger.DebugFormat("(API config) Error updating user list: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Entry point after construction. It stores the reader and user, re-enables both groups
        /// and then fills the grid, which may disable gbKeys again.
        /// </summary>
        public void hdstatg(IHdReader client, PdaClientUser user)
        {
            hdReader = client;
            currentUser = user;
            SetReadOnlyMode(false);
            UpdateUserList();
        }

        /// <summary>
        /// RowHandle comes from a RowCell hit, so it maps to a valid index in apiKeys.
        /// </summary>
        private void ShowKeyMenu(GridHitInfo info)
        {
            // RowHandle is a view position; it is mapped to the data source index so sorting the
            // grid still selects the right entry in apiKeys.
            selectedKey = apiKeys[keys.GetDataSourceRowIndex(info.RowHandle)];
            

            // Admin rows allow generate and remove. A non-admin only gets the menu on their own
            // row, with just the copy items enabled, and gets no menu for other users.
            if (selectedKey.Authenticated)
            {
                generateKeyItem.Enabled = true;
                removeKeyItem.Enabled = true;
                keyMenu.Show(info.HitPoint);
            }
            else if(selectedKey.User.Equals(currentUser?.UserName))
            {
                generateKeyItem.Enabled = false;
                removeKeyItem.Enabled = false;
                keyMenu.Show(info.HitPoint);
            }
            
        }

        private void CopyKeyToClipboard(object sender, EventArgs e)
        {
            string key = selectedKey?.ApiKey ?? string.Empty;
            if (!string.IsNullOrEmpty(key))
            {
                Clipboard.SetText(key);
            }
            else
            {
                // An empty key clears the clipboard rather than leaving an older key there.
                Clipboard.Clear();
            }
            
        }

        /// <summary>
        /// Writes an indented JSON block for the selected row to the clipboard. It uses the spin
        /// box's current port, so an unsaved port change is included.
        /// </summary>
        private void CopyQuickConnectData(object sender, EventArgs e)
        {
            // The local machine's name resolved by Dns.GetHostEntry, so the copied data points at
            // this computer (an empty name resolves to "" under Mono).
            string host = Dns.GetHostEntry(Dns.GetHostName()).HostName;

            // ServerApiVersion is read from a custom option of the proto file that describes
            // HdApiService, not from the config.
            Clipboard.SetText(JsonSerializer.Serialize(new QuickConnectJson()
            {
                Host = host,
                Port = decimal.ToInt32(udPort.Value),
                Username = selectedKey.User,
                ApiKey = selectedKey.ApiKey,
                TlsServerCertificate = GetServerCertificate(),
                ServerApiVersion = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion),
            }, new JsonSerializerOptions() { WriteIndented = true }));
        }

        private string GetServerCertificate()
        {
            return serverCertificate;
        }

        /// <summary>
        /// Overwrites any existing key for the row; RefreshData redraws the grid from the changed
        /// row.
        /// </summary>
        private void GenerateKeyClicked(object sender, EventArgs e)
        {
            GenerateApiKey(selectedKey);
            keys.RefreshData();
        }

        private void RemoveKeyClicked(object sender, EventArgs e)
        {
            // Removing only blanks the key; the user row stays and is saved with an empty key.
            selectedKey.ApiKey = string.Empty;
            keys.RefreshData();
        }

        private void KeysRowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // The click position is in view coordinates, so the view that raised the event
            // computes the hit.
            GridHitInfo info = (sender as GridView).CalcHitInfo(new Point(e.X, e.Y));
            if (info.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                // Only clicks on the second (key) column open the menu; user name clicks are
                // ignored.
                if (info.Column.AbsoluteIndex == 1)
                {
                    ShowKeyMenu(info);
                }
            }
        }

        #region CertificateForms

        public ICertificateManagerProxy CertificateManagerProxy
        {
            get
            {
                return hdstatcf.hdstatag.hdstataj;
            }
        }

        /// <summary>
        /// Mirrors hdstatah, so the certificate controls follow SetReadOnlyMode.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return hdstatah;
            }
        }

        public IWin32Window Instance
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Handed to the certificate controls through Logger; it writes under the name "brameDex"
        /// into the shared qualeliaLogger.
        /// </summary>
        private readonly ILogger logger = new QualeliaLogger("brameDex", qualeliaLogger.Logger);
        public ILogger Logger
        {
            get
            {
                return logger;
            }
        }

        /// <summary>
        /// An empty context menu given to the certificate controls as PopupMenu.
        /// </summary>
        private readonly ContextMenuStrip certmenu = new ContextMenuStrip();
        public ContextMenuStrip PopupMenu
        {
            get
            {
                return certmenu;
            }
        }

        public ICertifiable CertificateInfoRoot
        {
            get
            {
                return null;
            }
        }

        public List<int> UsageCategories
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The dialog result is ignored; only the combo's selection is reset afterwards.
        /// </summary>
        public void ManageCertificates()
        {
            using (var form = new CertificatesManager(new hdStat.Build.Package.ServerCertificatesGrid()))
            {
                form.ShowDialog();
            }
            // Reapplies the thumbprint from SetConfig, so a certificate picked in the combo before
            // opening the manager is replaced.
            certificateCombo.Target = new CertificateInfo(certificateThumbprint);
        }

        public void JumpToCertificateInfoNode(string thumbprint)
        {
        }

        /// <summary>
        /// Function to localize the names of certificate usages
        /// </summary>
        public string LocalizeDisplayName(string displayName)
        {
            // Returns the name unchanged; no lookup takes place.
            return displayName;
        }

        /// <summary>
        /// Inside hdstatbc the name CertificateInfo resolves to this nested class, so SetConfig and
        /// ManageCertificates create it and not the base type.
        /// </summary>
        private class CertificateInfo : CertificateStore.CertificateInfo
        {
            /// <summary>
            /// Asks for a certificate with a private key, which the API server needs for TLS.
            /// </summary>
            public CertificateInfo(string thumbprint) : base(CertificateRequirement.Private, "qualeliaHD-API Instance")
            {
                Thumbprint = thumbprint;
            }
        }

        #endregion

        /// <summary>
        /// Owns the tooltip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbKeys;
        private System.Windows.Forms.GroupBox gbServer;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The designer default of 1614 shows until SetConfig overwrites it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbEnabled;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.GridControl keyGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView keys;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        /// <summary>
        /// Bound to ApiKey and drawn by editButton, which masks the text with '*'. The key is
        /// read-only in the grid and is changed only through the menu.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit editButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Only a layout placeholder: SetConfig swaps it for the CertificatesComboBox in the same
        /// table cell.
        /// </summary>
        private System.Windows.Forms.ComboBox dummyAppCert;
        private System.Windows.Forms.Label label3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Texts and positions come from the form's resource file, and
        /// RowCellClick is wired to KeysRowCellClick here. The OK and Cancel buttons close the
        /// dialog through AcceptButton and CancelButton with their DialogResult values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatbc));
            this.gbKeys = new System.Windows.Forms.GroupBox();
            this.keyGridControl = new DevExpress.XtraGrid.GridControl();
            this.keys = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gbServer = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbEnabled = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.udPort = new System.Windows.Forms.NumericUpDown();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.dummyAppCert = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gbKeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editButton)).BeginInit();
            this.gbServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbKeys
            // 
            this.gbKeys.Controls.Add(this.keyGridControl);
            resources.ApplyResources(this.gbKeys, "gbKeys");
            this.gbKeys.Name = "gbKeys";
            this.gbKeys.TabStop = false;
            // 
            // keyGridControl
            // 
            resources.ApplyResources(this.keyGridControl, "keyGridControl");
            this.keyGridControl.MainView = this.keys;
            this.keyGridControl.Name = "keyGridControl";
            this.keyGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.editButton});
            this.keyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.keys});
            // 
            // keys
            // 
            this.keys.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.keys.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.keys.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUser,
            this.colKey});
            this.keys.GridControl = this.keyGridControl;
            this.keys.Name = "keys";
            this.keys.OptionsMenu.EnableColumnMenu = false;
            this.keys.OptionsView.ShowGroupPanel = false;
            this.keys.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.KeysRowCellClick);
            // 
            // colUser
            // 
            resources.ApplyResources(this.colUser, "User");
            this.colUser.FieldName = "User";
            this.colUser.Name = "User";
            this.colUser.OptionsColumn.AllowEdit = false;
            this.colUser.OptionsColumn.AllowMove = false;
            this.colUser.OptionsFilter.AllowFilter = false;
            // 
            // colKey
            // 
            resources.ApplyResources(this.colKey, "Key");
            this.colKey.ColumnEdit = this.editButton;
            this.colKey.FieldName = "ApiKey";
            this.colKey.Name = "Key";
            this.colKey.OptionsColumn.AllowEdit = false;
            this.colKey.OptionsColumn.AllowMove = false;
            this.colKey.OptionsColumn.ReadOnly = true;
            this.colKey.OptionsFilter.AllowFilter = false;
            this.colKey.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editButton.Name = "editButton";
            this.editButton.PasswordChar = '*';
            this.editButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.editButton.UseSystemPasswordChar = true;
            // 
            // gbServer
            // 
            resources.ApplyResources(this.gbServer, "gbServer");
            this.gbServer.Controls.Add(this.tableLayoutPanel3);
            this.gbServer.Name = "gbServer";
            this.gbServer.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbEnabled
            // 
            resources.ApplyResources(this.cbEnabled, "cbEnabled");
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // udPort
            // 
            resources.ApplyResources(this.udPort, "udPort");
            this.udPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.udPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPort.Name = "udPort";
            this.udPort.Value = new decimal(new int[] {
            1614,
            0,
            0,
            0});
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.udPort, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbEnabled, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.dummyAppCert, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // dummyAppCert
            // 
            this.dummyAppCert.FormattingEnabled = true;
            resources.ApplyResources(this.dummyAppCert, "dummyAppCert");
            this.dummyAppCert.Name = "dummyAppCert";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // FormHdApiConfig
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbKeys);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gbServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHdApiConfig";
            this.gbKeys.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.keyGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editButton)).EndInit();
            this.gbServer.ResumeLayout(false);
            this.gbServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
