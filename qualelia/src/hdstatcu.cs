    /*
     * Presents an OpcConfig for editing and sends a newly built OpcConfig back to the server
     * object on Apply or OK. The constructor copies the loaded configuration into check boxes,
     * security mode combos, certificate combos, an endpoint list bound to a grid, a signal tree
     * and two preference objects whose types are generated at run time with Reflection.Emit.
     * BuildConfiguration reads all of these controls and objects into a new OpcConfig, which
     * OnApplyClick and OnOkClick pass to statusServer.hdstataa after checking the connection
     * status. OnPreferenceValueChanged keeps the all-preferences object and the default-editable
     * subset in step and range checks edits in smart mode, and LoadPolicy, ToSecurityMode and
     * FillSecurityModeCombos share one combo item order. Several handlers fire during
     * construction, so the constructor's call order and the null checks on serverCertificateCombo
     * and helpTopics stop them from acting too early.
     */
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Windows.Forms;
    using Crownwood.DotNetMagic.Controls;
    using hdStat.Build.Package;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using qualelia.CertificateStore;
    using qualelia.CertificateStore.Forms;
    using qualelia.HD.Client.Interfaces;
    using qualelia.HD.Common;
    using qualelia.HD.Common.Status;
    using qualelia.HD.Status.Properties;
    using qualelia.Icons.Gui.All;
    using qualelia.Logging;
    using qualelia.Logging.Abstractions;
    using Microsoft.Extensions.Logging;
    using SecurityMode = qualelia.HD.Common.Status.OpcConfig.SecurityPolicy.SecurityMode;
    using HdTreeMode = qualelia.HD.Client.Interfaces.HdTreeMode;
    using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
    using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

    /// <summary>
    /// Dialog for configuring the OPC UA server.
    /// </summary>
    public class hdstatcu : Form, ICertificateControlsHost
    {
        /// <summary>
        /// All preference definitions; used to look up min and max limits by property name when
        /// validating an edit.
        /// </summary>
        private readonly List<OpcProperty> opcProperties;          // contains all available preferences
        /// <summary>
        /// Dynamic object holding every preference. BuildConfiguration reads its values, so edits
        /// made in smart mode are mirrored into it.
        /// </summary>
        private readonly Object advancedPreferences;               // contains the preferences object with all properties
        /// <summary>
        /// Dynamic object holding only the preferences flagged EditableByDefault. It is shown in
        /// the grid while not in advanced mode.
        /// </summary>
        private readonly Object smartPreferences;                  // contains the preferences object with the properties editable by default

        /// <summary>
        /// Rows shown in the endpoint grid, bound as its DataSource in the constructor. The add,
        /// edit, copy and remove handlers change this list and then call RefreshDataSource, and
        /// BuildConfiguration copies every row into config.Endpoints. Grid row handles are turned
        /// into indexes into this list through GetDataSourceRowIndex before use.
        /// </summary>
        private readonly List<OpcEndpointDataSource> endpoints = new List<OpcEndpointDataSource>();

        /// <summary>
        /// Assigned once in the constructor. Three calls go to it: hdstatz returns the interface
        /// list that the endpoint buttons need, hdstatae returns the key usages for a thumbprint,
        /// and hdstataa receives the built configuration and returns an error text.
        /// </summary>
        private readonly hdstatby statusServer;
        /// <summary>
        /// BuildConfiguration creates a new OpcConfig and does not write to this one, so this
        /// object keeps the values the dialog was opened with. CreatePreferencesObject reads its
        /// IntegerPreferences and ManageCertificates reads its thumbprints.
        /// </summary>
        private readonly OpcConfig configuration;              // contains the configuration the dialog was opened with
        /// <summary>
        /// Starts in smart mode, so the grid first shows smartPreferences and edits are range
        /// checked.
        /// </summary>
        private bool advancedMode = false;   // false means smart mode
        /// <summary>
        /// Holds the user certificates tab while certificate logon is unchecked, so it can be put
        /// back at the same position.
        /// </summary>
        private TabPage removedUserCertsTab = null;
        /// <summary>
        /// Keyed by user name. BuildConfiguration rebuilds the user list from this, so only users
        /// present when the dialog opened are sent back.
        /// </summary>
        private readonly Dictionary<string, CertificatesComboBox> userCertificateCombos = new Dictionary<string, CertificatesComboBox>();
        /// <summary>
        /// Null until the constructor replaces the placeholder combo, and UpdateCertificateWarnings
        /// returns while it is null. Its Target.Thumbprint becomes config.Certificate, and the
        /// value of its selected item is the key for the key usage lookup.
        /// </summary>
        private readonly CertificatesComboBox serverCertificateCombo;
        /// <summary>
        /// Once the warning has been accepted, later switches to advanced mode do not ask again
        /// while this dialog is open.
        /// </summary>
        private bool advancedModeConfirmed = false;
        /// <summary>
        /// The signal tree on the Objects tab. The constructor fills it from the server's node tree
        /// and checks the ids saved in the configuration. BuildConfiguration saves its checked ids
        /// as config.Nodes, and OnDisplayModeChanged sets its Mode from cbDisplayMode.
        /// </summary>
        private readonly hdcfco signalTree;
        /// <summary>
        /// Maps each tab page to a help topic name. It stays null until the end of the constructor,
        /// and UpdateHelpTopic returns early while it is null, so tab changes raised during
        /// construction have no effect.
        /// </summary>
        private readonly Dictionary<Control, string> helpTopics;

        /// <summary>
        /// the welrofen proxy
        /// </summary>
        public qualelia.CertificateStore.ICertificateManagerProxy CertificateManagerProxy
        {
            // Read through the static member chain on every access, so the dialog keeps no proxy
            // reference of its own.
            get { return hdstatcf.hdstatag.hdstataj; }
        }

        /// <summary>
        /// this is a dialog and is therefore always writable
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public IWin32Window Instance
        {
            get { return this; }
        }

        /// <summary>
        /// Returns the logger field, which is created together with the form.
        /// </summary>
        public Microsoft.Extensions.Logging.ILogger Logger
        {
            get { return logger; }
        }

        public ContextMenuStrip PopupMenu
        {
            get { return popupMenu; }
        }

        #region ICertificateControlsHost Members

        public ICertifiable CertificateInfoRoot
        {
            get { return null; }
        }

        public List<int> UsageCategories
        {
            get { return null; }
        }

        /// <summary>
        /// Opens the certificate manager modally. Afterwards every combo is rebuilt from the
        /// configuration the dialog was opened with, so the lists reflect certificates added or
        /// removed in the manager.
        /// </summary>
        public void ManageCertificates()
        {
            // The grid is created outside the manager dialog's using block, so it is disposed only
            // after the combos have been rebuilt, not when the manager dialog closes.
            using (var manager = new ServerCertificatesGrid())
            {
                using (var dialog = new CertificatesManager(manager))
                {
                    // The dialog result is not checked, so the combos are rebuilt whether the
                    // manager was closed with OK or cancelled.
                    dialog.ShowDialog();
                }
                this.serverCertificateCombo.Target = new ServerCertificateInfo(this.configuration.Certificate);
                // Only the Value of each entry is changed and the dictionary itself is not, so
                // assigning Target while enumerating does not invalidate the enumerator.
                foreach (var user in this.userCertificateCombos)
                {
                    // Each key comes from configuration.OpcUsers in the constructor, so Find
                    // locates the matching user.
                    user.Value.Target = new UserCertificateInfo(this.configuration.OpcUsers.Find(item => item.Username == user.Key).Certificate, user.Key);
                }
            }
        }

        public void JumpToCertificateInfoNode(string node)
        {
        }

        /// <summary>
        /// Returns the name unchanged, so display names are shown without any translation.
        /// </summary>
        public string LocalizeDisplayName(string name)
        {
            return name;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. The security mode items are filled before LoadPolicy selects
        /// indexes, configuration is assigned before CreatePreferencesObject reads it, and the tab
        /// is removed before the help topic is chosen.
        /// </summary>
        internal hdstatcu(OpcConfig config, List<OpcProperty> properties, hdstatby server, hdcfck treeFactory)
        {
            // Must come first. It creates every control the constructor touches and connects the
            // CheckedChanged, SelectedIndexChanged and tab handlers, so the assignments below
            // already run those handlers.
            this.InitializeComponent();
            // Needs the controls from InitializeComponent, because it sets images on the buttons,
            // the edit column and the warning pictures.
            this.InitializeIcons();

            // Marks the two policies whose tooltips are built with the same suffix in
            // SetPolicyToolTip.
            this.checkBoxBasic256.Text += " (" + Resources.hdstatdv + ")";
            this.checkBoxBasic128Rsa15.Text += " (" + Resources.hdstatdv + ")";

            // The factory result is cast with as to hdcfco, whose members hdcfat, hdcfab,
            // CheckSignalIds and GetCheckedSignalIds the dialog uses later.
            signalTree = treeFactory.hdcfj(true, HdTreeTypeFilter.ChannelsAndLogicChannelsTime, null, true) as hdcfco;

            // Paired with EndStateChange after the root node is added, so the option changes and
            // the tree fill are applied as one state change.
            signalTree.BeginStateChange();
            signalTree.SetComparer(new PdaSignalComparer());
            signalTree.AllowDrag = false;
            signalTree.ContextOptions = HdTreeContextOptions.Custom;
            signalTree.MultiSelect = true;
            signalTree.LogicalFilter = HdTreeLogicalFilter.ExcludePyramidReduced;
            signalTree.ShowAttachments = true;
            // Check boxes are required because the saved selection is the set of checked ids,
            // which GetCheckedSignalIds reads in BuildConfiguration. The selected nodes are not
            // saved.
            signalTree.ShowCheckboxes = true;
            signalTree.SelectionChanged += OnTreeSelectionChanged;
            // Set before configuration is assigned. OnDisplayModeChanged uses only signalTree,
            // which already exists at this point.
            this.cbDisplayMode.SelectedIndex = (int)config.HdNodesSelectionMode;

            // hdcfat is the control that is added to tableQualeliaHdServerData below, and Fill
            // docking makes it fill its table cell.
            signalTree.hdcfat.Dock = DockStyle.Fill;
            // Called on the server argument because statusServer is not assigned until after the
            // tree is built.
            var root = server.hdstatv();
            // If the server returns no tree, a message is shown and the dialog still opens with an
            // empty object tree.
            if (root is null)
            {
                MessageBox.Show(Resources.hdstatic);
            }
            else
            {
                // CreateNode converts the whole OpcNode tree recursively, and the result is handed
                // to the tree as a single root.
                signalTree.hdcfab(CreateNode(root));
            }

            signalTree.EndStateChange();

            // Checks the nodes saved in the configuration after the tree has been filled, so the
            // ids have nodes to match.
            signalTree.CheckSignalIds(config.Nodes, false);

            // Added without a cell position, so the table places the tree in the next free cell
            // after the display mode label and combo, which the designer puts in row 0.
            this.tableQualeliaHdServerData.Controls.Add(signalTree.hdcfat);
            // A span of 2 lets the tree cover both columns under the label and the combo.
            this.tableQualeliaHdServerData.SetColumnSpan(signalTree.hdcfat, 2);

            // Must run before LoadPolicy, because LoadPolicy selects indexes 0 to 2 that only
            // exist after the items have been added.
            this.FillSecurityModeCombos();

            statusServer = server;

            configuration = config;

            // Each endpoint is copied into a mutable OpcEndpointDataSource, so edits in the grid
            // do not change configuration.Endpoints.
            foreach (OpcEndpoint endpoint in configuration.Endpoints)
            {
                endpoints.Add(new OpcEndpointDataSource(endpoint.Interface, endpoint.IpAddress, endpoint.Port, endpoint.Protocol, endpoint.Url));
            }
            // A plain List raises no change notifications, so every handler that changes the list
            // calls RefreshDataSource afterwards.
            tableEndpoints.DataSource = endpoints;

            this.checkBoxAnonymousAuth.Checked = configuration.AuthenticationAnonymous;
            // Setting these check boxes fires OnAuthenticationCheckedChanged when the value
            // changes. If user logon becomes checked while certificate logon is still unchecked,
            // the user certificates tab is removed here, and the next line puts it back if
            // certificate logon is also on.
            this.checkBoxHdAuthentication.Checked = configuration.AuthenticationHdUser;
            this.checkBoxCertificateAuthentication.Checked = configuration.AuthenticationCertificate;
            this.checkBoxNoneSecurity.Checked = configuration.PolicyNone.Enabled;

            // Setting Checked fires the CheckedChanged handlers. UpdateCertificateWarnings returns
            // early here because serverCertificateCombo is still null.
            LoadPolicy(this.checkBoxBasic128Rsa15, this.comboBoxBasic128Rsa15, configuration.PolicyBasic128Rsa15);
            LoadPolicy(this.checkBoxBasic256, this.comboBoxBasic256, configuration.PolicyBasic256);
            LoadPolicy(this.checkBoxAes128_Sha256_RsaOaep, this.comboBoxAes128_Sha256_RsaOaep, configuration.PolicyAes128_Sha256_RsaOaep);
            LoadPolicy(this.checkBoxBasic256Sha256, this.comboBoxBasic256Sha256, configuration.PolicyBasic256Sha256);
            LoadPolicy(checkBoxAes256_Sha256_RsaPss, comboBoxAes256_Sha256_RsaPss, configuration.PolicyAes256_Sha256_RsaPss);

            // Replaces the designer placeholder with the certificate combo, then moves it into the
            // placeholder's cell at column 1, row 1.
            this.serverCertificateCombo = CertificatesComboBox.ReplaceCombobox(this.serverCertPlaceholder, this, string.Empty);
            this.tableLayoutEnableServer.SetColumn(serverCertificateCombo, 1);
            this.tableLayoutEnableServer.SetRow(serverCertificateCombo, 1);
            // Target is set before the handler below is attached, so OnServerCertificateChanged
            // cannot run for this initial value. BuildConfiguration later reads the thumbprint
            // back from Target.
            serverCertificateCombo.Target = new ServerCertificateInfo(configuration.Certificate);

            ((ComboBoxEdit)this.serverCertificateCombo).SelectedIndexChanged += this.OnServerCertificateChanged;

            // With a null list no user rows or combos are created and userCertificateCombos stays
            // empty, so BuildConfiguration adds no users.
            if (configuration.OpcUsers != null)
            {
                // One extra row for the header labels that the designer places in row 0.
                gridAuthCertificates.RowCount = configuration.OpcUsers.Count + 1;
                for (var i = 0; i < configuration.OpcUsers.Count; i++)
                {
                    // One auto-size row per user. The label and the combo are added without cell
                    // positions, so the panel places them in the next free cells: the label under
                    // the user name header and the combo under the certificate header.
                    gridAuthCertificates.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    gridAuthCertificates.Controls.Add(new System.Windows.Forms.Label
                    {
                        Text = configuration.OpcUsers[i].Username,
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                    });

                    var combo = new ComboBox();
                    gridAuthCertificates.Controls.Add(combo);

                    // The plain ComboBox is added to the grid first so ReplaceCombobox can swap it
                    // in place for the certificate combo.
                    var comboWrapper = CertificatesComboBox.ReplaceCombobox(combo, this, string.Empty);
                    comboWrapper.Target = new UserCertificateInfo(configuration.OpcUsers[i].Certificate, configuration.OpcUsers[i].Username);
                    // Fill docking makes the certificate combo as wide as its column.
                    comboWrapper.Dock = DockStyle.Fill;
                    // A duplicate user name makes Dictionary.Add throw ArgumentException, and the
                    // exception propagates out of the constructor.
                    userCertificateCombos.Add(configuration.OpcUsers[i].Username, comboWrapper);
                }
            }

            // This check box has no CheckedChanged handler, and only BuildConfiguration reads its
            // value.
            this.checkBoxEnableOpcUaModule.Checked = configuration.Enabled;

            // Runs before helpTopics is assigned. If it raises SelectionChanged, UpdateHelpTopic
            // returns early on the null check.
            this.tabControlConfiguration.SelectedIndex = 0;

            // Kept for OnPreferenceValueChanged, which looks up MinValue and MaxValue by property
            // name.
            this.opcProperties = properties;
            // Type names must differ. Each call defines a new dynamic assembly and type, so the
            // two objects are unrelated types that share property names.
            this.advancedPreferences = this.CreatePreferencesObject("MyAdvancedPreferencesClass", properties);
            this.smartPreferences = this.CreatePreferencesObject("MySmartPreferencesClass", properties.Where(a => a.EditableByDefault).ToList());
            // The smart object is shown first, which matches advancedMode starting as false.
            this.propertyGrid1.SelectedObject = this.smartPreferences;

            // OnAdvancedModeClick uses the same resource while in smart mode, so the button text
            // matches the grid from the start.
            this.buttonPreferencesAdvancedMode.Text = Resources.hdstatid;

            // Removes the user certificates tab when certificate logon is off in the loaded
            // configuration.
            this.UpdateUserCertsTab(null, null);

            // A tab without an entry gives a null topic in UpdateHelpTopic.
            this.helpTopics = new Dictionary<Control, string>
                         {
                             {this.tabGeneral, "HdSv_OPC_UA_Server_configuration"},
                             {this.tabObjects, "HdSv_OPCUA_Server_Objects_folder"},
                             {this.tabUserCerts, "HdSv_OPCUA_Server_User_certificates"},
                             {this.tabPrefs, "HdSv_OPCUA_Server_Preferences"},
                         };
            // Sets the topic for the tab at index 0, because any SelectionChanged raised during
            // construction returned early while helpTopics was null.
            this.UpdateHelpTopic(this.tabControlConfiguration.SelectedTab);
        }

        #endregion Constructor

        /// <summary>
        /// Replaces the designer images with 16 pixel images from the icon library. All five policy
        /// error pictures get the same red warning image, and UpdateCertificateWarning controls
        /// whether each one is visible.
        /// </summary>
        private void InitializeIcons()
        {
            this.Icon = Ico.Opcua();
            this.btnEndpointRemove.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
            this.btnEndpointCopy.Image = Images.Copy(16);
            this.btnEndpointAdd.Image = Images.PlusGreen(16);
            this.colEdit.AppearanceCell.Image = qualelia.Icons.Gui.Standard.Images.Info(16);
            this.picLogonWarning.Image = qualelia.Icons.Gui.Standard.Images.Warning(16);
            this.picErrorBasic256.Image = Images.CircleWarningFilledRed(16);
            this.picErrorBasic128Rsa15.Image = Images.CircleWarningFilledRed(16);
            this.picErrorBasic256Sha256.Image = Images.CircleWarningFilledRed(16);
            this.picErrorAes128_Sha256_RsaOaep.Image = Images.CircleWarningFilledRed(16);
            this.picErrorAes256_Sha256_RsaPss.Image = Images.CircleWarningFilledRed(16);
        }

        #region classloader

        /// <summary>
        /// Creates an object containing properties defined by the input. Those properties will have the
        /// values from the opcConfig class (by matching names), or the default if there's no match.
        /// </summary>
        private object CreatePreferencesObject(string typeName, List<OpcProperty> typeProperties)
        {
            // The generated type is public with a default constructor so Activator.CreateInstance
            // and the PropertyGrid can use it.
            var tb = CreateTypeBuilder(typeName);

            // FamANDAssem (2) combined with Family (4) gives 6, the Public access value, so the
            // constructor is public. SpecialName and RTSpecialName mark the method as a
            // constructor.
            tb.DefineDefaultConstructor(
                    MethodAttributes.FamANDAssem |
                    MethodAttributes.Family |
                    MethodAttributes.SpecialName |
                    MethodAttributes.RTSpecialName);

            // One property is defined per definition, in the order of typeProperties.
            foreach (OpcProperty property in typeProperties)
            {
                AddProperty(tb, property);
            }
            
            // CreateType completes the type, and no members can be added to tb after this.
            Type obj = tb.CreateType();
            // Every backing field of the new instance is null until the loop below assigns it.
            object retVal = Activator.CreateInstance(obj);

            // GetProperties returns the public instance properties, which are exactly the ones
            // AddProperty generated, because all their accessors are public.
            PropertyInfo[] properties = obj.GetProperties();
            for (int i = 0; i < properties.Length; ++i)
            {
                var prop = properties[i];

                // if we've set this preference ourselves, set its value to that - otherwise default to default
                if (this.configuration.IntegerPreferences.TryGetValue(prop.Name, out long value))
                {
                    // The value is passed through the generated setter, so it goes through
                    // OpcProperty.RemoveSuffix before it is stored.
                    prop.SetValue(retVal, value.ToString());
                }
                else
                {
                    // Each property was generated from typeProperties, so Find always locates the
                    // definition with the same name.
                    prop.SetValue(retVal, typeProperties.Find(a => a.Name == prop.Name).Value.ToString());
                }
            }

            return retVal;
        }

        /// <summary>
        /// Generates a string property backed by a private field named "_" plus the property name.
        /// BuildConfiguration relies on that prefix when it strips the first character.
        /// </summary>
        private static void AddProperty(TypeBuilder typeBuilder, OpcProperty property)
        {
            // The field is private, so BuildConfiguration finds it with BindingFlags.NonPublic and
            // the PropertyGrid does not show it.
            FieldBuilder field = typeBuilder.DefineField("_" + property.Name, typeof(string), FieldAttributes.Private);
            // Null parameter types make this a plain property rather than an indexer.
            PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(
                    property.Name,
                    PropertyAttributes.HasDefault,
                    typeof(string),
                    null);
            // Category groups the property in the PropertyGrid, and Description is shown in the
            // grid's help pane.
            propertyBuilder.SetCustomAttribute(
                    new CustomAttributeBuilder(
                        typeof(CategoryAttribute).GetConstructor(new Type[] {typeof(string)}),
                        new object[] {property.Group}));
            propertyBuilder.SetCustomAttribute(
                    new CustomAttributeBuilder(
                        typeof(DescriptionAttribute).GetConstructor(new Type[] {typeof(string)}),
                        new object[] {property.Description}));

            // Same access arithmetic as the constructor: FamANDAssem plus Family is Public.
            // HideBySig with SpecialName is the usual marking for a property accessor.
            MethodBuilder getter = typeBuilder.DefineMethod(
                    "get_" + property.Name,
                    MethodAttributes.FamANDAssem |
                    MethodAttributes.Family |
                    MethodAttributes.HideBySig |
                    MethodAttributes.SpecialName,
                    typeof(string), new Type[] {});
            ILGenerator getterIl = getter.GetILGenerator();
            getterIl.Emit(OpCodes.Ldarg_0);
            // Leaves the stored string on the evaluation stack. Without a suffix it is returned as
            // it is.
            getterIl.Emit(OpCodes.Ldfld, field);
            // With a suffix, the getter returns field + " " + suffix. For example, "500" with
            // suffix "ms" displays as "500 ms".
            if (!String.IsNullOrWhiteSpace(property.Suffix))
            {
                // The three-string Concat takes the field value, a space and the suffix. Concat
                // treats a null field as empty, so an unset value with suffix "ms" displays as "
                // ms".
                getterIl.Emit(OpCodes.Ldstr, " ");
                getterIl.Emit(OpCodes.Ldstr, property.Suffix);
                getterIl.Emit(OpCodes.Call, typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string), typeof(string) }));
            }
            // Returns the string on top of the stack, which is either the raw field or the
            // concatenation.
            getterIl.Emit(OpCodes.Ret);

            // Public like the getter, so the PropertyGrid can write the property and
            // OnPreferenceValueChanged can set it through reflection.
            MethodBuilder setter = typeBuilder.DefineMethod(
                    "set_" + property.Name,
                    MethodAttributes.FamANDAssem |
                    MethodAttributes.Family |
                    MethodAttributes.HideBySig |
                    MethodAttributes.SpecialName,
                    typeof(void),
                    new[] {typeof(string)});
            ILGenerator setterIl = setter.GetILGenerator();
            // The setter calls OpcProperty.RemoveSuffix with the incoming value and the current
            // field value, and stores the result in the field.
            setterIl.Emit(OpCodes.Ldarg_0);
            setterIl.Emit(OpCodes.Ldarg_1);
            setterIl.Emit(OpCodes.Ldarg_0);
            setterIl.Emit(OpCodes.Ldfld, field);
            // Called as a static method. The two values on top of the stack (new value, then old
            // field value) are its arguments, and the instance loaded first stays below for Stfld.
            // GetMethod looks up public methods by name alone, so OpcProperty must have exactly
            // one public method with this name.
            setterIl.Emit(OpCodes.Call, typeof(OpcProperty).GetMethod("RemoveSuffix"));
            // Stores RemoveSuffix's result into the field of the instance loaded by the first
            // Ldarg_0.
            setterIl.Emit(OpCodes.Stfld, field);
            setterIl.Emit(OpCodes.Ret);

            // Links the accessors to the property. PropertyInfo.GetValue and SetValue call these
            // methods.
            propertyBuilder.SetGetMethod(getter);
            propertyBuilder.SetSetMethod(setter);
        }

        /// <summary>
        /// Each call creates a separate run-only dynamic assembly in the current AppDomain, which
        /// stays loaded for the life of the process.
        /// </summary>
        private static TypeBuilder CreateTypeBuilder(string typeName)
        {
            string name = typeName;
            AssemblyName assemblyName = new AssemblyName(name);
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("MainModule");
            return moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.AutoClass |
                       TypeAttributes.BeforeFieldInit | TypeAttributes.AutoLayout);
        }

        /// <summary>
        /// Width of the most recently built tooltip. OnToolTipCalcSize applies it, so every builder
        /// must set it before returning.
        /// </summary>
        private int toolTipWidth = 150;

        /// <summary>
        /// Key usages per certificate thumbprint, cached for the lifetime of the dialog so repeated
        /// warning updates do not query the server again.
        /// </summary>
        private readonly Dictionary<string, List<CertificateKeyUsage>> keyUsageCache =
                                                new Dictionary<string, List<CertificateKeyUsage>>();

        private readonly Microsoft.Extensions.Logging.ILogger logger =
                                                            new QualeliaLogger("brameDex", qualeliaLogger.Logger);

        private readonly ContextMenuStrip popupMenu = new ContextMenuStrip();

        #endregion classloader

        #region formgui

        /// <summary>
        /// Any node type other than Text or Digital is shown as an analog signal.
        /// </summary>
        private static LogicalType GetLogicalType(OpcNodeType nodeType)
        {
            switch (nodeType)
            {
                case OpcNodeType.Text:
                    return LogicalType.TimeText;
                case OpcNodeType.Digital:
                    return LogicalType.TimeDigital;
                default:
                    return LogicalType.TimeAnalog;
            }
        }

        /// <summary>
        /// Recursively converts the server's node tree. Key carries the node id, and non-folder
        /// nodes get a signal tag and a type icon.
        /// </summary>
        private static Node CreateNode(OpcNode node)
        {
            Node treeNode = new Node(node.DisplayName);
            treeNode.Key = node.NodeId;

            if (node.NodeType == OpcNodeType.Folder)
            {
                // Folders get only an image and no Tag, so they carry no signal.
                treeNode.Image = Images.FolderClosed(16);
            }
            else
            {
                // GetLogicalType is evaluated here and again for the image index below. Both calls
                // use the same node type, so the icon matches the signal's type.
                TimeReaderSignal tClassSignal = new TimeReaderSignal(
                        string.Empty,
                        GetLogicalType(node.NodeType),
                        new HdSegmentText(node.DisplayName, node.Description, "", ""),
                        true,
                        true,
                        false,
                        DataTypeX.EquiTime,
                        DataTypeY.Double);
                treeNode.Tag = tClassSignal;
                treeNode.ImageIndex = hdcfcp.hdcfc(GetLogicalType(node.NodeType));
            }

            // Children are converted in their given order, and the recursion goes as deep as the
            // server's tree.
            foreach (OpcNode child in node.Children)
            {
                treeNode.Nodes.Add(CreateNode(child));
            }

            return treeNode;
        }

        private void OnTreeSelectionChanged()
        {
        }

        /// <summary>
        /// Function for the event corresponding to the application's confirmation button
        /// </summary>
        private void OnApplyClick(object sender, EventArgs e)
        {
            OpcConfig config;
            try
            {
                // Any exception, such as a non-numeric preference in Convert.ToInt64, is reported
                // to the user and stops the apply.
                config = this.BuildConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.hdstatek, ex.Message), Resources.hdstatig,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns without contacting the server, and the dialog stays open with its
                // values.
                return;
            }

            // The configuration is built first, so input errors are reported even when the
            // connection is offline.
            if (global::hdstatcf.hdstatag?.hdstatai?.hdstatb() != HdConnectionStatus.Online)
            {
                // Also reached when hdstatag or hdstatai is null, because the null-conditional
                // chain then yields null, which is not equal to Online.
                MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An empty or null result means success. Any other text is the server's error message.
            string error = this.statusServer.hdstataa(config, global::hdstatcf.hdstatag.hdstatak);

            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(string.Format(Resources.hdstateg, error), Resources.hdstatig,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // On success the dialog stays open, unlike OnOkClick, which closes it.
                MessageBox.Show(Resources.hdstatcq, Resources.hdstatig,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same sequence as OnApplyClick, but the dialog closes only when the server reports no
        /// error.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            OpcConfig config;
            try
            {
                config = this.BuildConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.hdstatek, ex.Message), Resources.hdstatig,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (global::hdstatcf.hdstatag?.hdstatai?.hdstatb() != HdConnectionStatus.Online)
            {
                MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string error = this.statusServer.hdstataa(config, global::hdstatcf.hdstatag.hdstatak);

            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(string.Format(Resources.hdstateg, error), Resources.hdstatig,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The dialog closes only after the server has accepted the configuration. When the
                // server reports an error, the dialog stays open so the values can be corrected.
                Close();
            }
        }

        /// <summary>
        /// Builds the OPC configuration from the values entered in the dialog.
        /// </summary>
        /// <returns>The constructed configuration</returns>
        private OpcConfig BuildConfiguration()
        {
            // Starts from a new OpcConfig, so any setting this method does not write keeps the
            // OpcConfig default, not the value the dialog was opened with.
            OpcConfig config = new OpcConfig();

            // Enabled, authentication and policies
            config.Enabled = this.checkBoxEnableOpcUaModule.Checked;
            config.AuthenticationAnonymous = this.checkBoxAnonymousAuth.Checked;
            config.AuthenticationHdUser = this.checkBoxHdAuthentication.Checked;
            config.AuthenticationCertificate = this.checkBoxCertificateAuthentication.Checked;

            config.PolicyNone.Enabled = this.checkBoxNoneSecurity.Checked;
            // This policy has no mode combo and always uses SecurityMode.None.
            config.PolicyNone.Mode = SecurityMode.None;

            // A disabled policy is always stored with Mode None. LoadPolicy treats Mode None as
            // unchecked whatever Enabled says.
            config.PolicyBasic128Rsa15.Enabled = checkBoxBasic128Rsa15.Checked;
            // For example, a checked Basic128Rsa15 with "Sign & Encrypt" selected has index 1,
            // which ToSecurityMode turns into (SecurityMode)2.
            if (config.PolicyBasic128Rsa15.Enabled)
            {
                config.PolicyBasic128Rsa15.Mode = ToSecurityMode(comboBoxBasic128Rsa15.SelectedIndex);
            }
            else
            {
                config.PolicyBasic128Rsa15.Mode = SecurityMode.None;
            }

            config.PolicyBasic256.Enabled = checkBoxBasic256.Checked;
            if (config.PolicyBasic256.Enabled)
            {
                config.PolicyBasic256.Mode = ToSecurityMode(comboBoxBasic256.SelectedIndex);
            }
            else
            {
                config.PolicyBasic256.Mode = SecurityMode.None;
            }

            config.PolicyAes128_Sha256_RsaOaep.Enabled = checkBoxAes128_Sha256_RsaOaep.Checked;
            if (config.PolicyAes128_Sha256_RsaOaep.Enabled)
            {
                config.PolicyAes128_Sha256_RsaOaep.Mode = ToSecurityMode(comboBoxAes128_Sha256_RsaOaep.SelectedIndex);
            }
            else
            {
                config.PolicyAes128_Sha256_RsaOaep.Mode = SecurityMode.None;
            }

            config.PolicyBasic256Sha256.Enabled = checkBoxBasic256Sha256.Checked;
            if (config.PolicyBasic256Sha256.Enabled)
            {
                config.PolicyBasic256Sha256.Mode = ToSecurityMode(comboBoxBasic256Sha256.SelectedIndex);
            }
            else
            {
                config.PolicyBasic256Sha256.Mode = SecurityMode.None;
            }

            config.PolicyAes256_Sha256_RsaPss.Enabled = checkBoxAes256_Sha256_RsaPss.Checked;
            if (config.PolicyAes256_Sha256_RsaPss.Enabled)
            {
                config.PolicyAes256_Sha256_RsaPss.Mode = ToSecurityMode(comboBoxAes256_Sha256_RsaPss.SelectedIndex);
            }
            else
            {
                config.PolicyAes256_Sha256_RsaPss.Mode = SecurityMode.None;
            }

            string thumbprint = this.serverCertificateCombo.Target.Thumbprint;
            // A missing thumbprint becomes an empty string, so Certificate is never null.
            config.Certificate = thumbprint != null ? thumbprint.ToString() : string.Empty;

            // Sends one OpcUser per combo created in the constructor. Users are added to
            // config.OpcUsers, so the new OpcConfig must already provide that list.
            foreach (var user in this.userCertificateCombos)
            {
                // The thumbprint variable is reused for each user, and a user whose combo has no
                // thumbprint gets an empty string.
                thumbprint = user.Value.Target.Thumbprint;
                config.OpcUsers.Add(new OpcUser
                {
                    Username = user.Key,
                    Certificate = thumbprint != null ? thumbprint.ToString() : string.Empty
                });
            }

            // Reads the private backing fields directly, so the stored values carry no display
            // suffix. Name.Substring(1) drops the "_" prefix, for example "_Timeout" becomes
            // "Timeout".
            foreach (FieldInfo item in this.advancedPreferences.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                // Each field holds the stored text, for example "500", which Convert.ToInt64 turns
                // into 500. Text that is not a number throws FormatException, and OnApplyClick and
                // OnOkClick report it. The indexer overwrites existing keys, so each name appears
                // only once.
                config.IntegerPreferences[item.Name.Substring(1)] = Convert.ToInt64(item.GetValue(this.advancedPreferences));
            }

            // Copies each row so the configuration does not share objects with the grid's data
            // source.
            config.Endpoints = endpoints.Select(a => new OpcEndpoint
            {
                Interface = a.Interface,
                IpAddress = a.IpAddress,
                Port = a.Port,
                Protocol = a.Protocol,
                Url = a.Url
            }).ToList();

            // Saves the display mode along with the checked ids, so the tree is restored in the
            // same mode next time.
            config.Nodes = signalTree.GetCheckedSignalIds(String.Empty, true).ToList();
            // The display mode index is cast directly to the enum, so the three combo items must
            // keep the enum's order. The constructor and OnDisplayModeChanged use the same index
            // mapping.
            config.HdNodesSelectionMode = (qualelia.HD.Common.HdTreeMode)this.cbDisplayMode.SelectedIndex;

            return config;
        }

        /// <summary>
        /// Inverse of the index mapping in LoadPolicy. Index 0 becomes (SecurityMode)1, index 1
        /// becomes (SecurityMode)2, and index 2 or higher becomes All. This assumes Sign and
        /// SignAndEncrypt have the values 1 and 2.
        /// </summary>
        private static SecurityMode ToSecurityMode(int index)
        {
            // -1 means nothing is selected.
            if (index == -1)
            {
                return SecurityMode.None;
            }

            return index < 2 ? (SecurityMode)(index + 1) : SecurityMode.All;
        }

        // These are used to enable[disable] the combo boxes whenever a checkbox is checked[unchecked]

        private void OnAes128CheckedChanged(object sender, EventArgs e)
        {
            // The combo is usable only while its policy is checked. The warnings are recomputed
            // because they depend on which policies are checked.
            this.comboBoxAes128_Sha256_RsaOaep.Enabled = this.checkBoxAes128_Sha256_RsaOaep.Checked;
            UpdateCertificateWarnings();
        }

        /// <summary>
        /// Like every policy handler, this also runs from LoadPolicy in the constructor whenever
        /// Checked changes, and UpdateCertificateWarnings returns early at that point.
        /// </summary>
        private void OnBasic256Sha256CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxBasic256Sha256.Enabled = this.checkBoxBasic256Sha256.Checked;
            UpdateCertificateWarnings();
        }

        private void OnAes256CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxAes256_Sha256_RsaPss.Enabled = this.checkBoxAes256_Sha256_RsaPss.Checked;
            UpdateCertificateWarnings();
        }

        private void OnBasic256CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxBasic256.Enabled = this.checkBoxBasic256.Checked;
            UpdateCertificateWarnings();
        }

        private void OnBasic128CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxBasic128Rsa15.Enabled = this.checkBoxBasic128Rsa15.Checked;
            UpdateCertificateWarnings();
        }


        /// <summary>
        /// Defines the behaviour of checkbox and combobox correspondent to a security policy
        /// </summary>
        /// <param name="checkBox">Checkbox</param>
        /// <param name="comboBox">Combobox</param>
        /// <param name="policy">Configuration of specified policy</param>
        private static void LoadPolicy(CheckEdit checkBox, ComboBoxEdit comboBox, OpcConfig.SecurityPolicy policy)
        {
            // Get current configuration
            checkBox.Checked = policy.Enabled;
            // Setting Checked has already run the check box handler, which set the combo's enabled
            // state. This line also covers the case where Checked did not change and raised no
            // event.
            comboBox.Enabled = policy.Enabled;

            // Modify selectedIndex if the only combo-box option is None
            var index = 0;
            // The mode decides the combo index. A policy stored as Enabled with Mode None is shown
            // unchecked, so saving it again writes Enabled false.
            switch (policy.Mode)
            {
                case (qualelia.HD.Common.Status.OpcConfig.SecurityPolicy.SecurityMode.None):
                    checkBox.Checked = false;
                    comboBox.Enabled = false;
                    break;
                case (qualelia.HD.Common.Status.OpcConfig.SecurityPolicy.SecurityMode.Sign):
                    index = 0;
                    break;
                case (qualelia.HD.Common.Status.OpcConfig.SecurityPolicy.SecurityMode.SignAndEncrypt):
                    index = 1;
                    break;
                case (qualelia.HD.Common.Status.OpcConfig.SecurityPolicy.SecurityMode.All):
                    index = 2;
                    break;
            }

            // For Mode None the index stays 0, so the disabled combo shows "Sign". A change of
            // index raises SelectedIndexChanged, which runs UpdateCertificateWarnings, and that
            // returns early inside the constructor.
            comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// The item order must match ToSecurityMode and LoadPolicy: 0 Sign, 1 Sign &amp; Encrypt, 2
        /// both. The None policy has no combo, so it gets no items.
        /// </summary>
        private void FillSecurityModeCombos()
        {
            // Walks the controls of the policy table and fills only the ComboBoxEdit ones, which
            // are the five mode combos. Check boxes and error pictures are skipped.
            foreach (Control control in this.tableSecurityPolicies.Controls)
            {
                var cbBox = control as ComboBoxEdit;
                if (cbBox is null) continue;
                ComboBoxItemCollection comboItems = cbBox.Properties.Items;
                // Fixed English texts, not resources. The array is rebuilt for every combo.
                string[] modes = new[] {"Sign", "Sign & Encrypt", "Sign + Sign & Encrypt"};
                // Adds to any existing items, so a second call would list each mode twice. The
                // constructor calls this method once.
                comboItems.AddRange(modes);
                // Selecting index 0 may raise SelectedIndexChanged. OnSecurityModeChanged then
                // returns early in UpdateCertificateWarnings because serverCertificateCombo is
                // still null.
                cbBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// colEdit is an unbound column. Every row gets the info icon that acts as its edit button.
        /// </summary>
        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column == this.colEdit)
            {
                e.Value = qualelia.Icons.Gui.Standard.Images.Info(16);
            }
        }

        private void OnEndpointAddClick(object sender, EventArgs e)
        {
            // A null interface list means the server could not provide interfaces. In that case no
            // endpoint dialog is opened.
            List<ServerInterface> interfaces = statusServer.hdstatz();
            if (interfaces == null)
            {
                MessageBox.Show(Resources.hdstathr);
                return;
            }

            // Passes null as the endpoint, whereas EditEndpoint passes the row being edited.
            using (var dialog = new EndpointEditor(Resources.hdstath, interfaces,
                                    Resources.hdstatk, null, Ico.PlusGreen()))
            {
                // Cancelling leaves the list untouched.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // The values are read from the editor's controls inside the using block, before
                // the dialog is disposed. The new row is appended at the end of the list.
                this.endpoints.Add(new OpcEndpointDataSource((string)dialog.cbInterface.Text, dialog.cbAddress.Text,
                    (int)dialog.sePort.Value, (string)dialog.cbProtocol.Text, (string)dialog.tbResult.Text));
                this.tableEndpoints.RefreshDataSource();
            }
        }

        /// <summary>
        /// index is a data source index, not a grid row handle, so it indexes endpoints directly.
        /// </summary>
        private void EditEndpoint(int index)
        {
            // Same interface check as for adding: without interfaces from the server the editor is
            // not opened.
            List<ServerInterface> interfaces = statusServer.hdstatz();
            if (interfaces == null)
            {
                MessageBox.Show(Resources.hdstathr);
                return;
            }

            using (var dialog = new EndpointEditor(Resources.hdstatjo, interfaces,
                                    Resources.hdstatdy, this.endpoints[index], qualelia.Icons.Gui.All.Ico.Edit()))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // Written only after OK, directly into the bound row object, so cancelling leaves
                // the row unchanged.
                this.endpoints[index].Interface = (string)dialog.cbInterface.Text;
                this.endpoints[index].IpAddress = dialog.cbAddress.Text;
                this.endpoints[index].Port = (int)dialog.sePort.Value;
                this.endpoints[index].Protocol = (string)dialog.cbProtocol.Text;
                this.endpoints[index].Url = (string)dialog.tbResult.Text;
                // The grid must be told to redraw because the row object raises no property change
                // notifications.
                this.tableEndpoints.RefreshDataSource();
            }
        }

        private void OnEndpointsMouseClick(object sender, MouseEventArgs e)
        {
            // CalcHitInfo turns the mouse position into the row and column under the cursor.
            var hitInfo = this.tableEndpointsMainView.CalcHitInfo(e.Location);

            // Only a click on the icon column opens the editor; a double click anywhere on the row
            // does the same.
            if (hitInfo.InRow && hitInfo.Column == this.colEdit)
            {
                // GetDataSourceRowIndex turns the grid's row handle into an index into endpoints.
                this.EditEndpoint(this.tableEndpointsMainView.GetDataSourceRowIndex(hitInfo.RowHandle));
            }
        }

        private void OnEndpointsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var hitInfo = this.tableEndpointsMainView.CalcHitInfo(e.Location);

            // A double click on any cell of a row opens the editor, including the icon column.
            if (hitInfo.InRow)
            {
                this.EditEndpoint(this.tableEndpointsMainView.GetDataSourceRowIndex(hitInfo.RowHandle));
            }
        }

        /// <summary>
        /// Relies on a valid focused row. OnEndpointFocusedRowChanged disables this button
        /// otherwise.
        /// </summary>
        private void OnEndpointRemoveClick(object sender, EventArgs e)
        {
            this.endpoints.RemoveAt(this.tableEndpointsMainView.GetDataSourceRowIndex(this.tableEndpointsMainView.FocusedRowHandle));
            this.tableEndpoints.RefreshDataSource();
        }

        private void OnEndpointFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Remove and copy need a focused data row. Negative handles, such as no focused row,
            // disable them.
            if (this.tableEndpointsMainView.FocusedRowHandle >= 0 && this.tableEndpointsMainView.FocusedRowHandle < this.endpoints.Count)
            {
                this.btnEndpointRemove.Enabled = true;
                this.btnEndpointCopy.Enabled = true;
            }
            else
            {
                this.btnEndpointRemove.Enabled = false;
                this.btnEndpointCopy.Enabled = false;
            }
        }

        private void OnEndpointCopyClick(object sender, EventArgs e)
        {
            // The copy needs no interface list, but the server is still checked so copying is
            // blocked while it cannot provide interfaces.
            if (statusServer.hdstatz() == null)
            {
                MessageBox.Show(Resources.hdstathr);
                return;
            }

            // This index is computed once and used both to read the source row and to place the
            // copy. For example, copying the second of rows A, B, C gives A, B, copy of B, C.
            var row = this.tableEndpointsMainView.GetDataSourceRowIndex(this.tableEndpointsMainView.FocusedRowHandle);
            var data = this.endpoints[row];

            // The copy is inserted directly after its source row.
            this.endpoints.Insert(row + 1, new OpcEndpointDataSource(data));

            this.tableEndpoints.RefreshDataSource();
        }

        /// <summary>
        /// The user certificates tab is at index 2, between Objects and Preferences, as ordered in
        /// the designer. The removed page is kept so that it can be reinserted.
        /// </summary>
        private void UpdateUserCertsTab(object sender, EventArgs e)
        {
            // With the tab removed, the pages are General, Objects and Preferences, so inserting
            // at index 2 puts the tab back before Preferences.
            if (this.checkBoxCertificateAuthentication.Checked && this.removedUserCertsTab != null)
            {
                this.tabControlConfiguration.TabPages.Insert(2, this.removedUserCertsTab);
                this.removedUserCertsTab = null;
            }
            else if (!this.checkBoxCertificateAuthentication.Checked && this.removedUserCertsTab == null)
            {
                // removedUserCertsTab also serves as the state: non-null means the tab is removed.
                // Each branch therefore runs at most once between changes of the check box, and
                // the tab is never removed or inserted twice.
                this.removedUserCertsTab = this.tabUserCerts;
                this.tabControlConfiguration.TabPages.RemoveAt(2);
            }
        }

        /// <summary>
        /// Only entering advanced mode asks for confirmation, and only until it has been confirmed
        /// once. Switching back to smart mode never asks.
        /// </summary>
        private void OnAdvancedModeClick(object sender, EventArgs e)
        {
            // In smart mode with no confirmation yet, Yes sets advancedModeConfirmed and falls
            // through to the toggle, while No makes the first condition false and the else-if
            // returns. Once confirmed, or in advanced mode, the first condition fails before
            // MessageBox is shown and the else-if is false, so the mode toggles at once.
            if (!advancedMode && !advancedModeConfirmed && MessageBox.Show(Resources.hdstatii, Resources.hdstatih, MessageBoxButtons.YesNo,
                     MessageBoxIcon.Warning) == DialogResult.Yes)
                advancedModeConfirmed = true;
            else if (!advancedMode && !advancedModeConfirmed)
                return;

            advancedMode = !advancedMode;
            // The button shows hdstatie in advanced mode and hdstatid in smart mode, the same text
            // the constructor sets.
            this.buttonPreferencesAdvancedMode.Text = advancedMode ? Resources.hdstatie : Resources.hdstatid;
            // Switching changes only which object the grid shows. Edits were already mirrored into
            // the other object when they were made.
            this.propertyGrid1.SelectedObject = advancedMode ? this.advancedPreferences : this.smartPreferences;
            // Refresh redraws the grid with the new object's categories and values.
            this.propertyGrid1.Refresh();
        }

        private void OnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens the link text from the tooltip with the shell.
            System.Diagnostics.Process.Start(e.Text);
        }

        /// <summary>
        /// Moves the tooltip 17 pixels left and to just below the bottom edge of the control.
        /// </summary>
        private void OnToolTipBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            Rectangle rec = e.ObjectBounds;
            // For example, a control 20 pixels high gets bounds moved 17 pixels left and 19 pixels
            // down, so the tooltip starts just under its bottom edge.
            rec.Offset(-17, rec.Height - 1);
            e.ObjectBounds = rec;
        }

        /// <summary>
        /// Builds a tooltip for each hovered control that needs one. Each branch measures its
        /// widest text so OnToolTipCalcSize can size the tooltip.
        /// </summary>
        private void OnGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // SelectedControl is the hovered control. If there is none, or no branch below matches
            // it, e.Info stays unset, so no tooltip appears and toolTipWidth keeps its last value.
            var baseInfo = e.SelectedControl;
            if (baseInfo == null)
                return;

            // All five mode combos share one tooltip that explains the three modes.
            if (ReferenceEquals(baseInfo, this.comboBoxBasic256) || ReferenceEquals(baseInfo, this.comboBoxBasic128Rsa15) ||
                ReferenceEquals(baseInfo, this.comboBoxBasic256Sha256) || ReferenceEquals(baseInfo, this.comboBoxAes128_Sha256_RsaOaep) ||
                ReferenceEquals(baseInfo, this.comboBoxAes256_Sha256_RsaPss))
            {
                // The plain text is empty, and SuperTip carries all the content.
                e.Info = new ToolTipControlInfo(baseInfo, string.Empty)
                {
                    SuperTip = new SuperToolTip()
                };
                e.Info.SuperTip.Items.Add(new ToolTipTitleItem { Text = Resources.hdstathd });
                e.Info.SuperTip.Items.Add(new ToolTipItem
                {
                    AllowHtmlText = DefaultBoolean.True,
                    Text = Resources.hdstathc
                });
                e.Info.SuperTip.Items.Add(new ToolTipSeparatorItem());
                // HTML tags are honoured because AllowHtmlText is true. Each mode name is shown in
                // bold and followed by its explanation from the resources.
                e.Info.SuperTip.Items.Add(new ToolTipItem
                {
                    AllowHtmlText = DefaultBoolean.True,
                    Text = string.Format("<b>Sign</b> - {0}<br><b>Sign and Encrypt</b> - {1}<br><b>Sign</b> + <b>" +
                                        "Sign and Encrypt</b> - {2}", Resources.hdstatkh, Resources.hdstatkg,
                                        Resources.hdstatki)
                });
                e.Info.SuperTip.Items.Add(new ToolTipSeparatorItem());
                var link = new ToolTipItem
                {
                    AllowHtmlText = DefaultBoolean.True,
                    Text = Resources.hdstatdw + ": <a>https://reference.opcfoundation.org/Core/Part4/v104/docs/7.15</a>"
                };
                e.Info.SuperTip.Items.Add(link);
                // The link line is measured because it is usually the widest, and the tooltip
                // width is taken from it.
                this.toolTipWidth = TextRenderer.MeasureText(link.Text, link.Font).Width;
                // Returning skips the remaining checks. toolTipWidth now holds the width of the
                // link line for OnToolTipCalcSize.
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxNoneSecurity))
            {
                // None passes def as false. Only Basic256 and Basic128Rsa15 pass true, matching
                // the check boxes whose labels the constructor extends.
                this.SetPolicyToolTip(baseInfo, e, "None", false, Resources.hdstathu, "https://opcfoundation.org/UA/SecurityPolicy#None");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxBasic256))
            {
                this.SetPolicyToolTip(baseInfo, e, "Basic256", true, Resources.hdstatbw, "https://opcfoundation.org/UA/SecurityPolicy#Basic256");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxBasic128Rsa15))
            {
                this.SetPolicyToolTip(baseInfo, e, "Basic128Rsa15", true, Resources.hdstatbv, "https://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxBasic256Sha256))
            {
                this.SetPolicyToolTip(baseInfo, e, "Basic256Sha256", false, Resources.hdstatbx, "https://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxAes128_Sha256_RsaOaep))
            {
                this.SetPolicyToolTip(baseInfo, e, "Aes128-Sha256-RsaOaep", false, Resources.hdstatn, "https://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxAes256_Sha256_RsaPss))
            {
                this.SetPolicyToolTip(baseInfo, e, "Aes256-Sha256-RsaPss", false, Resources.hdstato, "https://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxAnonymousAuth))
            {
                // The logon check boxes use SetAuthenticationToolTip, which has the same layout
                // but no default marker.
                this.SetAuthenticationToolTip(baseInfo, e, "Anonymous", Resources.hdstatr, "https://reference.opcfoundation.org/Core/Part4/v104/docs/7.36.3");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxHdAuthentication))
            {
                this.SetAuthenticationToolTip(baseInfo, e, "UserName", Resources.hdstatne, "https://reference.opcfoundation.org/Core/Part4/v104/docs/7.36.4");
                return;
            }

            if (ReferenceEquals(baseInfo, this.checkBoxCertificateAuthentication))
            {
                this.SetAuthenticationToolTip(baseInfo, e, "X509", Resources.hdstatnm, "https://reference.opcfoundation.org/Core/Part4/v104/docs/7.36.5");
                return;
            }

            if (ReferenceEquals(baseInfo, this.btnEndpointAdd))
            {
                // Each endpoint button gets a single plain text item, and the tooltip width is
                // measured from that text.
                e.Info = new ToolTipControlInfo(baseInfo, string.Empty)
                {
                    SuperTip = new SuperToolTip()
                };
                var helptext = new ToolTipItem { Text = Resources.hdstathy };
                e.Info.SuperTip.Items.Add(helptext);
                this.toolTipWidth = TextRenderer.MeasureText(helptext.Text, helptext.Font).Width;
                return;
            }

            if (ReferenceEquals(baseInfo, this.btnEndpointCopy))
            {
                e.Info = new ToolTipControlInfo(baseInfo, string.Empty)
                {
                    SuperTip = new SuperToolTip()
                };
                var helptext = new ToolTipItem { Text = Resources.hdstatia };
                e.Info.SuperTip.Items.Add(helptext);
                this.toolTipWidth = TextRenderer.MeasureText(helptext.Text, helptext.Font).Width;
                return;
            }

            if (ReferenceEquals(baseInfo, this.btnEndpointRemove))
            {
                e.Info = new ToolTipControlInfo(baseInfo, string.Empty)
                {
                    SuperTip = new SuperToolTip()
                };
                var helptext = new ToolTipItem { Text = Resources.hdstatib };
                e.Info.SuperTip.Items.Add(helptext);
                this.toolTipWidth = TextRenderer.MeasureText(helptext.Text, helptext.Font).Width;
                return;
            }
        }

        /// <summary>
        /// def marks the policy title with the same suffix added to the Basic256 and Basic128Rsa15
        /// checkboxes.
        /// </summary>
        private void SetPolicyToolTip(Control control, ToolTipControllerGetActiveObjectInfoEventArgs info, string mode, bool def, 
                                                                                string text, string link)
        {
            info.Info = new ToolTipControlInfo(control, string.Empty)
            {
                SuperTip = new SuperToolTip()
            };
            string title = Resources.hdstatjv + " – " + mode;
            // With def true, the title gets the same resource that the constructor appends to the
            // check box label, so the title and the label agree.
            if (def)
                title += " [" + Resources.hdstatdv + "]";
            info.Info.SuperTip.Items.Add(new ToolTipTitleItem { Text = title });
            info.Info.SuperTip.Items.Add(new ToolTipItem
            {
                AllowHtmlText = DefaultBoolean.True,
                Text = text
            });
            info.Info.SuperTip.Items.Add(new ToolTipSeparatorItem());
            // The link is wrapped in an a element so the controller raises HyperlinkClick, and
            // OnHyperlinkClick passes the text to Process.Start.
            var uri = new ToolTipItem
            {
                AllowHtmlText = DefaultBoolean.True,
                Text = Resources.hdstatdw + ": <a>" + link + "</a>"
            };
            info.Info.SuperTip.Items.Add(uri);
            // As in the mode combo tooltip, the width is taken from the link line.
            this.toolTipWidth = TextRenderer.MeasureText(uri.Text, uri.Font).Width;
        }

        /// <summary>
        /// Builds the same title, description, separator and link layout as SetPolicyToolTip, with
        /// the hdstatfs title resource and no default marker.
        /// </summary>
        private void SetAuthenticationToolTip(Control control, ToolTipControllerGetActiveObjectInfoEventArgs info, string mode, string text,
                                                                                                                string link)
        {
            info.Info = new ToolTipControlInfo(control, string.Empty)
            {
                SuperTip = new SuperToolTip()
            };
            string title = Resources.hdstatfs + " – " + mode;
            info.Info.SuperTip.Items.Add(new ToolTipTitleItem { Text = title });
            info.Info.SuperTip.Items.Add(new ToolTipItem
            {
                AllowHtmlText = DefaultBoolean.True,
                Text = text
            });
            info.Info.SuperTip.Items.Add(new ToolTipSeparatorItem());
            var uri = new ToolTipItem
            {
                AllowHtmlText = DefaultBoolean.True,
                Text = Resources.hdstatdw + ": <a>" + link + "</a>"
            };
            info.Info.SuperTip.Items.Add(uri);
            this.toolTipWidth = TextRenderer.MeasureText(uri.Text, uri.Font).Width;
        }

        /// <summary>
        /// Keeps the height the controller computed but applies the width measured when the tooltip
        /// was built.
        /// </summary>
        private void OnToolTipCalcSize(object sender, ToolTipControllerCalcSizeEventArgs e)
        {
            e.Size = new Size(this.toolTipWidth, e.Size.Height);
        }

        private void OnServerCertificateChanged(object sender, EventArgs e)
        {
            UpdateCertificateWarnings();
        }

        /// <summary>
        /// InitializeComponent connects this handler to SelectedIndexChanged of each of the five
        /// mode combos.
        /// </summary>
        private void OnSecurityModeChanged(object sender, EventArgs e)
        {
            UpdateCertificateWarnings();
        }

        /// <summary>
        /// serverCertificateCombo is null during the constructor, when LoadPolicy fires the
        /// checkbox handlers before the combo exists.
        /// </summary>
        private void UpdateCertificateWarnings()
        {
            if (this.serverCertificateCombo == null)
                return;

            var usageCategories = new List<CertificateKeyUsage>();
            // With no certificate selected, the usage list stays empty, so every checked policy
            // shows a warning.
            var imgcmb = (ImageComboBoxItem) this.serverCertificateCombo.SelectedItem;
            if (imgcmb != null && imgcmb.Value != null)
            {
                // The text of the selected item's value is the thumbprint key passed to
                // GetKeyUsages.
                string tag = imgcmb.Value.ToString();
                usageCategories = this.GetKeyUsages(tag);
            }

            // All five rows are checked against the same usage list, because they share one server
            // certificate.
            this.UpdateCertificateWarning(this.checkBoxBasic256, this.comboBoxBasic256, this.picErrorBasic256, usageCategories);
            this.UpdateCertificateWarning(this.checkBoxBasic128Rsa15, this.comboBoxBasic128Rsa15, this.picErrorBasic128Rsa15, usageCategories);
            this.UpdateCertificateWarning(this.checkBoxBasic256Sha256, this.comboBoxBasic256Sha256, this.picErrorBasic256Sha256, usageCategories);
            this.UpdateCertificateWarning(this.checkBoxAes128_Sha256_RsaOaep, this.comboBoxAes128_Sha256_RsaOaep, this.picErrorAes128_Sha256_RsaOaep, usageCategories);
            this.UpdateCertificateWarning(this.checkBoxAes256_Sha256_RsaPss, this.comboBoxAes256_Sha256_RsaPss, this.picErrorAes256_Sha256_RsaPss, usageCategories);
        }

        /// <summary>
        /// A checked policy needs a server certificate whose key usage includes DigitalSignature or
        /// NonRepudiation. Otherwise the error icon is shown with the message as its tooltip.
        /// </summary>
        private void UpdateCertificateWarning(CheckEdit checkBox, ComboBoxEdit comboBox, PictureBox errorLabel,
                                                                    List<CertificateKeyUsage> usageCategories)
        {
            // An empty message means no warning: the tooltip text is cleared and the picture is
            // hidden.
            var message = string.Empty;
            if (checkBox.Checked &&
                !usageCategories.Contains(CertificateKeyUsage.DigitalSignature) &&
                !usageCategories.Contains(CertificateKeyUsage.NonRepudiation))
            {
                message = Resources.hdstatcg;
            }

            // The message also serves as the tooltip text, so an empty string leaves no tooltip on
            // the hidden picture.
            this.toolTipErrors.SetToolTip(errorLabel, message);
            errorLabel.Visible = !string.IsNullOrEmpty(message);
        }

        private List<CertificateKeyUsage> GetKeyUsages(string thumbprint)
        {
            List<CertificateKeyUsage> usageCategories;
            // A cached list is returned without asking the server, even when it is empty.
            if (this.keyUsageCache.TryGetValue(thumbprint, out usageCategories))
                return usageCategories;

            // The server's answer is cached even if it is empty, so the same thumbprint is never
            // queried twice.
            usageCategories = this.statusServer.hdstatae(thumbprint);
            this.keyUsageCache[thumbprint] = usageCategories;
            return usageCategories;
        }

        private void OnCancelMouseDown(object sender, MouseEventArgs e)
        {
            // Closes on mouse down, before Click, so it works even while other input is being
            // handled.
            this.DialogResult = DialogResult.Cancel;
            // DialogResult is set before closing, so a caller that used ShowDialog receives
            // Cancel.
            this.Close();
        }

        /// <summary>
        /// This function checks that the value inputted at the cell is a correct one and hasn't been messed with by the user
        /// </summary>
        private void OnPreferenceValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Value is the display text from the generated getter, so it may carry the suffix, for
            // example "500 ms".
            string text = e.ChangedItem.Value.ToString();
            if (!String.IsNullOrWhiteSpace(text))
            {
                // Keeps only digit characters: "500 ms" becomes "500", "-5" becomes "5" and "1.5"
                // becomes "15". The filtered text is used only for checking, because the object
                // already holds the value the grid passed through the setter.
                text = new string(text.Where(char.IsDigit).ToArray());
            }

            // Empty text, such as an entry with no digits, and numbers beyond the long range fail
            // to parse, so the old value is restored.
            if (!long.TryParse(text, out long value))
            {
                // OldValue is the previous display text. Writing it back through the descriptor
                // sends it through the setter and RemoveSuffix again.
                e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGrid1.SelectedObject, e.OldValue.ToString());
                MessageBox.Show(Resources.hdstatgo, Resources.hdstatgo, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }

            // Limits apply only in smart mode; advanced mode accepts any parsable number.
            if (!advancedMode)
            {
                // The label equals the property name because AddProperty sets no DisplayName, so
                // the lookup by Name finds the definition.
                OpcProperty property = this.opcProperties.Find(a=>a.Name == e.ChangedItem.Label);
                // A value above the maximum is clamped to the maximum. For example, with a maximum
                // of 600, an entry of 900 becomes 600.
                if (value > property.MaxValue)
                {
                    e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGrid1.SelectedObject, property.MaxValue.ToString());
                    MessageBox.Show(string.Format(Resources.hdstathb, property.MaxValue), Resources.hdstatgx, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (value == 0 && property.MaxValue != long.MaxValue)
                {
                    // Zero is rejected and the old value restored unless MaxValue is
                    // long.MaxValue, in which case the value goes on to the minimum check. For
                    // example, with a maximum of 600, an entry of 0 is undone.
                    e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGrid1.SelectedObject, e.OldValue.ToString());
                    MessageBox.Show(Resources.hdstathb, Resources.hdstatgx, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (value < property.MinValue)
                {
                    // For example, with a minimum of 10, an entry of 5 is raised to 10.
                    e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGrid1.SelectedObject, property.MinValue.ToString());
                    MessageBox.Show(string.Format(Resources.hdstathe, property.MinValue), Resources.hdstatgx, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Mirrors the edit into the other object so both views and BuildConfiguration see the
            // same value. GetProperty is null when the smart object lacks the property, and the
            // value is then not copied.
            object other = advancedMode ? this.smartPreferences : this.advancedPreferences;
            // The mirrored text may include the suffix, and the other object's setter passes it
            // through RemoveSuffix as well.
            other.GetType().GetProperty(e.ChangedItem.Label)?.SetValue(other, e.ChangedItem.Value.ToString());
        }

        private void OnAuthenticationCheckedChanged(object sender, EventArgs e)
        {
            // The logon warning is shown whenever either user or certificate logon is enabled.
            this.picLogonWarning.Visible = this.lblLogonWarning.Visible = this.checkBoxHdAuthentication.Checked || this.checkBoxCertificateAuthentication.Checked;
            // Both logon check boxes share this handler, so changing either one also shows or
            // hides the user certificates tab.
            this.UpdateUserCertsTab(null, null);
        }

        private void OnDisplayModeChanged(object sender, EventArgs e)
        {
            // Uses the client HdTreeMode alias, while BuildConfiguration casts the same index to
            // qualelia.HD.Common.HdTreeMode. The combo index is the only link between the two
            // enums.
            this.signalTree.Mode = (HdTreeMode)this.cbDisplayMode.SelectedIndex;
        }

        private void OnTabSelectionChanged(TabControl sender, TabPage oldControl, TabPage newControl)
        {
            this.UpdateHelpTopic(newControl);
        }

        /// <summary>
        /// helpTopics is null during construction. Tabs that have no entry pass a null topic.
        /// </summary>
        private void UpdateHelpTopic(Control tab)
        {
            if (this.helpTopics is null) return;
            this.helpTopics.TryGetValue(tab, out string tp);
            hdstatcw.hdstatc(this, tp);
        }
        #endregion

        #region designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGeneral;
        private System.Windows.Forms.GroupBox groupBoxSecurityPolicies;
        private System.Windows.Forms.GroupBox groupBoxEndpoints;
        private System.Windows.Forms.GroupBox groupBoxLogonPolicies;
        private System.Windows.Forms.TableLayoutPanel tableLayoutEndpoints;
        private Crownwood.DotNetMagic.Controls.TabControl tabControlConfiguration;
        private Crownwood.DotNetMagic.Controls.TabPage tabGeneral;
        private Crownwood.DotNetMagic.Controls.TabPage tabObjects;
        private System.Windows.Forms.GroupBox groupBoxHdServerTree;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// UpdateUserCertsTab removes this page from the tab control and reinserts it at index 2.
        /// The field still references the page while it is removed.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabPage tabUserCerts;
        protected DevExpress.XtraGrid.GridControl tableEndpoints;
        protected DevExpress.XtraGrid.Views.Grid.GridView tableEndpointsMainView;
        protected DevExpress.XtraGrid.Columns.GridColumn colInterface;
        protected DevExpress.XtraGrid.Columns.GridColumn colPort;
        protected DevExpress.XtraGrid.Columns.GridColumn colProtocol;
        private DevExpress.XtraGrid.Columns.GridColumn colUrl;
        private System.Windows.Forms.TableLayoutPanel tableSecurityPolicies;
        /// <summary>
        /// Row 0 holds the header labels. The constructor adds one row per user, with a label and a
        /// certificate combo.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel gridAuthCertificates;
        private System.Windows.Forms.Label labelAuthenticationCertificate;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.GroupBox groupBoxUsers;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TableLayoutPanel tableLayoutEnableServer;
        /// <summary>
        /// The constructor swaps this out with CertificatesComboBox.ReplaceCombobox, and
        /// serverCertificateCombo is used from then on.
        /// </summary>
        private System.Windows.Forms.ComboBox serverCertPlaceholder;
        private DevExpress.XtraEditors.LabelControl labelServerCertificate;
        private System.Windows.Forms.GroupBox groupBoxServerEnable;
        private Crownwood.DotNetMagic.Controls.TabPage tabPrefs;
        private DevExpress.XtraGrid.Columns.GridColumn colIpAddress;
        /// <summary>
        /// Unbound column whose cell values come from OnCustomUnboundColumnData. A click on it
        /// opens EditEndpoint.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private System.Windows.Forms.ToolStrip toolStripPreferences;
        private System.Windows.Forms.ToolStripButton buttonPreferencesAdvancedMode;
        private DevExpress.XtraEditors.CheckEdit checkBoxAes256_Sha256_RsaPss;
        private DevExpress.XtraEditors.CheckEdit checkBoxAes128_Sha256_RsaOaep;
        private DevExpress.XtraEditors.CheckEdit checkBoxBasic256Sha256;
        private DevExpress.XtraEditors.CheckEdit checkBoxBasic128Rsa15;
        private DevExpress.XtraEditors.CheckEdit checkBoxBasic256;
        private DevExpress.XtraEditors.CheckEdit checkBoxNoneSecurity;
        /// <summary>
        /// Shared by the policy controls, the logon check boxes and the endpoint buttons. Its
        /// GetActiveObjectInfo, BeforeShow, CalcSize and HyperlinkClick events drive the rich
        /// tooltips.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipHyperlink;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxBasic256;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxBasic128Rsa15;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxBasic256Sha256;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxAes128_Sha256_RsaOaep;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxAes256_Sha256_RsaPss;
        private DevExpress.XtraEditors.CheckEdit checkBoxCertificateAuthentication;
        private DevExpress.XtraEditors.CheckEdit checkBoxAnonymousAuth;
        /// <summary>
        /// Shows either smartPreferences or advancedPreferences, and its PropertyValueChanged event
        /// runs OnPreferenceValueChanged.
        /// </summary>
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private DevExpress.XtraEditors.SimpleButton btnEndpointAdd;
        private DevExpress.XtraEditors.SimpleButton btnEndpointRemove;
        private DevExpress.XtraEditors.SimpleButton btnEndpointCopy;
        private DevExpress.XtraEditors.CheckEdit checkBoxEnableOpcUaModule;
        private System.Windows.Forms.TableLayoutPanel tableQualeliaHdServerData;
        /// <summary>
        /// Three items whose indexes are cast to the tree mode enums.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDisplayMode;
        private System.Windows.Forms.Label lbDisplayMode;
        private System.Windows.Forms.Label lblLogonWarning;
        private System.Windows.Forms.PictureBox picLogonWarning;
        private DevExpress.XtraEditors.CheckEdit checkBoxHdAuthentication;
        private System.Windows.Forms.PictureBox picErrorBasic256;
        private System.Windows.Forms.PictureBox picErrorBasic128Rsa15;
        private System.Windows.Forms.PictureBox picErrorBasic256Sha256;
        private System.Windows.Forms.PictureBox picErrorAes128_Sha256_RsaOaep;
        private System.Windows.Forms.PictureBox picErrorAes256_Sha256_RsaPss;
        /// <summary>
        /// Plain tooltip that holds the warning message for each error picture, set by
        /// UpdateCertificateWarning.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipErrors;

        /// <summary>
        /// components holds toolTipHyperlink and toolTipErrors, both created with it. The child
        /// controls are disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and connects their events. The tab pages are added in the order
        /// General, Objects, User certificates, Preferences, which the index 2 in
        /// UpdateUserCertsTab depends on. The cancel button closes the dialog through MouseDown and
        /// also carries DialogResult Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatcu));
            this.tableLayoutGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSecurityPolicies = new System.Windows.Forms.GroupBox();
            this.tableSecurityPolicies = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxNoneSecurity = new DevExpress.XtraEditors.CheckEdit();
            this.toolTipHyperlink = new DevExpress.Utils.ToolTipController(this.components);
            this.checkBoxBasic256 = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxBasic128Rsa15 = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxBasic256Sha256 = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxAes128_Sha256_RsaOaep = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxAes256_Sha256_RsaPss = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxBasic256 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxBasic128Rsa15 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxBasic256Sha256 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxAes128_Sha256_RsaOaep = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxAes256_Sha256_RsaPss = new DevExpress.XtraEditors.ComboBoxEdit();
            this.picErrorBasic256 = new System.Windows.Forms.PictureBox();
            this.picErrorBasic128Rsa15 = new System.Windows.Forms.PictureBox();
            this.picErrorBasic256Sha256 = new System.Windows.Forms.PictureBox();
            this.picErrorAes128_Sha256_RsaOaep = new System.Windows.Forms.PictureBox();
            this.picErrorAes256_Sha256_RsaPss = new System.Windows.Forms.PictureBox();
            this.groupBoxLogonPolicies = new System.Windows.Forms.GroupBox();
            this.lblLogonWarning = new System.Windows.Forms.Label();
            this.picLogonWarning = new System.Windows.Forms.PictureBox();
            this.checkBoxAnonymousAuth = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxHdAuthentication = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxCertificateAuthentication = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxEndpoints = new System.Windows.Forms.GroupBox();
            this.tableLayoutEndpoints = new System.Windows.Forms.TableLayoutPanel();
            this.btnEndpointRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEndpointCopy = new DevExpress.XtraEditors.SimpleButton();
            this.tableEndpoints = new DevExpress.XtraGrid.GridControl();
            this.tableEndpointsMainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInterface = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPort = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtocol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUrl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEdit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.btnEndpointAdd = new DevExpress.XtraEditors.SimpleButton();
            this.groupBoxServerEnable = new System.Windows.Forms.GroupBox();
            this.tableLayoutEnableServer = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxEnableOpcUaModule = new DevExpress.XtraEditors.CheckEdit();
            this.labelServerCertificate = new DevExpress.XtraEditors.LabelControl();
            this.serverCertPlaceholder = new System.Windows.Forms.ComboBox();
            this.tabControlConfiguration = new Crownwood.DotNetMagic.Controls.TabControl();
            this.tabGeneral = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tabObjects = new Crownwood.DotNetMagic.Controls.TabPage();
            this.groupBoxHdServerTree = new System.Windows.Forms.GroupBox();
            this.tableQualeliaHdServerData = new System.Windows.Forms.TableLayoutPanel();
            this.cbDisplayMode = new System.Windows.Forms.ComboBox();
            this.lbDisplayMode = new System.Windows.Forms.Label();
            this.tabUserCerts = new Crownwood.DotNetMagic.Controls.TabPage();
            this.groupBoxUsers = new System.Windows.Forms.GroupBox();
            this.gridAuthCertificates = new System.Windows.Forms.TableLayoutPanel();
            this.labelAuthenticationCertificate = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.tabPrefs = new Crownwood.DotNetMagic.Controls.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.toolStripPreferences = new System.Windows.Forms.ToolStrip();
            this.buttonPreferencesAdvancedMode = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTipErrors = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutGeneral.SuspendLayout();
            this.groupBoxSecurityPolicies.SuspendLayout();
            this.tableSecurityPolicies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNoneSecurity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic256.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic128Rsa15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic256Sha256.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAes128_Sha256_RsaOaep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAes256_Sha256_RsaPss.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic256.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic128Rsa15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic256Sha256.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAes128_Sha256_RsaOaep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAes256_Sha256_RsaPss.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic256)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic128Rsa15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic256Sha256)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorAes128_Sha256_RsaOaep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorAes256_Sha256_RsaPss)).BeginInit();
            this.groupBoxLogonPolicies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogonWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAnonymousAuth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxHdAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxCertificateAuthentication.Properties)).BeginInit();
            this.groupBoxEndpoints.SuspendLayout();
            this.tableLayoutEndpoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableEndpoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableEndpointsMainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.groupBoxServerEnable.SuspendLayout();
            this.tableLayoutEnableServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEnableOpcUaModule.Properties)).BeginInit();
            this.tabControlConfiguration.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabObjects.SuspendLayout();
            this.groupBoxHdServerTree.SuspendLayout();
            this.tableQualeliaHdServerData.SuspendLayout();
            this.tabUserCerts.SuspendLayout();
            this.groupBoxUsers.SuspendLayout();
            this.gridAuthCertificates.SuspendLayout();
            this.tabPrefs.SuspendLayout();
            this.toolStripPreferences.SuspendLayout();
            this.tableLayoutMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutGeneral
            // 
            resources.ApplyResources(this.tableLayoutGeneral, "tableLayoutGeneral");
            this.tableLayoutGeneral.Controls.Add(this.groupBoxSecurityPolicies, 0, 2);
            this.tableLayoutGeneral.Controls.Add(this.groupBoxLogonPolicies, 0, 1);
            this.tableLayoutGeneral.Controls.Add(this.groupBoxEndpoints, 0, 3);
            this.tableLayoutGeneral.Controls.Add(this.groupBoxServerEnable, 0, 0);
            this.tableLayoutGeneral.Name = "tableLayoutGeneral";
            // 
            // groupBoxSecurityPolicies
            // 
            resources.ApplyResources(this.groupBoxSecurityPolicies, "groupBoxSecurityPolicies");
            this.groupBoxSecurityPolicies.Controls.Add(this.tableSecurityPolicies);
            this.groupBoxSecurityPolicies.Name = "groupBoxSecurityPolicies";
            this.groupBoxSecurityPolicies.TabStop = false;
            // 
            // tableSecurityPolicies
            // 
            resources.ApplyResources(this.tableSecurityPolicies, "tableSecurityPolicies");
            this.tableSecurityPolicies.Controls.Add(this.checkBoxNoneSecurity, 0, 0);
            this.tableSecurityPolicies.Controls.Add(this.checkBoxBasic256, 0, 1);
            this.tableSecurityPolicies.Controls.Add(this.checkBoxBasic128Rsa15, 0, 2);
            this.tableSecurityPolicies.Controls.Add(this.checkBoxBasic256Sha256, 0, 3);
            this.tableSecurityPolicies.Controls.Add(this.checkBoxAes128_Sha256_RsaOaep, 0, 4);
            this.tableSecurityPolicies.Controls.Add(this.checkBoxAes256_Sha256_RsaPss, 0, 5);
            this.tableSecurityPolicies.Controls.Add(this.comboBoxBasic256, 1, 1);
            this.tableSecurityPolicies.Controls.Add(this.comboBoxBasic128Rsa15, 1, 2);
            this.tableSecurityPolicies.Controls.Add(this.comboBoxBasic256Sha256, 1, 3);
            this.tableSecurityPolicies.Controls.Add(this.comboBoxAes128_Sha256_RsaOaep, 1, 4);
            this.tableSecurityPolicies.Controls.Add(this.comboBoxAes256_Sha256_RsaPss, 1, 5);
            this.tableSecurityPolicies.Controls.Add(this.picErrorBasic256, 2, 1);
            this.tableSecurityPolicies.Controls.Add(this.picErrorBasic128Rsa15, 2, 2);
            this.tableSecurityPolicies.Controls.Add(this.picErrorBasic256Sha256, 2, 3);
            this.tableSecurityPolicies.Controls.Add(this.picErrorAes128_Sha256_RsaOaep, 2, 4);
            this.tableSecurityPolicies.Controls.Add(this.picErrorAes256_Sha256_RsaPss, 2, 5);
            this.tableSecurityPolicies.Name = "tableSecurityPolicies";
            // 
            // checkBoxNoneSecurity
            // 
            resources.ApplyResources(this.checkBoxNoneSecurity, "checkBoxNoneSecurity");
            this.checkBoxNoneSecurity.Name = "checkBoxNoneSecurity";
            this.checkBoxNoneSecurity.Properties.AutoWidth = true;
            this.checkBoxNoneSecurity.Properties.Caption = resources.GetString("checkBoxNoneSecurity.Properties.Caption");
            this.checkBoxNoneSecurity.ToolTipController = this.toolTipHyperlink;
            // 
            // toolTipHyperlink
            // 
            this.toolTipHyperlink.Appearance.BackColor = System.Drawing.Color.White;
            this.toolTipHyperlink.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("toolTipHyperlink.Appearance.Font")));
            this.toolTipHyperlink.Appearance.Options.UseBackColor = true;
            this.toolTipHyperlink.Appearance.Options.UseFont = true;
            this.toolTipHyperlink.InitialDelay = 1000;
            this.toolTipHyperlink.KeepWhileHovered = true;
            this.toolTipHyperlink.ReshowDelay = 1000;
            this.toolTipHyperlink.RoundRadius = 1;
            this.toolTipHyperlink.ToolTipAnchor = DevExpress.Utils.ToolTipAnchor.Cursor;
            this.toolTipHyperlink.ToolTipLocation = DevExpress.Utils.ToolTipLocation.LeftBottom;
            this.toolTipHyperlink.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnGetActiveObjectInfo);
            this.toolTipHyperlink.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.OnToolTipBeforeShow);
            this.toolTipHyperlink.CalcSize += new DevExpress.Utils.ToolTipControllerCalcSizeEventHandler(this.OnToolTipCalcSize);
            this.toolTipHyperlink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.OnHyperlinkClick);
            // 
            // checkBoxBasic256
            // 
            resources.ApplyResources(this.checkBoxBasic256, "checkBoxBasic256");
            this.checkBoxBasic256.Name = "checkBoxBasic256";
            this.checkBoxBasic256.Properties.AutoWidth = true;
            this.checkBoxBasic256.Properties.Caption = resources.GetString("checkBoxBasic256.Properties.Caption");
            this.checkBoxBasic256.ToolTipController = this.toolTipHyperlink;
            this.checkBoxBasic256.CheckedChanged += new System.EventHandler(this.OnBasic256CheckedChanged);
            // 
            // checkBoxBasic128Rsa15
            // 
            resources.ApplyResources(this.checkBoxBasic128Rsa15, "checkBoxBasic128Rsa15");
            this.checkBoxBasic128Rsa15.Name = "checkBoxBasic128Rsa15";
            this.checkBoxBasic128Rsa15.Properties.AutoWidth = true;
            this.checkBoxBasic128Rsa15.Properties.Caption = resources.GetString("checkBoxBasic128Rsa15.Properties.Caption");
            this.checkBoxBasic128Rsa15.ToolTipController = this.toolTipHyperlink;
            this.checkBoxBasic128Rsa15.CheckedChanged += new System.EventHandler(this.OnBasic128CheckedChanged);
            // 
            // checkBoxBasic256Sha256
            // 
            resources.ApplyResources(this.checkBoxBasic256Sha256, "checkBoxBasic256Sha256");
            this.checkBoxBasic256Sha256.Name = "checkBoxBasic256Sha256";
            this.checkBoxBasic256Sha256.Properties.AutoWidth = true;
            this.checkBoxBasic256Sha256.Properties.Caption = resources.GetString("checkBoxBasic256Sha256.Properties.Caption");
            this.checkBoxBasic256Sha256.ToolTipController = this.toolTipHyperlink;
            this.checkBoxBasic256Sha256.CheckedChanged += new System.EventHandler(this.OnBasic256Sha256CheckedChanged);
            // 
            // checkBoxAes128_Sha256_RsaOaep
            // 
            resources.ApplyResources(this.checkBoxAes128_Sha256_RsaOaep, "checkBoxAes128_Sha256_RsaOaep");
            this.checkBoxAes128_Sha256_RsaOaep.Name = "checkBoxAes128_Sha256_RsaOaep";
            this.checkBoxAes128_Sha256_RsaOaep.Properties.AutoWidth = true;
            this.checkBoxAes128_Sha256_RsaOaep.Properties.Caption = resources.GetString("checkBoxAes128_Sha256_RsaOaep.Properties.Caption");
            this.checkBoxAes128_Sha256_RsaOaep.ToolTipController = this.toolTipHyperlink;
            this.checkBoxAes128_Sha256_RsaOaep.CheckedChanged += new System.EventHandler(this.OnAes128CheckedChanged);
            // 
            // checkBoxAes256_Sha256_RsaPss
            // 
            resources.ApplyResources(this.checkBoxAes256_Sha256_RsaPss, "checkBoxAes256_Sha256_RsaPss");
            this.checkBoxAes256_Sha256_RsaPss.Name = "checkBoxAes256_Sha256_RsaPss";
            this.checkBoxAes256_Sha256_RsaPss.Properties.AutoWidth = true;
            this.checkBoxAes256_Sha256_RsaPss.Properties.Caption = resources.GetString("checkBoxAes256_Sha256_RsaPss.Properties.Caption");
            this.checkBoxAes256_Sha256_RsaPss.ToolTipController = this.toolTipHyperlink;
            this.checkBoxAes256_Sha256_RsaPss.CheckedChanged += new System.EventHandler(this.OnAes256CheckedChanged);
            // 
            // comboBoxBasic256
            // 
            resources.ApplyResources(this.comboBoxBasic256, "comboBoxBasic256");
            this.comboBoxBasic256.Name = "comboBoxBasic256";
            this.comboBoxBasic256.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxBasic256.Properties.Appearance.Font")));
            this.comboBoxBasic256.Properties.Appearance.Options.UseFont = true;
            this.comboBoxBasic256.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxBasic256.Properties.Buttons"))))});
            this.comboBoxBasic256.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxBasic256.ToolTipController = this.toolTipHyperlink;
            this.comboBoxBasic256.SelectedIndexChanged += new System.EventHandler(this.OnSecurityModeChanged);
            // 
            // comboBoxBasic128Rsa15
            // 
            resources.ApplyResources(this.comboBoxBasic128Rsa15, "comboBoxBasic128Rsa15");
            this.comboBoxBasic128Rsa15.Name = "comboBoxBasic128Rsa15";
            this.comboBoxBasic128Rsa15.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxBasic128Rsa15.Properties.Appearance.Font")));
            this.comboBoxBasic128Rsa15.Properties.Appearance.Options.UseFont = true;
            this.comboBoxBasic128Rsa15.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxBasic128Rsa15.Properties.Buttons"))))});
            this.comboBoxBasic128Rsa15.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxBasic128Rsa15.ToolTipController = this.toolTipHyperlink;
            this.comboBoxBasic128Rsa15.SelectedIndexChanged += new System.EventHandler(this.OnSecurityModeChanged);
            // 
            // comboBoxBasic256Sha256
            // 
            resources.ApplyResources(this.comboBoxBasic256Sha256, "comboBoxBasic256Sha256");
            this.comboBoxBasic256Sha256.Name = "comboBoxBasic256Sha256";
            this.comboBoxBasic256Sha256.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxBasic256Sha256.Properties.Appearance.Font")));
            this.comboBoxBasic256Sha256.Properties.Appearance.Options.UseFont = true;
            this.comboBoxBasic256Sha256.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxBasic256Sha256.Properties.Buttons"))))});
            this.comboBoxBasic256Sha256.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxBasic256Sha256.ToolTipController = this.toolTipHyperlink;
            this.comboBoxBasic256Sha256.SelectedIndexChanged += new System.EventHandler(this.OnSecurityModeChanged);
            // 
            // comboBoxAes128_Sha256_RsaOaep
            // 
            resources.ApplyResources(this.comboBoxAes128_Sha256_RsaOaep, "comboBoxAes128_Sha256_RsaOaep");
            this.comboBoxAes128_Sha256_RsaOaep.Name = "comboBoxAes128_Sha256_RsaOaep";
            this.comboBoxAes128_Sha256_RsaOaep.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxAes128_Sha256_RsaOaep.Properties.Appearance.Font")));
            this.comboBoxAes128_Sha256_RsaOaep.Properties.Appearance.Options.UseFont = true;
            this.comboBoxAes128_Sha256_RsaOaep.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxAes128_Sha256_RsaOaep.Properties.Buttons"))))});
            this.comboBoxAes128_Sha256_RsaOaep.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxAes128_Sha256_RsaOaep.ToolTipController = this.toolTipHyperlink;
            this.comboBoxAes128_Sha256_RsaOaep.SelectedIndexChanged += new System.EventHandler(this.OnSecurityModeChanged);
            // 
            // comboBoxAes256_Sha256_RsaPss
            // 
            resources.ApplyResources(this.comboBoxAes256_Sha256_RsaPss, "comboBoxAes256_Sha256_RsaPss");
            this.comboBoxAes256_Sha256_RsaPss.Name = "comboBoxAes256_Sha256_RsaPss";
            this.comboBoxAes256_Sha256_RsaPss.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxAes256_Sha256_RsaPss.Properties.Appearance.Font")));
            this.comboBoxAes256_Sha256_RsaPss.Properties.Appearance.Options.UseFont = true;
            this.comboBoxAes256_Sha256_RsaPss.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxAes256_Sha256_RsaPss.Properties.Buttons"))))});
            this.comboBoxAes256_Sha256_RsaPss.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxAes256_Sha256_RsaPss.ToolTipController = this.toolTipHyperlink;
            this.comboBoxAes256_Sha256_RsaPss.SelectedIndexChanged += new System.EventHandler(this.OnSecurityModeChanged);
            // 
            // picErrorBasic256
            // 
            resources.ApplyResources(this.picErrorBasic256, "picErrorBasic256");
            this.picErrorBasic256.Name = "picErrorBasic256";
            this.picErrorBasic256.TabStop = false;
            // 
            // picErrorBasic128Rsa15
            // 
            resources.ApplyResources(this.picErrorBasic128Rsa15, "picErrorBasic128Rsa15");
            this.picErrorBasic128Rsa15.Name = "picErrorBasic128Rsa15";
            this.picErrorBasic128Rsa15.TabStop = false;
            // 
            // picErrorBasic256Sha256
            // 
            resources.ApplyResources(this.picErrorBasic256Sha256, "picErrorBasic256Sha256");
            this.picErrorBasic256Sha256.Name = "picErrorBasic256Sha256";
            this.picErrorBasic256Sha256.TabStop = false;
            // 
            // picErrorAes128_Sha256_RsaOaep
            // 
            resources.ApplyResources(this.picErrorAes128_Sha256_RsaOaep, "picErrorAes128_Sha256_RsaOaep");
            this.picErrorAes128_Sha256_RsaOaep.Name = "picErrorAes128_Sha256_RsaOaep";
            this.picErrorAes128_Sha256_RsaOaep.TabStop = false;
            // 
            // picErrorAes256_Sha256_RsaPss
            // 
            resources.ApplyResources(this.picErrorAes256_Sha256_RsaPss, "picErrorAes256_Sha256_RsaPss");
            this.picErrorAes256_Sha256_RsaPss.Name = "picErrorAes256_Sha256_RsaPss";
            this.picErrorAes256_Sha256_RsaPss.TabStop = false;
            // 
            // groupBoxLogonPolicies
            // 
            this.groupBoxLogonPolicies.Controls.Add(this.lblLogonWarning);
            this.groupBoxLogonPolicies.Controls.Add(this.picLogonWarning);
            this.groupBoxLogonPolicies.Controls.Add(this.checkBoxAnonymousAuth);
            this.groupBoxLogonPolicies.Controls.Add(this.checkBoxHdAuthentication);
            this.groupBoxLogonPolicies.Controls.Add(this.checkBoxCertificateAuthentication);
            resources.ApplyResources(this.groupBoxLogonPolicies, "groupBoxLogonPolicies");
            this.groupBoxLogonPolicies.Name = "groupBoxLogonPolicies";
            this.groupBoxLogonPolicies.TabStop = false;
            // 
            // lblLogonWarning
            // 
            resources.ApplyResources(this.lblLogonWarning, "lblLogonWarning");
            this.lblLogonWarning.Name = "lblLogonWarning";
            // 
            // picLogonWarning
            // 
            this.picLogonWarning.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.picLogonWarning, "picLogonWarning");
            this.picLogonWarning.Name = "picLogonWarning";
            this.picLogonWarning.TabStop = false;
            // 
            // checkBoxAnonymousAuth
            // 
            resources.ApplyResources(this.checkBoxAnonymousAuth, "checkBoxAnonymousAuth");
            this.checkBoxAnonymousAuth.Name = "checkBoxAnonymousAuth";
            this.checkBoxAnonymousAuth.Properties.AutoWidth = true;
            this.checkBoxAnonymousAuth.Properties.Caption = resources.GetString("checkBoxAnonymousAuth.Properties.Caption");
            this.checkBoxAnonymousAuth.ToolTipController = this.toolTipHyperlink;
            // 
            // checkBoxHdAuthentication
            // 
            resources.ApplyResources(this.checkBoxHdAuthentication, "checkBoxHdAuthentication");
            this.checkBoxHdAuthentication.Name = "checkBoxHdAuthentication";
            this.checkBoxHdAuthentication.Properties.AutoWidth = true;
            this.checkBoxHdAuthentication.Properties.Caption = resources.GetString("checkBoxHdAuthentication.Properties.Caption");
            this.checkBoxHdAuthentication.ToolTipController = this.toolTipHyperlink;
            this.checkBoxHdAuthentication.CheckedChanged += new System.EventHandler(this.OnAuthenticationCheckedChanged);
            // 
            // checkBoxCertificateAuthentication
            // 
            resources.ApplyResources(this.checkBoxCertificateAuthentication, "checkBoxCertificateAuthentication");
            this.checkBoxCertificateAuthentication.Name = "checkBoxCertificateAuthentication";
            this.checkBoxCertificateAuthentication.Properties.AutoWidth = true;
            this.checkBoxCertificateAuthentication.Properties.Caption = resources.GetString("checkBoxCertificateAuthentication.Properties.Caption");
            this.checkBoxCertificateAuthentication.ToolTipController = this.toolTipHyperlink;
            this.checkBoxCertificateAuthentication.CheckedChanged += new System.EventHandler(this.OnAuthenticationCheckedChanged);
            // 
            // groupBoxEndpoints
            // 
            this.groupBoxEndpoints.Controls.Add(this.tableLayoutEndpoints);
            resources.ApplyResources(this.groupBoxEndpoints, "groupBoxEndpoints");
            this.groupBoxEndpoints.Name = "groupBoxEndpoints";
            this.groupBoxEndpoints.TabStop = false;
            // 
            // tableLayoutEndpoints
            // 
            resources.ApplyResources(this.tableLayoutEndpoints, "tableLayoutEndpoints");
            this.tableLayoutEndpoints.Controls.Add(this.btnEndpointRemove, 1, 2);
            this.tableLayoutEndpoints.Controls.Add(this.btnEndpointCopy, 1, 1);
            this.tableLayoutEndpoints.Controls.Add(this.tableEndpoints, 0, 0);
            this.tableLayoutEndpoints.Controls.Add(this.btnEndpointAdd, 1, 0);
            this.tableLayoutEndpoints.Name = "tableLayoutEndpoints";
            // 
            // btnEndpointRemove
            // 
            resources.ApplyResources(this.btnEndpointRemove, "btnEndpointRemove");
            this.btnEndpointRemove.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnEndpointRemove.Name = "btnEndpointRemove";
            this.btnEndpointRemove.ToolTipController = this.toolTipHyperlink;
            this.btnEndpointRemove.Click += new System.EventHandler(this.OnEndpointRemoveClick);
            // 
            // btnEndpointCopy
            // 
            resources.ApplyResources(this.btnEndpointCopy, "btnEndpointCopy");
            this.btnEndpointCopy.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnEndpointCopy.Name = "btnEndpointCopy";
            this.btnEndpointCopy.ToolTipController = this.toolTipHyperlink;
            this.btnEndpointCopy.Click += new System.EventHandler(this.OnEndpointCopyClick);
            // 
            // tableEndpoints
            // 
            resources.ApplyResources(this.tableEndpoints, "tableEndpoints");
            this.tableEndpoints.MainView = this.tableEndpointsMainView;
            this.tableEndpoints.Name = "tableEndpoints";
            this.tableEndpoints.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.tableLayoutEndpoints.SetRowSpan(this.tableEndpoints, 3);
            this.tableEndpoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tableEndpointsMainView});
            this.tableEndpoints.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnEndpointsMouseClick);
            this.tableEndpoints.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnEndpointsMouseDoubleClick);
            // 
            // tableEndpointsMainView
            // 
            this.tableEndpointsMainView.Appearance.Row.Options.UseTextOptions = true;
            this.tableEndpointsMainView.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tableEndpointsMainView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInterface,
            this.colIpAddress,
            this.colPort,
            this.colProtocol,
            this.colUrl,
            this.colEdit});
            this.tableEndpointsMainView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.tableEndpointsMainView.GridControl = this.tableEndpoints;
            this.tableEndpointsMainView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.tableEndpointsMainView.Name = "tableEndpointsMainView";
            this.tableEndpointsMainView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.tableEndpointsMainView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.tableEndpointsMainView.OptionsBehavior.AutoPopulateColumns = false;
            this.tableEndpointsMainView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.tableEndpointsMainView.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.tableEndpointsMainView.OptionsBehavior.Editable = false;
            this.tableEndpointsMainView.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.tableEndpointsMainView.OptionsCustomization.AllowColumnMoving = false;
            this.tableEndpointsMainView.OptionsCustomization.AllowFilter = false;
            this.tableEndpointsMainView.OptionsCustomization.AllowGroup = false;
            this.tableEndpointsMainView.OptionsCustomization.AllowSort = false;
            this.tableEndpointsMainView.OptionsDetail.AllowZoomDetail = false;
            this.tableEndpointsMainView.OptionsDetail.EnableMasterViewMode = false;
            this.tableEndpointsMainView.OptionsMenu.EnableColumnMenu = false;
            this.tableEndpointsMainView.OptionsMenu.EnableFooterMenu = false;
            this.tableEndpointsMainView.OptionsMenu.EnableGroupPanelMenu = false;
            this.tableEndpointsMainView.OptionsNavigation.AutoMoveRowFocus = false;
            this.tableEndpointsMainView.OptionsNavigation.UseTabKey = false;
            this.tableEndpointsMainView.OptionsPrint.AutoWidth = false;
            this.tableEndpointsMainView.OptionsPrint.ExpandAllGroups = false;
            this.tableEndpointsMainView.OptionsPrint.PrintFooter = false;
            this.tableEndpointsMainView.OptionsPrint.PrintGroupFooter = false;
            this.tableEndpointsMainView.OptionsPrint.PrintHeader = false;
            this.tableEndpointsMainView.OptionsPrint.PrintHorzLines = false;
            this.tableEndpointsMainView.OptionsPrint.PrintVertLines = false;
            this.tableEndpointsMainView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tableEndpointsMainView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.tableEndpointsMainView.OptionsView.ShowDetailButtons = false;
            this.tableEndpointsMainView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.tableEndpointsMainView.OptionsView.ShowGroupPanel = false;
            this.tableEndpointsMainView.OptionsView.ShowIndicator = false;
            this.tableEndpointsMainView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.tableEndpointsMainView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnEndpointFocusedRowChanged);
            this.tableEndpointsMainView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);
            // 
            // colInterface
            // 
            this.colInterface.AppearanceCell.Options.UseTextOptions = true;
            this.colInterface.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colInterface.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colInterface, "colInterface");
            this.colInterface.FieldName = "Interface";
            this.colInterface.Name = "colInterface";
            this.colInterface.OptionsColumn.AllowEdit = false;
            // 
            // colIpAddress
            // 
            this.colIpAddress.AppearanceCell.Options.UseTextOptions = true;
            this.colIpAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colIpAddress.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colIpAddress, "colIpAddress");
            this.colIpAddress.FieldName = "IpAddress";
            this.colIpAddress.Name = "colIpAddress";
            this.colIpAddress.OptionsColumn.AllowEdit = false;
            // 
            // colPort
            // 
            this.colPort.AppearanceCell.Options.UseTextOptions = true;
            this.colPort.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colPort.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colPort, "colPort");
            this.colPort.FieldName = "Port";
            this.colPort.Name = "colPort";
            this.colPort.OptionsColumn.AllowEdit = false;
            // 
            // colProtocol
            // 
            this.colProtocol.AppearanceCell.Options.UseTextOptions = true;
            this.colProtocol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colProtocol.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colProtocol, "colProtocol");
            this.colProtocol.FieldName = "Protocol";
            this.colProtocol.Name = "colProtocol";
            this.colProtocol.OptionsColumn.AllowEdit = false;
            // 
            // colUrl
            // 
            this.colUrl.AppearanceCell.Options.UseTextOptions = true;
            this.colUrl.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colUrl.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colUrl, "colUrl");
            this.colUrl.FieldName = "Url";
            this.colUrl.Name = "colUrl";
            this.colUrl.OptionsColumn.AllowEdit = false;
            // 
            // colEdit
            // 
            this.colEdit.AppearanceCell.Options.UseImage = true;
            this.colEdit.AppearanceCell.Options.UseTextOptions = true;
            this.colEdit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colEdit.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colEdit, "colEdit");
            this.colEdit.ColumnEdit = this.repositoryItemPictureEdit1;
            this.colEdit.FieldName = "colEdit";
            this.colEdit.Name = "colEdit";
            this.colEdit.OptionsColumn.AllowMove = false;
            this.colEdit.OptionsColumn.AllowSize = false;
            this.colEdit.OptionsColumn.FixedWidth = true;
            this.colEdit.OptionsColumn.ShowCaption = false;
            this.colEdit.UnboundDataType = typeof(object);
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // btnEndpointAdd
            // 
            resources.ApplyResources(this.btnEndpointAdd, "btnEndpointAdd");
            this.btnEndpointAdd.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnEndpointAdd.Name = "btnEndpointAdd";
            this.btnEndpointAdd.ToolTipController = this.toolTipHyperlink;
            this.btnEndpointAdd.Click += new System.EventHandler(this.OnEndpointAddClick);
            // 
            // groupBoxServerEnable
            // 
            resources.ApplyResources(this.groupBoxServerEnable, "groupBoxServerEnable");
            this.groupBoxServerEnable.Controls.Add(this.tableLayoutEnableServer);
            this.groupBoxServerEnable.Name = "groupBoxServerEnable";
            this.groupBoxServerEnable.TabStop = false;
            // 
            // tableLayoutEnableServer
            // 
            resources.ApplyResources(this.tableLayoutEnableServer, "tableLayoutEnableServer");
            this.tableLayoutEnableServer.Controls.Add(this.checkBoxEnableOpcUaModule, 0, 0);
            this.tableLayoutEnableServer.Controls.Add(this.labelServerCertificate, 0, 1);
            this.tableLayoutEnableServer.Controls.Add(this.serverCertPlaceholder, 1, 1);
            this.tableLayoutEnableServer.Name = "tableLayoutEnableServer";
            // 
            // checkBoxEnableOpcUaModule
            // 
            resources.ApplyResources(this.checkBoxEnableOpcUaModule, "checkBoxEnableOpcUaModule");
            this.checkBoxEnableOpcUaModule.Name = "checkBoxEnableOpcUaModule";
            this.checkBoxEnableOpcUaModule.Properties.AutoWidth = true;
            this.checkBoxEnableOpcUaModule.Properties.Caption = resources.GetString("checkBoxEnableOpcUaModule.Properties.Caption");
            // 
            // labelServerCertificate
            // 
            this.labelServerCertificate.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelServerCertificate.Appearance.Font")));
            this.labelServerCertificate.Appearance.Options.UseFont = true;
            this.labelServerCertificate.Appearance.Options.UseTextOptions = true;
            this.labelServerCertificate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelServerCertificate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.labelServerCertificate, "labelServerCertificate");
            this.labelServerCertificate.Name = "labelServerCertificate";
            // 
            // serverCertPlaceholder
            // 
            this.serverCertPlaceholder.FormattingEnabled = true;
            resources.ApplyResources(this.serverCertPlaceholder, "ServerCertPlaceholder");
            this.serverCertPlaceholder.Name = "ServerCertPlaceholder";
            // 
            // tabControlConfiguration
            // 
            this.tabControlConfiguration.AllowCtrlTab = false;
            this.tabControlConfiguration.AllowDragReorder = false;
            this.tabControlConfiguration.AllowDrop = false;
            this.tabControlConfiguration.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
            resources.ApplyResources(this.tabControlConfiguration, "tabControlConfiguration");
            this.tabControlConfiguration.Name = "tabControlConfiguration";
            this.tabControlConfiguration.SelectedIndex = 0;
            this.tabControlConfiguration.ShowArrows = false;
            this.tabControlConfiguration.ShowClose = false;
            this.tabControlConfiguration.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2007Silver;
            this.tabControlConfiguration.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tabGeneral,
            this.tabObjects,
            this.tabUserCerts,
            this.tabPrefs});
            this.tabControlConfiguration.TextTips = true;
            this.tabControlConfiguration.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.OnTabSelectionChanged);
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.tableLayoutGeneral);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            // 
            // tabObjects
            // 
            this.tabObjects.Controls.Add(this.groupBoxHdServerTree);
            resources.ApplyResources(this.tabObjects, "tabObjects");
            this.tabObjects.Name = "tabObjects";
            this.tabObjects.Selected = false;
            // 
            // groupBoxHdServerTree
            // 
            this.groupBoxHdServerTree.Controls.Add(this.tableQualeliaHdServerData);
            resources.ApplyResources(this.groupBoxHdServerTree, "groupBoxHdServerTree");
            this.groupBoxHdServerTree.Name = "groupBoxHdServerTree";
            this.groupBoxHdServerTree.TabStop = false;
            // 
            // tableQualeliaHdServerData
            // 
            resources.ApplyResources(this.tableQualeliaHdServerData, "tableQualeliaHdServerData");
            this.tableQualeliaHdServerData.Controls.Add(this.cbDisplayMode, 1, 0);
            this.tableQualeliaHdServerData.Controls.Add(this.lbDisplayMode, 0, 0);
            this.tableQualeliaHdServerData.Name = "tableQualeliaHdServerData";
            // 
            // cbDisplayMode
            // 
            resources.ApplyResources(this.cbDisplayMode, "cbDisplayMode");
            this.cbDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDisplayMode.FormattingEnabled = true;
            this.cbDisplayMode.Items.AddRange(new object[] {
            resources.GetString("cbDisplayMode.Items"),
            resources.GetString("cbDisplayMode.Items1"),
            resources.GetString("cbDisplayMode.Items2")});
            this.cbDisplayMode.Name = "cbDisplayMode";
            this.cbDisplayMode.SelectedIndexChanged += new System.EventHandler(this.OnDisplayModeChanged);
            // 
            // lbDisplayMode
            // 
            resources.ApplyResources(this.lbDisplayMode, "lbDisplayMode");
            this.lbDisplayMode.Name = "lbDisplayMode";
            // 
            // tabUserCerts
            // 
            this.tabUserCerts.Controls.Add(this.groupBoxUsers);
            resources.ApplyResources(this.tabUserCerts, "tabUserCerts");
            this.tabUserCerts.Name = "tabUserCerts";
            this.tabUserCerts.Selected = false;
            // 
            // groupBoxUsers
            // 
            this.groupBoxUsers.Controls.Add(this.gridAuthCertificates);
            resources.ApplyResources(this.groupBoxUsers, "groupBoxUsers");
            this.groupBoxUsers.Name = "groupBoxUsers";
            this.groupBoxUsers.TabStop = false;
            // 
            // gridAuthCertificates
            // 
            resources.ApplyResources(this.gridAuthCertificates, "gridAuthCertificates");
            this.gridAuthCertificates.BackColor = System.Drawing.Color.White;
            this.gridAuthCertificates.Controls.Add(this.labelAuthenticationCertificate, 1, 0);
            this.gridAuthCertificates.Controls.Add(this.labelUsername, 0, 0);
            this.gridAuthCertificates.ForeColor = System.Drawing.Color.Black;
            this.gridAuthCertificates.Name = "gridAuthCertificates";
            // 
            // labelAuthenticationCertificate
            // 
            resources.ApplyResources(this.labelAuthenticationCertificate, "labelAuthenticationCertificate");
            this.labelAuthenticationCertificate.Name = "labelAuthenticationCertificate";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // tabPrefs
            // 
            this.tabPrefs.Controls.Add(this.propertyGrid1);
            this.tabPrefs.Controls.Add(this.toolStripPreferences);
            resources.ApplyResources(this.tabPrefs, "tabPrefs");
            this.tabPrefs.Name = "tabPrefs";
            this.tabPrefs.Selected = false;
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPreferenceValueChanged);
            // 
            // toolStripPreferences
            // 
            this.toolStripPreferences.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripPreferences.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonPreferencesAdvancedMode});
            resources.ApplyResources(this.toolStripPreferences, "toolStripPreferences");
            this.toolStripPreferences.Name = "toolStripPreferences";
            // 
            // buttonPreferencesAdvancedMode
            // 
            this.buttonPreferencesAdvancedMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.buttonPreferencesAdvancedMode, "buttonPreferencesAdvancedMode");
            this.buttonPreferencesAdvancedMode.Name = "buttonPreferencesAdvancedMode";
            this.buttonPreferencesAdvancedMode.Click += new System.EventHandler(this.OnAdvancedModeClick);
            // 
            // tableLayoutMain
            // 
            resources.ApplyResources(this.tableLayoutMain, "tableLayoutMain");
            this.tableLayoutMain.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutMain.Controls.Add(this.tabControlConfiguration, 0, 0);
            this.tableLayoutMain.Name = "tableLayoutMain";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.OnApplyClick);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCancelMouseDown);
            // 
            // hdstatcu
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOpcConfig";
            this.tableLayoutGeneral.ResumeLayout(false);
            this.tableLayoutGeneral.PerformLayout();
            this.groupBoxSecurityPolicies.ResumeLayout(false);
            this.groupBoxSecurityPolicies.PerformLayout();
            this.tableSecurityPolicies.ResumeLayout(false);
            this.tableSecurityPolicies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNoneSecurity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic256.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic128Rsa15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxBasic256Sha256.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAes128_Sha256_RsaOaep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAes256_Sha256_RsaPss.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic256.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic128Rsa15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxBasic256Sha256.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAes128_Sha256_RsaOaep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAes256_Sha256_RsaPss.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic256)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic128Rsa15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorBasic256Sha256)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorAes128_Sha256_RsaOaep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorAes256_Sha256_RsaPss)).EndInit();
            this.groupBoxLogonPolicies.ResumeLayout(false);
            this.groupBoxLogonPolicies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogonWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAnonymousAuth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxHdAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxCertificateAuthentication.Properties)).EndInit();
            this.groupBoxEndpoints.ResumeLayout(false);
            this.tableLayoutEndpoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tableEndpoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableEndpointsMainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.groupBoxServerEnable.ResumeLayout(false);
            this.groupBoxServerEnable.PerformLayout();
            this.tableLayoutEnableServer.ResumeLayout(false);
            this.tableLayoutEnableServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxEnableOpcUaModule.Properties)).EndInit();
            this.tabControlConfiguration.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabObjects.ResumeLayout(false);
            this.groupBoxHdServerTree.ResumeLayout(false);
            this.tableQualeliaHdServerData.ResumeLayout(false);
            this.tableQualeliaHdServerData.PerformLayout();
            this.tabUserCerts.ResumeLayout(false);
            this.groupBoxUsers.ResumeLayout(false);
            this.groupBoxUsers.PerformLayout();
            this.gridAuthCertificates.ResumeLayout(false);
            this.gridAuthCertificates.PerformLayout();
            this.tabPrefs.ResumeLayout(false);
            this.tabPrefs.PerformLayout();
            this.toolStripPreferences.ResumeLayout(false);
            this.toolStripPreferences.PerformLayout();
            this.tableLayoutMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion designer

        /// <summary>
        /// The server certificate needs a private key and must allow verification.
        /// </summary>
        private class ServerCertificateInfo : CertificateInfo
        {
            /// <summary>
            /// The thumbprint is assigned after the base constructor has taken the requirement
            /// flags and the fixed description.
            /// </summary>
            public ServerCertificateInfo(string thumbprint)
                : base(CertificateRequirement.HasPrivateKey | CertificateRequirement.VerificationPossible, 
                                                                                            "OPC UA Instance")
            {
                base.Thumbprint = thumbprint;
            }
        }

        /// <summary>
        /// A user certificate needs a private key and a valid signature. The user name is part of
        /// its description.
        /// </summary>
        private class UserCertificateInfo : CertificateInfo
        {
            /// <summary>
            /// The user name appears only in the description. As for the server certificate, the
            /// thumbprint is assigned after the base constructor.
            /// </summary>
            public UserCertificateInfo(string thumbprint, string user)
                : base(CertificateRequirement.HasPrivateKey | CertificateRequirement.ValidSignature, 
                                                                            $"OPC UA authentication for '{user}'")
            {
                base.Thumbprint = thumbprint;
            }
        }

        /// <summary>
        /// Mutable row type bound to the endpoint grid. The column field names must match these
        /// property names.
        /// </summary>
        public class OpcEndpointDataSource
        {
            public string Interface { get; set; }
            public string IpAddress { get; set; }
            public int Port { get; set; }
            public string Protocol { get; set; }
            public string Url { get; set; }

            public OpcEndpointDataSource(string @interface, string ipAddress, int port, string protocol, string url)
            {
                this.Interface = @interface;
                this.IpAddress = ipAddress;
                this.Port = port;
                this.Protocol = protocol;
                this.Url = url;
            }

            /// <summary>
            /// Copy constructor used by the copy button, so the new row can be edited without
            /// changing its source.
            /// </summary>
            public OpcEndpointDataSource(OpcEndpointDataSource other)
            {
                // Copies the five values one by one. Strings are immutable and Port is a value
                // type, so editing the copy never changes the source.
                this.Url = other.Url;
                this.Port = other.Port;
                this.Protocol = other.Protocol;
                this.IpAddress = other.IpAddress;
                this.Interface = other.Interface;
            }
        }
    }
