using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;

namespace qualelia.HD.Common.PlugIn
{
    /// <summary>
    /// Creates the HD client's objects the plug-in controls work with.
    /// </summary>
    public static class HdClientFactory
    {
        /// <summary>
        /// A writer manager with its own sessions to the servers of the stores it writes.
        /// </summary>
        public static IHdWriterManager CreateWriterManager()
        {
            return new hdcdy();
        }
    }

    /// <summary>
    /// Connection of a plug-in to one HD server, as a user of the HD client.
    /// </summary>
    public class HdServerReader : hdcfck
    {
        public HdServerReader() : base(HdUserType.PdaClient)
        {
        }
    }

    /// <summary>
    /// Server, port (the advanced setting) and connect button of a plug-in, and the choice of a
    /// store of the wanted types once connected.
    /// </summary>
    public class ServerControl : UserControl
    {
        private readonly TextBox tbServer = new TextBox { Dock = DockStyle.Top };
        private readonly NumericUpDown udPort = new NumericUpDown { Dock = DockStyle.Top, Maximum = 65535, Value = new HdServerConfig().Port };
        private readonly Button btnConnect = new Button { Dock = DockStyle.Top, Text = "Connect" };
        private readonly ComboBox cbStore = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ServerControl()
        {
            Controls.AddRange(new Control[] { cbStore, btnConnect, udPort, tbServer });
            btnConnect.Click += OnConnectClick;
            cbStore.SelectedIndexChanged += (s, e) => ConnectionChanged?.Invoke(this, EventArgs.Empty);
            Reader.ConnectionChanged += OnReaderConnectionChanged;
        }

        /// <summary>
        /// Raised when the connection or the chosen store changed, possibly off the UI thread.
        /// </summary>
        public event EventHandler ConnectionChanged;

        public HdServerReader Reader { get; } = new HdServerReader();

        /// <summary>
        /// Types of the stores offered; all types when null.
        /// </summary>
        public HdStoreType[] StoreTypes { get; set; }

        public string Server => tbServer.Text;

        public int Port => (int)udPort.Value;

        public string StoreName => cbStore.SelectedItem as string ?? string.Empty;

        public bool ShowStoreSelection { get => cbStore.Visible; set => cbStore.Visible = value; }

        public bool ShowAdvancedSettings { get => udPort.Visible; set => udPort.Visible = value; }

        public bool ShowConnectButton { get => btnConnect.Visible; set => btnConnect.Visible = value; }

        private void OnConnectClick(object sender, EventArgs e)
        {
            if (Reader.IsConnected())
                Reader.Disconnect();
            else
                Reader.ConnectEx(Server, Port);
        }

        private void OnReaderConnectionChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(OnReaderConnectionChanged));
                return;
            }
            bool connected = Reader.IsConnected();
            btnConnect.Text = connected ? "Disconnect" : "Connect";
            cbStore.Items.Clear();
            if (connected)
                cbStore.Items.AddRange(Reader.Stores.Where(s => StoreTypes == null || StoreTypes.Contains(s.Type)).Select(s => (object)s.Id.StoreName).ToArray());
            if (cbStore.Items.Count > 0)
                cbStore.SelectedIndex = 0;
            ConnectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The event signals of the stores a plug-in may use (all stores while AllowedStores is null),
    /// from the event configurations of the server; read-only mode locks the list.
    /// </summary>
    public class EventControl : UserControl
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        private HdServerReader reader;
        private bool readOnlyMode;

        public EventControl()
        {
            Controls.Add(list);
            list.SelectedIndexChanged += (s, e) => EventTrigger?.SetEnabled(list.SelectedItems.Count);
        }

        /// <summary>
        /// Where GetConfiguration takes the event configurations from; the server's when null.
        /// </summary>
        public Func<List<EventConfig>> ConfigProvider { get; set; }

        /// <summary>
        /// The note shown after an event signal (by its id); none when null.
        /// </summary>
        public Func<string, string> NoteProvider { get; set; }

        /// <summary>
        /// The trigger settings shown beside the list: enabled by the number of selected events.
        /// </summary>
        public IEventTrigger EventTrigger { get; set; }

        public string ServerName { get; set; }

        public string StoreName { get; set; }

        public List<string> AllowedStores { get; set; }

        public bool ReadOnlyMode
        {
            get => readOnlyMode;
            set
            {
                readOnlyMode = value;
                list.Enabled = !value;
                EventTrigger?.SetActive(!value);
            }
        }

        public void Initialize(HdServerReader reader, List<string> allowedStores, bool readOnlyMode)
        {
            this.reader = reader;
            AllowedStores = allowedStores;
            ReadOnlyMode = readOnlyMode;
        }

        /// <summary>
        /// The event configurations of the allowed stores; none while not connected.
        /// </summary>
        public List<EventConfig> GetConfiguration()
        {
            List<EventConfig> configs = ConfigProvider != null ? ConfigProvider()
                : reader != null && reader.IsConnected() ? reader.EventConfigs : null;
            return (configs ?? new List<EventConfig>()).Where(c => AllowedStores == null || AllowedStores.Contains(c.StoreName)).ToList();
        }

        /// <summary>
        /// Shows the event signals of the configurations as "store: signal".
        /// </summary>
        public void ApplyConfiguration(List<EventConfig> configs)
        {
            list.Items.Clear();
            foreach (EventConfig config in configs)
                foreach (EventWriterSignal signal in config.Signals)
                    list.Items.Add(config.StoreName + ": " + signal.Name + (NoteProvider?.Invoke(signal.Id) is string note ? " (" + note + ")" : ""));
        }
    }

    /// <summary>
    /// The note configurations of the server: per store the signals notes are written to.
    /// </summary>
    public class NoteConfigForm : Form
    {
        public NoteConfigForm(HdServerReader reader)
        {
            Text = "Note config";
            var tree = new TreeView { Dock = DockStyle.Fill };
            Controls.Add(tree);
            if (reader.IsConnected())
                foreach (EventNoteConfig config in reader.NoteConfigs ?? new List<EventNoteConfig>())
                    tree.Nodes.Add(new TreeNode(config.StoreName, config.Signals.Select(s => new TreeNode(s.Name)).ToArray()));
            tree.ExpandAll();
        }
    }
}
