using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Client.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.SqlDialect.Configuration;

/// <summary>
/// Tree of the store configurations of one or more servers (instances, added with hdcfd): an
/// instance node, below it its stores and below them their time periods. A checked node is
/// configured; the selected node is edited beside the tree, an instance node by its database
/// connections. In the compiled client a method, an event and a nested type all bear the name
/// hdcfb, which C# does not allow: the method keeps it, the event is hdcfb2, the type hdcfb1.
/// </summary>
public class hdcfcd : UserControl
{
	/// <summary>
	/// Tells whether a time period (true) or something else is edited now.
	/// </summary>
	public class hdcfb1 : EventArgs
	{
		public hdcfb1(bool timePeriod)
		{
			hdcfb = timePeriod;
		}

		public bool hdcfb { get; }
	}

	private class Instance
	{
		public TreeNode Node;
		public HdStoreId Id;
		public Func<bool, bool, bool, List<HdStoreInfo>> StoreInfos;
		public List<HdStoreInfo> Infos;
		public HdStoreType[] Types;
		public SqlConfigurationCollection Db;
		public bool ReadOnly;
	}

	private readonly Dictionary<string, Instance> instances = new Dictionary<string, Instance>();
	private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
	private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
	private readonly DataGridView dbGrid = new DataGridView { Dock = DockStyle.Fill, Visible = false };
	private readonly Label lblInfo = new Label { Dock = DockStyle.Bottom, Height = 20 };
	private readonly Button btnAddStore = new Button { Text = "Add store", AutoSize = true };
	private readonly Button btnAddPeriod = new Button { Text = "Add time period", AutoSize = true };
	private readonly Button btnRemove = new Button { Text = "Remove", AutoSize = true };
	private BindingList<DbConnectionRow> dbRows;
	private bool filling;

	public hdcfcd()
	{
		var split = new SplitContainer { Size = new Size(600, 400), FixedPanel = FixedPanel.Panel1 };
		split.SplitterDistance = 260;
		split.Dock = DockStyle.Fill;
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
		buttons.Controls.AddRange(new Control[] { btnAddStore, btnAddPeriod, btnRemove });
		split.Panel1.Controls.Add(tree);
		split.Panel1.Controls.Add(buttons);
		split.Panel2.Controls.Add(grid);
		split.Panel2.Controls.Add(dbGrid);
		split.Panel2.Controls.Add(lblInfo);
		Controls.Add(split);
		tree.AfterSelect += (s, e) => ShowSelected();
		dbGrid.HandleCreated += (s, e) => ShowSelected();
		tree.BeforeCheck += (s, e) => e.Cancel = !filling && (InstanceOf(e.Node)?.ReadOnly ?? true);
		tree.AfterCheck += (s, e) => { if (!filling) Modified(); };
		grid.PropertyValueChanged += (s, e) => { if (tree.SelectedNode != null) tree.SelectedNode.Text = NodeText(tree.SelectedNode.Tag); Modified(); };
		dbGrid.CellValueChanged += (s, e) => TakeDbRows();
		dbGrid.UserDeletedRow += (s, e) => TakeDbRows();
		btnAddStore.Click += (s, e) => AddStore(InstanceOf(tree.SelectedNode));
		btnAddPeriod.Click += (s, e) => AddTimePeriod(tree.SelectedNode);
		btnRemove.Click += (s, e) => RemoveSelected();
		UpdateButtons();
	}

	/// <summary>
	/// Raised when the configuration of a node changed.
	/// </summary>
	public event EventHandler hdcfb2;

	/// <summary>
	/// Raised when the node edited changes.
	/// </summary>
	public event EventHandler<hdcfb1> hdcfa;

	/// <summary>
	/// Whether every configured store has a name (unique in its instance) and a storage path and
	/// every configured time period a name and a table name.
	/// </summary>
	public bool hdcfaa
	{
		get
		{
			foreach (Instance instance in instances.Values)
			{
				var stores = Configured(instance.Node).ToList();
				if (stores.Any(s => string.IsNullOrEmpty(s.Name) || string.IsNullOrEmpty(s.Storage.UncPath.Dir) || stores.Count(o => o.Name == s.Name) > 1))
					return false;
				if (stores.SelectMany(s => s.TimePeriods).Any(tp => string.IsNullOrEmpty(tp.Name) || string.IsNullOrEmpty(tp.TimePeriodTableName)))
					return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Removes all instances.
	/// </summary>
	public void hdcfb()
	{
		instances.Clear();
		tree.Nodes.Clear();
		ShowSelected();
	}

	/// <summary>
	/// Adds the stores of a server as an instance: its store types, store configurations and
	/// database connections; storeInfos tells the state of its stores. newStore adds a new
	/// store to configure, expand shows the time periods, readOnly allows no change,
	/// selectStore names the store selected first.
	/// </summary>
	public void hdcfd(string name, HdStoreId id, HdStoreId connectedId, Func<bool, bool, bool, List<HdStoreInfo>> storeInfos, HdStoreType[] types,
		HdStoreConfig[] configs, SqlConfigurationCollection db, bool newStore, bool expand, bool readOnly, string selectStore)
	{
		var instance = new Instance { Id = id, StoreInfos = storeInfos, Types = types ?? new HdStoreType[0], Db = db ?? new SqlConfigurationCollection(), ReadOnly = readOnly };
		bool connected = connectedId != null && id.ServerHost == connectedId.ServerHost && id.ServerPort == connectedId.ServerPort;
		instance.Node = new TreeNode(name + (connected ? " *" : string.Empty)) { Tag = instance, Checked = true };
		instances[name] = instance;
		filling = true;
		foreach (HdStoreConfig config in configs ?? new HdStoreConfig[0])
			instance.Node.Nodes.Add(StoreNode(new HdStoreConfig(config)));
		tree.Nodes.Add(instance.Node);
		filling = false;
		instance.Node.Expand();
		if (expand)
			instance.Node.ExpandAll();
		if (newStore && !readOnly)
			AddStore(instance);
		else if (selectStore != null)
			tree.SelectedNode = instance.Node.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((HdStoreConfig)n.Tag).Name == selectStore);
		if (tree.SelectedNode == null)
			tree.SelectedNode = instance.Node;
		ShowSelected();
	}

	private static IEnumerable<HdStoreConfig> Configured(TreeNode instanceNode)
	{
		foreach (TreeNode node in instanceNode.Nodes)
		{
			if (!node.Checked)
				continue;
			var config = new HdStoreConfig((HdStoreConfig)node.Tag);
			config.TimePeriods = node.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => new TimePeriodConfig((TimePeriodConfig)n.Tag)).ToArray();
			yield return config;
		}
	}

	/// <summary>
	/// The configured stores of the instance with their configured time periods.
	/// </summary>
	public HdStoreConfig[] hdcff(string name)
	{
		Instance instance;
		return instances.TryGetValue(name ?? string.Empty, out instance) ? Configured(instance.Node).ToArray() : new HdStoreConfig[0];
	}

	/// <summary>
	/// All stores of the instance.
	/// </summary>
	public List<HdStoreConfig> hdcfh(string name)
	{
		Instance instance;
		if (!instances.TryGetValue(name ?? string.Empty, out instance))
			return new List<HdStoreConfig>();
		return instance.Node.Nodes.Cast<TreeNode>().Select(n =>
		{
			var config = new HdStoreConfig((HdStoreConfig)n.Tag);
			config.TimePeriods = n.Nodes.Cast<TreeNode>().Select(p => new TimePeriodConfig((TimePeriodConfig)p.Tag)).ToArray();
			return config;
		}).ToList();
	}

	/// <summary>
	/// The database connections of the instance.
	/// </summary>
	public SqlConfigurationCollection hdcfj(string name)
	{
		Instance instance;
		return instances.TryGetValue(name ?? string.Empty, out instance) ? instance.Db : new SqlConfigurationCollection();
	}

	private static string NodeText(object tag)
	{
		var store = tag as HdStoreConfig;
		if (store != null)
			return store.Name + " (" + store.Type + ")";
		var period = tag as TimePeriodConfig;
		return period != null ? period.Name : null;
	}

	private static TreeNode StoreNode(HdStoreConfig config)
	{
		var node = new TreeNode(NodeText(config)) { Tag = config, Checked = true };
		foreach (TimePeriodConfig period in config.TimePeriods ?? new TimePeriodConfig[0])
			node.Nodes.Add(new TreeNode(NodeText(period)) { Tag = period, Checked = true });
		config.TimePeriods = new TimePeriodConfig[0];
		return node;
	}

	private Instance InstanceOf(TreeNode node)
	{
		while (node != null && node.Parent != null)
			node = node.Parent;
		return node?.Tag as Instance;
	}

	private void AddStore(Instance instance)
	{
		if (instance == null || instance.ReadOnly || instance.Types.Length == 0)
			return;
		int number = instance.Node.Nodes.Count + 1;
		while (instance.Node.Nodes.Cast<TreeNode>().Any(n => ((HdStoreConfig)n.Tag).Name == "Store" + number))
			number++;
		var node = StoreNode(new HdStoreConfig("Store" + number, instance.Types[0]));
		instance.Node.Nodes.Add(node);
		tree.SelectedNode = node;
		Modified();
	}

	private void AddTimePeriod(TreeNode node)
	{
		if (node?.Tag is TimePeriodConfig)
			node = node.Parent;
		if (!(node?.Tag is HdStoreConfig) || InstanceOf(node).ReadOnly)
			return;
		string name = ((HdStoreConfig)node.Tag).Name + "_TP" + (node.Nodes.Count + 1);
		var period = new TimePeriodConfig(name);
		var child = new TreeNode(NodeText(period)) { Tag = period, Checked = true };
		node.Nodes.Add(child);
		tree.SelectedNode = child;
		Modified();
	}

	private void RemoveSelected()
	{
		TreeNode node = tree.SelectedNode;
		if (node == null || node.Tag is Instance || InstanceOf(node).ReadOnly)
			return;
		node.Remove();
		Modified();
	}

	private void Modified()
	{
		UpdateButtons();
		hdcfb2?.Invoke(this, EventArgs.Empty);
	}

	private void UpdateButtons()
	{
		Instance instance = InstanceOf(tree.SelectedNode);
		bool editable = instance != null && !instance.ReadOnly;
		btnAddStore.Enabled = editable && instance.Types.Length > 0;
		btnAddPeriod.Enabled = editable && !(tree.SelectedNode.Tag is Instance);
		btnRemove.Enabled = editable && !(tree.SelectedNode.Tag is Instance);
	}

	private void ShowSelected()
	{
		TreeNode node = tree.SelectedNode;
		Instance instance = InstanceOf(node);
		grid.Enabled = dbGrid.Enabled = instance != null && !instance.ReadOnly;
		dbGrid.Visible = node?.Tag is Instance;
		grid.Visible = !dbGrid.Visible;
		lblInfo.Text = string.Empty;
		var store = node?.Tag as HdStoreConfig;
		if (node?.Tag is Instance)
		{
			dbRows = new BindingList<DbConnectionRow>(instance.Db.Configurations.Select(c => new DbConnectionRow(c)).ToList());
			dbGrid.DataSource = dbRows;
		}
		else if (store != null)
		{
			grid.SelectedObject = new StoreView(store, instance.Types);
			HdStoreInfo info = StoreInfos(instance).FirstOrDefault(i => i.Name == store.Name);
			if (info != null)
				lblInfo.Text = string.Format("{0:0.##} GB of {1} GB used{2}", info.Size, info.MaxSize, info.Active ? ", holds data" : string.Empty);
		}
		else if (node?.Tag is TimePeriodConfig)
			grid.SelectedObject = new TimePeriodView((TimePeriodConfig)node.Tag, instance.Db);
		else
			grid.SelectedObject = null;
		UpdateButtons();
		hdcfa?.Invoke(this, new hdcfb1(node?.Tag is TimePeriodConfig));
	}

	private static List<HdStoreInfo> StoreInfos(Instance instance)
	{
		if (instance.Infos == null)
		{
			try
			{
				instance.Infos = instance.StoreInfos?.Invoke(true, false, false);
			}
			catch (Exception)
			{
				instance.Infos = null;
			}
			instance.Infos = instance.Infos ?? new List<HdStoreInfo>();
		}
		return instance.Infos;
	}

	private void TakeDbRows()
	{
		Instance instance = InstanceOf(tree.SelectedNode);
		if (instance == null || dbRows == null)
			return;
		var db = new SqlConfigurationCollection();
		foreach (DbConnectionRow row in dbRows)
			db.AddConfiguration(row.ToConfiguration());
		instance.Db = db;
		Modified();
	}
}

/// <summary>
/// The store configuration of an HD server: the stores, their time periods and the database
/// connections, read from the server's store service and saved there with OK.
/// </summary>
public class hdcfci : Form
{
	private readonly hdcfcd tree = new hdcfcd { Dock = DockStyle.Fill };
	private readonly Button btnOk = new Button { Text = "OK", AutoSize = true };
	private readonly Button btnCancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
	private readonly string server;
	private readonly int port;
	private readonly bool editable;
	private readonly HdUserLoginInfo loginInfo;
	private hdcda store;
	private HdStoreConfig[] oldConfigs;

	/// <summary>
	/// The stores of the server at name:index; option allows changing them.
	/// </summary>
	public hdcfci(string name, int index, string text = null, bool option = false, HdUserLoginInfo loginInfo = null)
	{
		server = name;
		port = index;
		editable = option;
		this.loginInfo = loginInfo;
		Text = text ?? "Store configuration " + name + ":" + index;
		Size = new Size(760, 520);
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(btnCancel);
		buttons.Controls.Add(btnOk);
		Controls.Add(tree);
		Controls.Add(buttons);
		CancelButton = btnCancel;
		btnOk.Enabled = editable;
		tree.hdcfa += (s, e) => hdcfa?.Invoke(this, e);
		tree.hdcfb2 += (s, e) => btnOk.Enabled = editable && tree.hdcfaa;
		btnOk.Click += (s, e) => Save();
	}

	/// <summary>
	/// Raised when the node edited changes.
	/// </summary>
	public event EventHandler<hdcfcd.hdcfb1> hdcfa;

	/// <summary>
	/// Reads the store configuration of the server and shows it; true when changes were saved.
	/// </summary>
	public bool hdcfb(IWin32Window owner)
	{
		using (store = new hdcda(server, port, false, HdUserType.Info, loginInfo))
		{
			oldConfigs = store.hdcd();
			if (oldConfigs == null)
				throw new InvalidOperationException("The store configuration of " + server + ":" + port + " cannot be read");
			var id = new HdStoreId(server, port, string.Empty);
			tree.hdcfd(server, id, id, store.GetStoreInfos, store.GetStoreTypes(), oldConfigs, store.GetDbConfigs(), false, false, !editable, null);
			return ShowDialog(owner) == DialogResult.OK;
		}
	}

	private void Save()
	{
		bool saved = false;
		using (var progress = new hdcfdc(Text))
		{
			progress.hdcfd(dialog => saved = store.SetStoreConfigs(tree.hdcff(server), oldConfigs, tree.hdcfj(server), dialog.hdcff));
			progress.ShowDialog(this);
			saved = saved && progress.hdcfh();
		}
		if (saved)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}

namespace qualelia.HD.Client.Forms
{
	/// <summary>
	/// A store configuration as the property grid edits it.
	/// </summary>
	internal class StoreView
	{
		private readonly HdStoreConfig config;
		private readonly HdStoreType[] types;

		public StoreView(HdStoreConfig config, HdStoreType[] types)
		{
			this.config = config;
			this.types = types;
		}

		public string Name { get { return config.Name; } set { config.Name = value; } }

		/// <summary>
		/// Only the types the server offers are taken.
		/// </summary>
		public HdStoreType Type { get { return config.Type; } set { if (types.Contains(value)) config.Type = value; } }

		public bool Enabled
		{
			get { return config.Enabled; }
			set { config.EnabledState = value ? StoreEnabledState.Enabled : StoreEnabledState.TemporarilyDisabled; }
		}

		public string StoragePath { get { return config.Storage.UncPath.Dir; } set { config.Storage.UncPath = new UncPath(value); } }

		[DisplayName("Maximum size (GB)")]
		public int SizeGB { get { return config.Storage.SizeGB; } set { config.Storage.SizeGB = value; } }

		[DisplayName("Time limit")]
		public int TimeInUnits { get { return config.Storage.TimeInUnits; } set { config.Storage.TimeInUnits = value; } }

		[DisplayName("Time limit unit")]
		public TimeSpanUnit TimeUnit { get { return config.Storage.TimeUnit; } set { config.Storage.TimeUnit = value; } }
	}

	/// <summary>
	/// A time period configuration as the property grid edits it; Database is the id of one of
	/// the database connections, -1 for the store's own database.
	/// </summary>
	internal class TimePeriodView
	{
		private readonly TimePeriodConfig config;
		private readonly SqlConfigurationCollection db;

		public TimePeriodView(TimePeriodConfig config, SqlConfigurationCollection db)
		{
			this.config = config;
			this.db = db;
		}

		public string Name { get { return config.Name; } set { config.Name = value; } }

		public string TableName { get { return config.TimePeriodTableName; } set { config.TimePeriodTableName = value; } }

		public bool Enabled
		{
			get { return config.Enabled; }
			set { config.EnabledState = value ? StoreEnabledState.Enabled : StoreEnabledState.TemporarilyDisabled; }
		}

		/// <summary>
		/// Only the ids of the connections (or -1) are taken.
		/// </summary>
		public int Database
		{
			get { return config.SqlConfigurationId; }
			set
			{
				ISqlDialectConfiguration connection = db.Configurations.FirstOrDefault(c => c.ConnectionConfigId == value);
				if (value != -1 && connection == null)
					return;
				config.SqlConfigurationId = value;
				config.ExternalDB = connection != null;
				config.DBType = connection?.DbType;
			}
		}

		[DisplayName("Time limit (days)")]
		public int TimeInDays { get { return config.TimeInDays; } set { config.TimeInDays = value; } }

		public string Comment { get { return config.Comment; } set { config.Comment = value; } }
	}

	/// <summary>
	/// A database connection as a row of the connections grid.
	/// </summary>
	internal class DbConnectionRow
	{
		public DbConnectionRow()
		{
			DbType = string.Empty;
			ConnectionString = string.Empty;
		}

		public DbConnectionRow(ISqlDialectConfiguration configuration)
		{
			Id = configuration.ConnectionConfigId;
			DbType = configuration.DbType;
			ConnectionString = (configuration as SqlDialectConfiguration)?.ConnectionString ?? string.Empty;
		}

		public int Id { get; set; }
		public string DbType { get; set; }
		public string ConnectionString { get; set; }

		public ISqlDialectConfiguration ToConfiguration()
		{
			return new SqlDialectConfiguration(Id, DbType, ConnectionString);
		}
	}
}
