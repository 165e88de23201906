/*
 * Builds a WinForms TreeView of HD stores and their signals, and keeps its own selection and check
 * bookkeeping on top of it. Rebuild is the only place store and signal nodes are made. It filters
 * stores and signals by the public filter properties, sorts signals with the comparer, hangs them
 * under module or group nodes as Mode asks, and appends the custom nodes again. Every id lookup
 * goes through IdOf, which reads a signal node's Tag or a custom node's Key, so store and group
 * nodes have no id. Selection lives in the selected set and is drawn by back colour. The updating
 * flag and the stateChanges counter keep bulk changes from raising CheckedChanged per node or
 * redrawing per step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using HdTreeMode = qualelia.HD.Client.Interfaces.HdTreeMode;
using qualelia.Utilities.Forms;

/// <summary>
/// Tree of the signals of HD stores: a store node per store, below it the signals, grouped by
/// module ("MOD") or group ("GRP") as Mode asks, or custom nodes added by the program. A node's
/// id is its signal's HD id (HdId.GetId, as the program parses it) or the Key of a custom node.
/// </summary>
public class hdcfco : UserControl, IHdSignalTree
{
    private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
    /// <summary>
    /// The control's own multi-selection, shown by BackColor; the TreeView's SelectedNode only ever
    /// holds one node, so it cannot carry this.
    /// </summary>
    private readonly HashSet<TreeNode> selected = new HashSet<TreeNode>();
    /// <summary>
    /// Custom nodes are kept here because Rebuild clears every root node and must add these back.
    /// </summary>
    private readonly List<TreeNode> customNodes = new List<TreeNode>();
    private List<HdReaderStore> stores = new List<HdReaderStore>();
    private IComparer<HdReaderSignal> comparer;
    private HdTreeMode mode = HdTreeMode.Signals;
    private HdTreeWriteFilter writeFilter;
    /// <summary>
    /// Nesting depth of BeginStateChange calls; only the outermost pair reaches the TreeView.
    /// </summary>
    private int stateChanges;
    /// <summary>
    /// While true, AfterCheck does not raise CheckedChanged, so a bulk change raises one event at
    /// its end instead of one per node.
    /// </summary>
    private bool updating;

    public hdcfco()
    {
        Controls.Add(tree);
        tree.NodeMouseClick += OnNodeMouseClick;
        tree.AfterCheck += (s, e) => { if (!updating) CheckedChanged?.Invoke(); };
        // Drag hands over the ids of the selected signals and of the signals below selected store
        // and group nodes, with no bitmap.
        tree.ItemDrag += (s, e) => { if (AllowDrag) Drag?.Invoke(null, hdcfak(true, true, false).ToList()); };
        // Store and group nodes have no id, so double-clicking them raises nothing.
        tree.NodeMouseDoubleClick += (s, e) => { string id = IdOf(e.Node); if (id != null) DoubleClick?.Invoke(id); };
        StoreTypeFilter = HdTreeTypeFilter.All;
        hdcfas = SystemColors.GrayText;
    }

    /// <summary>
    /// The connection whose stores the tree shows when no stores are given.
    /// </summary>
    public IHdReader hdcfar { get; set; }

    /// <summary>
    /// Text colour of the signals of disabled stores.
    /// </summary>
    public Color hdcfas { get; set; }

    /// <summary>
    /// The control to place in a form.
    /// </summary>
    public Control hdcfat => this;

    public Control Control => this;

    public bool AutoCheck { get; set; }
    public bool ShowBackupDates { get; set; }
    public List<string> SignalIdFilter { get; set; }
    public HdTreeContextOptions ContextOptions { get; set; }
    public HdTreeAggregateOptions AggregateOptions { get; set; }
    public HdTreeLogicalFilter LogicalFilter { get; set; }
    public List<string> StoreNameFilters { get; set; }
    public HdTreeTypeFilter StoreTypeFilter { get; set; }
    public string LocationNameFilter { get; set; }
    public bool AttachedSignalFilter { get; set; }
    public bool ShowAttachments { get; set; }
    public bool AllowDrag { get; set; }
    public bool MultiSelect { get; set; }
    public bool ShowAsterisks { get; set; }

    public bool ShowCheckboxes
    {
        get { return tree.CheckBoxes; }
        set { tree.CheckBoxes = value; }
    }

    public HdTreeMode Mode
    {
        get { return mode; }
        set
        {
            // Setting the current mode returns here, so there is no rebuild and no ModeChanged; a
            // new mode rebuilds before the event fires, so handlers see the regrouped tree.
            if (mode == value)
                return;
            mode = value;
            Rebuild();
            ModeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public HdTreeWriteFilter WriteStatusFilter
    {
        get { return writeFilter; }
        set
        {
            // The event fires on every set, including the same value again.
            writeFilter = value;
            WriteStatusFilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public string WriteStatusFilterText => writeFilter.ToString();

    public event EventHandler ModeChanged;
    public event EventHandler WriteStatusFilterChanged;
    public event Action<string> SignalSelected;
    public event Action SelectionChanged;
    public event Action CheckedChanged;
    public event Action<string> DoubleClick;
    public event Action<Bitmap, List<string>> Drag;

    public void BeginStateChange()
    {
        // Counts nested calls: Begin, Begin, End, End calls BeginUpdate on the first Begin and
        // EndUpdate only on the last End.
        if (stateChanges++ == 0)
            tree.BeginUpdate();
    }

    public void EndStateChange()
    {
        // An End without a matching Begin finds the count at zero and does nothing, so the count
        // never goes negative.
        if (stateChanges > 0 && --stateChanges == 0)
            tree.EndUpdate();
    }

    public void SetComparer(IComparer<HdReaderSignal> comparer)
    {
        // The comparer is used at the next Rebuild; setting it does not reorder the tree.
        this.comparer = comparer;
    }

    /// <summary>
    /// Shows the stores (the connection's stores when null), keeping the checked and selected
    /// signals when keepState.
    /// </summary>
    public void UpdateNodes(List<HdReaderStore> readerStores, bool displayV5, bool keepState)
    {
        // Ids are read before Rebuild, because Rebuild drops every node and empties the selected
        // set.
        string[] checkedIds = keepState ? GetCheckedSignalIds(string.Empty, false) : new string[0];
        string[] selectedIds = keepState ? GetSelectedSignalIds() : new string[0];
        // Given stores win; otherwise the connection's stores are used when it is connected, else
        // an empty list, which leaves only the custom nodes.
        stores = readerStores ?? (hdcfar != null && hdcfar.IsConnected() ? hdcfar.Stores : new List<HdReaderStore>());
        Rebuild();
        // clearOthers is false because the fresh nodes start unchecked; with keepState false the
        // empty arrays still raise CheckedChanged and SelectionChanged once each.
        CheckSignalIds(checkedIds, false);
        SelectSignalIds(selectedIds);
    }

    private bool Shown(HdReaderStore store)
    {
        // Any store type other than Time or Length counts as Event.
        HdTreeTypeFilter type = store.Type == HdStoreType.Time ? HdTreeTypeFilter.Time
            : store.Type == HdStoreType.Length ? HdTreeTypeFilter.Length : HdTreeTypeFilter.Event;
        // A store shows when the type filter has its type bit or the ChannelsAndLogicChannelsTime
        // bit, and its name is in StoreNameFilters; a null or empty name list passes every store.
        return (StoreTypeFilter & (type | HdTreeTypeFilter.ChannelsAndLogicChannelsTime)) != 0
            && (StoreNameFilters == null || StoreNameFilters.Count == 0 || StoreNameFilters.Contains(store.Id.StoreName));
    }

    private bool Shown(HdReaderSignal signal)
    {
        // A null SignalIdFilter lets every signal pass, but an empty list hides all of them.
        if (SignalIdFilter != null && !SignalIdFilter.Contains(signal.Id))
            return false;
        if (AttachedSignalFilter && !signal.Attached)
            return false;
        HdTreeLogicalFilter kinds = LogicalFilter & HdTreeLogicalFilter.All;
        // A filter naming no channel kind (as the store details' levels, time periods, events,
        // dynamic and length signals) adds to the channels: every signal shows.
        if ((kinds & (HdTreeLogicalFilter.Analog | HdTreeLogicalFilter.Digital | HdTreeLogicalFilter.Text)) == HdTreeLogicalFilter.None)
            return true;
        LogicalType t = signal.Type;
        // Types not listed fall to Analog. For example, with the filter Analog|Event, a
        // TimeDigital signal maps to Digital and is hidden, while a DynEvent maps to Event and
        // shows.
        HdTreeLogicalFilter kind = t == LogicalType.TimeDigital || t == LogicalType.LengthDigital ? HdTreeLogicalFilter.Digital
            : t == LogicalType.TimeText || t == LogicalType.LengthText ? HdTreeLogicalFilter.Text
            : t == LogicalType.TimeCamera || t == LogicalType.LengthCamera ? HdTreeLogicalFilter.Camera
            : t == LogicalType.Event || t == LogicalType.DynEvent ? HdTreeLogicalFilter.Event
            : t == LogicalType.TimePeriod ? HdTreeLogicalFilter.TimePeriod : HdTreeLogicalFilter.Analog;
        return (kinds & kind) != 0;
    }

    private string GroupOf(HdReaderSignal signal)
    {
        // Signals mode yields no key, so signals hang directly under their store node.
        string key = mode == HdTreeMode.Modules ? "MOD" : mode == HdTreeMode.Groups ? "GRP" : null;
        List<string> names = key == null ? null : signal.GetInfoStrings(key);
        // Only the first info string counts, so a signal sits in exactly one module or group.
        return names != null && names.Count > 0 ? names[0] : null;
    }

    private void Rebuild()
    {
        // Clearing and adding nodes can raise AfterCheck, so updating silences CheckedChanged for
        // the whole rebuild.
        updating = true;
        BeginStateChange();
        tree.Nodes.Clear();
        // The old nodes are gone, so their entries would be stale; the selection is not restored
        // here.
        selected.Clear();
        foreach (HdReaderStore store in stores.Where(Shown))
        {
            var storeNode = tree.Nodes.Add(store.Id.StoreName);
            var signals = new List<HdReaderSignal>();
            for (int i = 0; i < store.SignalCount; i++)
                if (Shown(store.SignalAt(i)))
                    signals.Add(store.SignalAt(i));
            // Without a comparer, signals keep the store's index order.
            if (comparer != null)
                signals.Sort(comparer);
            // A group node is made when its first signal arrives, so group order follows the
            // sorted signal order within each store.
            var groups = new Dictionary<string, TreeNode>();
            foreach (HdReaderSignal signal in signals)
            {
                TreeNodeCollection parent = storeNode.Nodes;
                string group = GroupOf(signal);
                if (group != null)
                {
                    TreeNode groupNode;
                    if (!groups.TryGetValue(group, out groupNode))
                        groups.Add(group, groupNode = storeNode.Nodes.Add(group));
                    parent = groupNode.Nodes;
                }
                // Node text is "id name", with the id standing in for a missing or empty name.
                string name = signal.Text != null && !string.IsNullOrEmpty(signal.Text.Name) ? signal.Text.Name : signal.Id;
                var node = parent.Add(signal.Id + " " + name);
                // The Tag is what IdOf returns, so every id the control hands out for a signal is
                // this Average-aggregate HD id.
                node.Tag = HdId.GetId(store, signal, HdSignalAggregate.Average);
                node.ForeColor = SignalForeColor(store, signal);
            }
        }
        // Custom nodes are added back after the stores, so they always sit below them at the root.
        foreach (TreeNode custom in customNodes)
            tree.Nodes.Add(custom);
        EndStateChange();
        updating = false;
    }

    /// <summary>
    /// Text colour of a signal's node: hdcfas for the signals of disabled stores.
    /// </summary>
    protected virtual Color SignalForeColor(HdReaderStore store, HdReaderSignal signal)
    {
        // Color.Empty leaves the tree's default text colour; a subclass can override this to
        // colour nodes differently.
        return store.IsEnabled() ? Color.Empty : hdcfas;
    }

    /// <summary>
    /// Makes the nodes again.
    /// </summary>
    protected void Refill()
    {
        Rebuild();
    }

    private static string IdOf(TreeNode node)
    {
        // A custom node's Key wins over its Tag. Store and group nodes have neither, which gives
        // null and marks them as not being signals.
        var custom = node as Node;
        if (custom != null && custom.Key != null)
            return custom.Key.ToString();
        return node.Tag as string;
    }

    private IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
    {
        // Walks depth-first, each parent before its children, and lazily, so callers see nodes in
        // tree order.
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (TreeNode child in AllNodes(node.Nodes))
                yield return child;
        }
    }

    private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Without MultiSelect or a held Ctrl key, the old selection is cleared first, so the
        // Remove below fails and the clicked node is always selected.
        if (!MultiSelect || (ModifierKeys & Keys.Control) == 0)
        {
            foreach (TreeNode node in selected)
                node.BackColor = Color.Empty;
            selected.Clear();
        }
        // With Ctrl held in MultiSelect, clicking an already selected node toggles it off.
        if (!selected.Remove(e.Node))
        {
            selected.Add(e.Node);
            e.Node.BackColor = SystemColors.Highlight;
        }
        else
            e.Node.BackColor = Color.Empty;
        // The TreeView's focus node follows every click, even one that deselected the node, and
        // SelectedSignalId reads it.
        tree.SelectedNode = e.Node;
        string id = IdOf(e.Node);
        // SignalSelected fires only for nodes with an id; SelectionChanged fires for every click.
        if (id != null)
            SignalSelected?.Invoke(id);
        SelectionChanged?.Invoke();
    }

    public string SelectedSignalId
    {
        get { return tree.SelectedNode == null ? null : IdOf(tree.SelectedNode); }
        set { SelectSignalIds(value == null ? new string[0] : new[] { value }); }
    }

    public string[] GetSelectedSignalIds()
    {
        // Store and group nodes in the selection are left out, since their id is null.
        return selected.Select(IdOf).Where(id => id != null).ToArray();
    }

    /// <summary>
    /// The ids of the selected signals; with children also those below selected group and store
    /// nodes.
    /// </summary>
    public string[] hdcfak(bool children, bool signalsOnly, bool checkedToo)
    {
        var ids = new List<string>();
        var nodes = new List<TreeNode>(selected);
        if (checkedToo)
            nodes.AddRange(AllNodes(tree.Nodes).Where(n => n.Checked));
        foreach (TreeNode node in nodes)
        {
            // Signal nodes give their own id. Other nodes give the ids below them unless only
            // signals without children are asked for, that is, children false and signalsOnly
            // true.
            if (IdOf(node) != null)
                ids.Add(IdOf(node));
            else if (children || !signalsOnly)
                ids.AddRange(AllNodes(node.Nodes).Select(IdOf).Where(id => id != null));
        }
        // Removes repeats, such as a signal that is selected itself and also lies below a selected
        // store.
        return ids.Distinct().ToArray();
    }

    /// <summary>
    /// The texts of the selected nodes that are no signals (stores, modules, groups).
    /// </summary>
    public string[] hdcfal()
    {
        return selected.Where(n => IdOf(n) == null).Select(n => n.Text).ToArray();
    }

    public void SelectSignalIds(string[] ids)
    {
        foreach (TreeNode node in selected)
            node.BackColor = Color.Empty;
        selected.Clear();
        // Every node whose id is listed is selected; when several match, the last one in tree
        // order becomes the TreeView's SelectedNode.
        foreach (TreeNode node in AllNodes(tree.Nodes).Where(n => ids.Contains(IdOf(n))))
        {
            selected.Add(node);
            node.BackColor = SystemColors.Highlight;
            tree.SelectedNode = node;
        }
        // Raised even when nothing matched and the selection just got cleared.
        SelectionChanged?.Invoke();
    }

    /// <summary>
    /// Brings the selected node into view after the tree was filled; expands all first when asked.
    /// </summary>
    public void hdcfaa(bool expand, FindPositionCallback position)
    {
        if (expand)
            tree.ExpandAll();
        // Only FindSelected moves the view; any other position leaves the scroll where it is.
        if (position == FindPositionCallback.FindSelected && tree.SelectedNode != null)
            tree.SelectedNode.EnsureVisible();
    }

    /// <summary>
    /// Adds a node of the program's own (with its sub nodes) at the root.
    /// </summary>
    public void hdcfab(Node node)
    {
        // Keeping the node in customNodes lets it survive each Rebuild.
        customNodes.Add(node);
        tree.Nodes.Add(node);
    }

    public string AddCustomNode(string text, Image image)
    {
        // The text doubles as the key, so the returned id is the text itself and two custom nodes
        // with the same text share an id.
        var node = new Node(text) { Key = text, Image = image };
        hdcfab(node);
        return text;
    }

    public void ClearCustomNodes()
    {
        foreach (TreeNode node in customNodes)
            node.Remove();
        customNodes.Clear();
    }

    public void ExpandAll(int maxDepth = -1)
    {
        // A snapshot of all nodes is taken first, so expanding runs over a fixed list.
        foreach (TreeNode node in AllNodes(tree.Nodes).ToList())
            if (maxDepth < 0 || node.Level < maxDepth)
                node.Expand();
    }

    public void CollapseAll()
    {
        tree.CollapseAll();
    }

    public string[] GetCheckedSignalIds()
    {
        return GetCheckedSignalIds(string.Empty, false);
    }

    /// <summary>
    /// Ids of the checked nodes that start with prefix; only nodes without sub nodes when
    /// leavesOnly.
    /// </summary>
    public string[] GetCheckedSignalIds(string prefix, bool leavesOnly)
    {
        // A null prefix counts as empty. leavesOnly matters only for nodes with an id, such as a
        // custom node with sub nodes, because store and group nodes have no id anyway.
        return AllNodes(tree.Nodes).Where(n => n.Checked && (!leavesOnly || n.Nodes.Count == 0))
            .Select(IdOf).Where(id => id != null && id.StartsWith(prefix ?? string.Empty)).ToArray();
    }

    public void CheckAll()
    {
        SetChecked(n => true);
    }

    public void UncheckAll()
    {
        SetChecked(n => false);
    }

    public void CheckSignalIds(IEnumerable<string> ids)
    {
        CheckSignalIds(ids, true);
    }

    /// <summary>
    /// Checks the nodes of the ids; the others are unchecked when clearOthers.
    /// </summary>
    public void CheckSignalIds(IEnumerable<string> ids, bool clearOthers)
    {
        // A null list checks nothing; with clearOthers it then unchecks every node.
        var wanted = new HashSet<string>(ids ?? new string[0]);
        updating = true;
        foreach (TreeNode node in AllNodes(tree.Nodes))
        {
            string id = IdOf(node);
            // Nodes without an id, such as stores and groups, are only ever unchecked here, and
            // only when clearOthers is set.
            if (id != null && wanted.Contains(id))
                node.Checked = true;
            else if (clearOthers)
                node.Checked = false;
        }
        updating = false;
        CheckedChanged?.Invoke();
    }

    private void SetChecked(Func<TreeNode, bool> value)
    {
        updating = true;
        // Sets every node, including store, group and custom nodes.
        foreach (TreeNode node in AllNodes(tree.Nodes))
            node.Checked = value(node);
        updating = false;
        CheckedChanged?.Invoke();
    }

    /// <summary>
    /// Shows the signal names again (after the program changed how names are built).
    /// </summary>
    public void UpdateNameMode()
    {
        // Nodes are rebuilt without restoring checks or selection, unlike UpdateNodes with
        // keepState.
        Rebuild();
    }

    public void UpdateLocalization()
    {
        Rebuild();
    }
}
