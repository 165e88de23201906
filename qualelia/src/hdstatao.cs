/*
 * Shows a set of store sources in a grid. The user picks one item as A and one as B, and the
 * signals of the two are compared in side-by-side trees, while a timeline draws each item's time
 * ranges. Data comes in through hdstatc (backups paired index by index with their store
 * configurations) or hdstatd (data files plus one destination configuration). Both fill the shared
 * items list that is the grid's data source and then call OnDataReload. Radio clicks, sorting and
 * color edits later go through SetTrees, SetTimeline or the timeline buttons, so the items list,
 * the grid rows and the timeline buttons must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

internal partial class hdstatao : UserControl, hdcfdd, hdcfcm
{
    /// <summary>
    /// Proxy given to the constructor; used for range lookups and signal enumeration, and cast to
    /// hdstatn for host, port and the local-machine check.
    /// </summary>
    private readonly hdstatm xw;
    /// <summary>
    /// Chooses which audit key hdcfab returns.
    /// </summary>
    private readonly hdstatt.an taskType;
    /// <summary>
    /// The same list instance is bound as the grid's data source. It is changed in place by Clear,
    /// Add, Insert and Sort, so each change must be followed by viewSelect.RefreshData before the
    /// grid shows it.
    /// </summary>
    private readonly List<Item> items;
    /// <summary>
    /// Created lazily by hdstatd on first use and kept for later calls; released in on_Disposed.
    /// </summary>
    private hdcfj uploadTool;
    /// <summary>
    /// Its palette also supplies the group colors in AssignGroupColors, so changing the palette
    /// changes the default item colors.
    /// </summary>
    private readonly RepositoryItemColorDialogEdit colorEdit;
    /// <summary>
    /// Kept from hdstatd so SetTrees can pass it to the upload tool when it opens a selected data
    /// file.
    /// </summary>
    private string filePassword;

    #region Item

    /// <summary>
    /// One grid row. Exactly one of Cfg, Backup or Dat is set, depending on which constructor built
    /// it. Every property checks them in that order: Cfg, then Backup, then Dat.
    /// </summary>
    private class Item
    {
        /// <summary>
        /// Passed as the second argument to the icon lookup for configuration items. In hdstatc it
        /// is true when a store with the same name is already mounted.
        /// </summary>
        private readonly bool cfgIsBackup;
        private List<TimeRangeUtc> ranges;

        public readonly HdStoreConfig Cfg;
        public readonly BackupInfo Backup;
        public readonly DatItem Dat;

        /// <summary>
        /// Backup source row; its color group comes from its configuration's storage directory.
        /// </summary>
        public Item(BackupInfo backup, List<TimeRangeUtc> ranges, string group)
        {
            this.Backup = backup;
            this.Ranges = ranges;
            this.Group = group;
        }

        /// <summary>
        /// Destination row built from a store configuration; IsDestination is true only for items
        /// made by this constructor.
        /// </summary>
        public Item(HdStoreConfig cfg, List<TimeRangeUtc> ranges, string group, bool isBackup)
        {
            this.Cfg = cfg;
            this.Ranges = ranges;
            this.Group = group;
            this.cfgIsBackup = isBackup;
        }
        /// <summary>
        /// Data file row; its only range is the file's own range.
        /// </summary>
        public Item(DatItem dat, string group)
        {
            this.Group = group;
            this.Ranges = new List<TimeRangeUtc>() { dat.Range };
            this.Dat = dat;
        }

        public Color Color { get; set; }
        public bool SelectA { get; set; }
        public bool SelectB { get; set; }
        /// <summary>
        /// Merged span of Ranges, recomputed only in the Ranges setter. Changing the list's
        /// contents without assigning Ranges again leaves Range stale.
        /// </summary>
        public TimeRangeUtc Range { get; private set; }
        public List<TimeRangeUtc> Ranges
        {
            get => this.ranges;
            set
            {
                // Null becomes an empty list, so Ranges is never null and MergeAll always gets a
                // list.
                if (value == null)
                    value = new List<TimeRangeUtc>();
                this.ranges = value;
                this.Range = TimeRangeUtc.MergeAll(this.ranges);
            }
        }
        /// <summary>
        /// Grid text and timeline key. Configuration and backup rows show their storage directory;
        /// data rows show the file path. SetTrees matches timeline buttons to A and B by this
        /// value.
        /// </summary>
        public string Path
        {
            get
            {
                if (this.Cfg != null)
                    return this.Cfg.Storage.UncPath.Dir;
                if (this.Backup != null)
                    return this.Backup.Path.Dir;
                if (this.Dat != null)
                    return this.Dat.Path;
                return string.Empty;
            }
        }

        /// <summary>
        /// Null for data file rows; hdstatc compares it to find a destination it has already added.
        /// </summary>
        public UncPath UncPath
        {
            get
            {
                if (this.Cfg != null)
                    return this.Cfg.Storage.UncPath;
                if (this.Backup != null)
                    return this.Backup.Path;
                return null;
            }
        }

        /// <summary>
        /// Backup and configuration stores are enumerated through the proxy. A data file's store is
        /// built from Dat.Config, which SetTrees fills through the upload tool, so an unloaded data
        /// item returns null.
        /// </summary>
        public HdReaderStore GetReaderStore(hdstatm proxy)
        {
            if (this.Cfg != null)
                return proxy.EnumerateSignals(this.Cfg.Storage.UncPath);
            if (this.Backup != null)
                return proxy.EnumerateSignals(this.Backup.Path);
            if (this.Dat != null && this.Dat.Config != null)
            {
                HdReaderStore store = this.Dat.Config.ToReaderStore();
                // Keeps server host and port but uses the file name as the store name. Example: a
                // path ending in run1.dat gives a store named run1.dat.
                store.Id = new HdStoreId(store.Id.ServerHost, store.Id.ServerPort,
                    System.IO.Path.GetFileName(this.Dat.Path));
                // Copies the file's info fields onto the store; hdstatr later reads the same
                // fields.
                store.InfoFields = this.Dat.InfoFields;
                return store;
            }
            return null;
        }

        public HdStoreType? StoreType
        {
            get
            {
                if (this.Cfg != null)
                    return this.Cfg.Type;
                if (this.Backup != null)
                    return this.Backup.StoreType;
                if (this.Dat != null && this.Dat.Config != null)
                    return this.Dat.Config.Type;

                return null;
            }
        }

        public Image Image
        {
            get
            {
                // StoreType.Value is safe here and below because Cfg or Backup is set, and for
                // those StoreType returns their non-null type.
                if (this.Cfg != null)
                    return hdcfcp.hdcfi(this.StoreType.Value, this.cfgIsBackup, this.Cfg.Enabled);

                if (this.Backup != null)
                    return hdcfcp.hdcfh(this.StoreType.Value, true);

                if (this.Dat != null)
                    return imgDat;

                return imgError;
            }
        }

        public string StoreName
        {
            get
            {
                if (this.Cfg != null)
                    return this.Cfg.Name;

                if (this.Backup != null)
                    return this.Backup.StoreName;

                if (this.Dat != null && this.Dat.Config != null)
                    return this.Dat.Config.StoreId.StoreName;

                return string.Empty;
            }
        }

        public bool IsDestination()
        {
            return this.Cfg != null;
        }

        public string Group { get; }

        private static readonly Image imgDat = qualelia.Icons.Gui.All.Images.FileDat(16);
        private static readonly Image imgError = qualelia.Icons.Gui.Standard.Images.Error(16);
    }

    #endregion

    #region init

    /// <summary>
    /// InitializeComponent must run first, because InitGui and the following lines use controls it
    /// creates.
    /// </summary>
    public hdstatao(hdstatm proxy, hdstatt.an type)
    {
        InitializeComponent();
        this.InitGui();
        this.xw = proxy;
        this.taskType = type;
        //sorted comparer for grouping of signals as pda
        var comp = new PdaSignalComparer();
        // Both trees share one comparer instance, so A and B order their signals the same way.
        this.treeA.SetComparer(comp);
        this.treeB.SetComparer(comp);

        //create selection list
        this.items = new List<Item>();
        this.gridSelect.DataSource = items;

        //an editor to edit colors of items
        this.colorEdit = new RepositoryItemColorDialogEdit();
        colorEdit.ColorDialog.ColorPalette = new Color[]
        {
            Color.DarkBlue, Color.DarkGreen, Color.DarkRed, Color.DarkOrchid, Color.DarkCyan,
            Color.DarkMagenta, Color.DarkGray, Color.DarkTurquoise, Color.DarkGoldenrod, Color.DarkKhaki,
            Color.DarkOrange, Color.DarkOliveGreen, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue,
            Color.DarkSlateGray
        };
        this.colorEdit.EditValueChanged += this.viewColorDialogEditValueChanged;
        this.colColor.ColumnEdit = colorEdit;
        // The upload tool is created after construction, so it is released on Disposed rather than
        // in the designer Dispose.
        this.Disposed += this.on_Disposed;
    }
    
    private void InitGui()
    {
        this.imgWarning.Image = qualelia.Icons.Gui.Standard.Images.Warning(16);
    }

    private void on_Disposed(object sender, EventArgs e)
    {
        if (this.uploadTool != null)
        {
            this.uploadTool.Dispose();
            this.uploadTool = null;
        }
    }

    #endregion
    
    #region public methods

    /// <summary>
    /// Takes two parallel lists, where bckInfos[i] belongs to cfgs[i]. It trims each store's
    /// backups to the configured maximum and optionally adds one destination row per configuration,
    /// followed by each backup row. Finally it reloads colors, selection, trees and timeline.
    /// </summary>
    public void hdstatc(List<BackupInfo> bckInfos, List<HdStoreConfig> cfgs, bool tryMountExisting)
    {
        this.items.Clear();
        if (bckInfos == null)
            bckInfos = new List<BackupInfo>();

        if (cfgs == null)
            cfgs = new List<HdStoreConfig>();

        //visual helper: only sort out backups (not attached sources)
        //filter backups so that only up to the configured maximum of the most recent backups are shown
        var store = new Dictionary<string, List<BackupInfo>>();
        // Groups backups by the name of their paired configuration; this loop indexes cfgs using
        // bckInfos' count.
        for (int i = 0; i < bckInfos.Count; i++)
        {
            if (!store.ContainsKey(cfgs[i].Name))
                store[cfgs[i].Name] = new List<BackupInfo>();
            store[cfgs[i].Name].Add(bckInfos[i]);
        }

        var removeBackups = new List<BackupInfo>();
        foreach (string name in store.Keys)
        {
            // Keeps the newest backups by stop time. Example: with a maximum of 3 and 5 backups
            // for one store, sorting ascending by StopTicks and taking GetRange(0, 2) marks the
            // two oldest for removal.
            if (store[name].Count > hdstatcf.hdstatag.hdstatan.MaxBackupMounts)
            {
                var ranges = store[name].OrderBy(x => x.Range.StopTicks).ToList();
                removeBackups.AddRange(ranges.GetRange(0, ranges.Count - hdstatcf.hdstatag.hdstatan.MaxBackupMounts));
            }
        }
        // Removes each marked backup and its configuration at the same index, so the two lists
        // stay paired.
        foreach (BackupInfo bi in removeBackups)
        {
            int index = bckInfos.IndexOf(bi);
            bckInfos.RemoveAt(index);
            cfgs.RemoveAt(index);
        }
        
        //visual helper: try to find an already mounted store for that configuration
        List<HdStoreInfo> mounted = null;
        if (tryMountExisting)
        {
            // Queries the server once for its stores; a null result becomes an empty list so the
            // Exists call below can run.
            using (HdStoreClient ctrl = new HdStoreClient(((hdstatn)this.xw).Host, ((hdstatn)this.xw).Port, true, null, null))
            {
                mounted = ctrl.GetStoreInfos(false, false, true) ?? new List<HdStoreInfo>();
            }
        }
        
        for (int index = 0; index < bckInfos.Count && index < cfgs.Count; index++)
        {
            //load into store, respect sorting of items
            BackupInfo bi = bckInfos[index];
            HdStoreConfig cfg = cfgs[index];

            List<TimeRangeUtc> ranges;
            // The group is the configuration's storage directory, so a destination and its backups
            // share one group and one color.
            string group = cfg.Storage.UncPath.Dir;
            //attached source?
            if (tryMountExisting && !this.items.Exists(i => i.IsDestination() && i.UncPath == cfg.Storage.UncPath))
            {
                ranges = this.xw.FindBackupRanges(cfg.Storage.UncPath, true);
                // The flag is true when a mounted store has the same name as this configuration;
                // it affects only the row's icon.
                this.items.Add(new Item(cfg, ranges, group, mounted.Exists(x => x.Name == cfg.Name)));
            }

            ranges = this.xw.FindBackupRanges(bi.Path, false);
            this.items.Add(new Item(bi, ranges, group));
        }
        
        //update UI
        this.viewSelect.RefreshData();
        this.OnDataReload();
    }

    /// <summary>
    /// Shows data files against one destination configuration. The file password is stored for
    /// later loading, the group column is hidden and grouping is removed because every group is
    /// empty, and items are sorted by range. The destination goes first.
    /// </summary>
    public void hdstatd(List<DatItem> dats, string filePassword, HdStoreConfig config)
    {
        this.filePassword = filePassword;
        this.items.Clear();

        this.colGroup.Visible = false;
        // GroupIndex -1 ungroups the view; otherwise the designer's grouping by Group would stay
        // active with a single empty group.
        this.colGroup.GroupIndex = -1;
        
        if (dats == null)
            dats = new List<DatItem>();

        if (this.uploadTool == null)
        {
            this.uploadTool = new hdcfj(hdstatcf.hdstatag.hdstatam);
        }

        //add dat items
        foreach (DatItem dat in dats)
        {
            this.items.Add(new Item(dat, string.Empty));
        }

        //sort
        this.items.Sort((a, b) => TimeRangeUtc.CompareStartStop(a.Dat.Range, b.Dat.Range));

        //add dest
        List<TimeRangeUtc> ranges = this.xw.FindBackupRanges(config.Storage.UncPath, true);
        // Index 0 must hold the destination. SetTrees reads items[0].Cfg for the store name and
        // type when it loads a data file.
        this.items.Insert(0, new Item(config, ranges, string.Empty, false));

        //update UI
        this.viewSelect.RefreshData();
        this.OnDataReload();
    }

    #endregion

    #region methods

    /// <summary>
    /// Colors must be set before SetTimeline copies them into buttons. AssignDefaultSelection also
    /// runs SetTrees, and SetTimeline then rebuilds the buttons with the new A/B labels.
    /// </summary>
    private void OnDataReload()
    {
        //assign item colors grouped by source path
        AssignGroupColors();

        //assign A/B selection and update UI
        AssignDefaultSelection();
        this.viewSelect.RefreshData();
        SetTimeline();
    }

    private void SetTimeline()
    {
        if (this.ctrlTimeline == null)
            return;

        // One button per grid data row, taken in view order rather than list order, so the
        // timeline follows the grid's sort; viewSort calls this again after sorting.
        var rngs = new TimeRangeControlx.TimeRangeCtrl[this.viewSelect.DataRowCount];
        //update timeline colors and ranges
        for (int i = 0; i < this.viewSelect.DataRowCount; i++)
        {
            var index = this.viewSelect.GetDataSourceRowIndex(i);
            TimeRangeControlx.TimeRangeCtrl r;
            // A row handle that does not map into items gets a button with no ranges, keeping
            // positions aligned with grid rows.
            if (index >= 0 && index < this.items.Count)
            {
                var item = this.items[index];
                r = new TimeRangeControlx.TimeRangeCtrl(this.ctrlTimeline, item.Ranges)
                {
                    IdlePath = item.Path,
                    IdleColor = item.Color,
                    IdleImage = item.Image,
                    Selected = false,
                    Desc = string.Empty
                };
                // A row chosen as both A and B gets the description " (A) (B)".
                if (item.SelectA)
                {
                    r.Selected = true;
                    r.Desc += " (A)";
                }
                if (item.SelectB)
                {
                    r.Selected = true;
                    r.Desc += " (B)";
                }
            }
            else
            {
                r = new TimeRangeControlx.TimeRangeCtrl(this.ctrlTimeline, (List<TimeRangeUtc>)null);
            }
            rngs[i] = r;
        }

        //assign & refresh timeline
        this.ctrlTimeline.Buttons = rngs;
        this.ctrlTimeline.ReCalc();
        this.ctrlTimeline.Invalidate();
    }

    /// <summary>
    /// Destinations take palette colors first, in list order and keyed by group. Other items reuse
    /// their group's color or take the next palette entry. Example: destinations in groups G1 and
    /// G2 get DarkBlue and DarkGreen; a backup in G1 gets DarkBlue, and one in a new group G3 gets
    /// DarkRed.
    /// </summary>
    private void AssignGroupColors()
    {
        var idx = 0;
        Dictionary<string, Color> pathToColor = new Dictionary<string, Color>();
        var palette = this.colorEdit.ColorDialog.ColorPalette;
        //assign color by distinct source path
        foreach (var it in this.items.FindAll(i => i.IsDestination()))
        {
            // The index wraps with modulo, so a 17th distinct group starts again at the first of
            // the 16 palette colors.
            var color = palette[idx++ % palette.Length];
            pathToColor[it.Group] = color;
            it.Color = color;
        }
        //assign distinct colors for all other matching source paths or assign color by path
        foreach (var it in this.items.FindAll(i => !i.IsDestination()))
        {
            // In hdstatd every group is empty, so all data rows share the destination's color.
            if (pathToColor.TryGetValue(it.Group, out var color))
            {
                it.Color = color;
            }
            else
            {
                color = palette[idx++ % palette.Length];
                pathToColor[it.Group] = color;
                it.Color = color;
            }
        }
        
        //refresh Timeline
        this.ctrlTimeline.Invalidate();
    }

    #endregion

    #region treeview

    /// <summary>
    /// Indexes a store's signals by Id; a repeated Id keeps the last signal seen.
    /// </summary>
    private static Dictionary<string, HdReaderSignal> GetSignals(HdReaderStore store)
    {
        var dict = new Dictionary<string, HdReaderSignal>();
        var signals = store.GetSignals(0, -1);
        foreach (HdReaderSignal sig in signals)
        {
            dict[sig.Id] = sig;
        }
        return dict;
    }

    /// <summary>
    /// Returns the source signals that the destination lacks by Id or has with a different Type.
    /// Example: source {s1:int, s2:float} and destination {s1:float} give s1 (type differs) and s2
    /// (missing).
    /// </summary>
    private static List<HdReaderSignal> GetMissingSignalsAndTypeMismatch(
        Dictionary<string, HdReaderSignal> sourceSigs,
        Dictionary<string, HdReaderSignal> destSigs)
    {
        var missing = new List<HdReaderSignal>();
        foreach (var pair in sourceSigs)
        {
            HdReaderSignal sig = pair.Value;
            destSigs.TryGetValue(sig.Id, out HdReaderSignal destSig);
            if (destSig == null || sig.Type != destSig.Type) //id missing or type mismatch
            {
                missing.Add(sig);
            }
        }
        return missing;
    }

    /// <summary>
    /// Does nothing when the list is empty, so the tree is not touched when the stores match.
    /// </summary>
    private static void SetMissingSignals(HdReaderStore store, List<HdReaderSignal> signals, HdTreeView tree)
    {
        if (signals.Count > 0)
        {
            tree.AttachSources(store, signals);
        }
    }

    /// <summary>
    /// Loads tree A from the item marked SelectA and tree B from the item marked SelectB. A data
    /// file is first read through the upload tool so it has a store configuration. Each tree is
    /// then given the other side's missing or differently typed signals, and the timeline buttons
    /// are labeled.
    /// </summary>
    private void SetTrees()
    {
        // Stays true when nothing is selected. Tree B reuses whatever value the A step left when B
        // has no selection.
        bool folder = true;
        var readerStores = new List<HdReaderStore>();
        
        //determine reader stores for destination a and b an load them into tree a/b
        HdReaderStore store = null;
        Item destA = this.items.Find(i => i.SelectA);
        if (destA != null)
        {
            if (destA.Dat != null)
            {
                var dat = destA.Dat;
                // Relies on the destination being at index 0, as hdstatd arranges; the data file
                // is opened against that store's name and type.
                var cfg = this.items[0].Cfg;
                var hostId = new HdStoreId(((hdstatn)this.xw).Host, ((hdstatn)this.xw).Port, cfg.Name);
                // Opens the file, reads its info fields and configuration, then releases it. The
                // order hdcfr, hdcfs, hdcft, hdcfu is kept for each file.
                this.uploadTool.hdcfr(new UncPath(dat.File.DirectoryName), dat.File.Name, this.filePassword, hostId, cfg.Type, false);
                dat.InfoFields = this.uploadTool.hdcfs();
                dat.Config = this.uploadTool.hdcft(null);
                this.uploadTool.hdcfu();
            }
            folder = ((hdstatn)this.xw).IsLocalMachine();
            store = destA.GetReaderStore(this.xw);
        }
        if (store != null)
        {
            readerStores.Add(store);
        }

        // Clearing and filling happen between BeginStateChange and EndStateChange, and an empty
        // list leaves the tree empty.
        this.treeA.BeginStateChange();
        this.treeA.ClearClients();
        this.treeA.UpdateNodes(readerStores, folder, true);
        this.treeA.ExpandAll(1);
        this.treeA.EndStateChange();
        
        HdReaderStore destB = null;
        Item b = this.items.Find(i => i.SelectB);
        if (b != null)
        {
            if (b.Dat != null)
            {
                var dat = b.Dat;
                var cfg = this.items[0].Cfg;
                var hostId = new HdStoreId(((hdstatn)this.xw).Host, ((hdstatn)this.xw).Port, cfg.Name);
                this.uploadTool.hdcfr(new UncPath(dat.File.DirectoryName), dat.File.Name, this.filePassword, hostId, cfg.Type, false);
                dat.InfoFields = this.uploadTool.hdcfs();
                dat.Config = this.uploadTool.hdcft(null);
                this.uploadTool.hdcfu();
            }
            folder = ((hdstatn)this.xw).IsLocalMachine();
            destB = b.GetReaderStore(this.xw);
        }
        var readerStoresB = new List<HdReaderStore>();
        if (destB != null)
        {
            readerStoresB.Add(destB);
        }

        this.treeB.BeginStateChange();
        this.treeB.ClearClients();
        this.treeB.UpdateNodes(readerStoresB, folder, true);
        this.treeB.ExpandAll(1);
        this.treeB.EndStateChange();
        
        //attach missing signals for the trees
        if (store != null && destB != null)
        {
            var dictA = GetSignals(store);
            var dictB = GetSignals(destB);
            var missingA = GetMissingSignalsAndTypeMismatch(dictA, dictB);
            var missingB = GetMissingSignalsAndTypeMismatch(dictB, dictA);
            SetMissingSignals(store, missingA, this.treeA);
            SetMissingSignals(destB, missingB, this.treeB);
        }

        //label to show in the timeline where a and b are
        foreach (var tr in this.ctrlTimeline.Buttons)
        {
            tr.Selected = false;
            tr.Desc = string.Empty;
            if (destA != null && tr.IdlePath == destA.Path)
            {
                tr.Selected = true;
                tr.Desc += " (A)";
            }
            if (b != null && tr.IdlePath == b.Path)
            {
                tr.Selected = true;
                tr.Desc += " (B)";
            }
        }
        this.ctrlTimeline.Invalidate();
    }

    /// <summary>
    /// Marks the first grid row as A and the second as B. With a single row, j keeps the first
    /// row's index, so that row becomes both A and B.
    /// </summary>
    private void AssignDefaultSelection()
    {
        //has to be kept sync with uncheck event!
        this.items.ForEach(i => i.SelectA = i.SelectB = false);
        // Row handles 0 and 1 follow the current sort, so the defaults are the first two rows as
        // displayed.
        if (this.viewSelect.DataRowCount > 0)
        {
            var j = this.viewSelect.GetDataSourceRowIndex(0);
            if (j >= 0 && j < this.items.Count) { this.items[j].SelectA = true; }

            if (this.viewSelect.DataRowCount > 1)
            {
                j = this.viewSelect.GetDataSourceRowIndex(1);
            }
            if (j >= 0 && j < this.items.Count) { this.items[j].SelectB = true; }
        }

        this.SetTrees();
    }

    #endregion

    #region event handlers

    /// <summary>
    /// Acts like a toggleable radio group per column. Clicking an item's A sets it on that item and
    /// clears it on all others. Clicking the item that already has A clears it everywhere, so at
    /// most one item holds A and one holds B, and none may.
    /// </summary>
    private void viewSelect_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.viewSelect.FocusedRowHandle < 0)
            return;
        // Converts the focused row to a list index, because the loop below compares list indexes.
        var index = this.viewSelect.GetDataSourceRowIndex(this.viewSelect.FocusedRowHandle);
        if (index < 0)
            return;
        if (this.viewSelect.FocusedColumn == this.colA)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                this.items[i].SelectA = i == index && !this.items[i].SelectA;
            }
        }
        else if (this.viewSelect.FocusedColumn == this.colB)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                this.items[i].SelectB = i == index && !this.items[i].SelectB;
            }
        }

        //refresh view
        this.viewSelect.RefreshData();
        this.SetTrees();
    }
    
    /// <summary>
    /// Treats the focused row handle as a button index; this matches because SetTimeline builds
    /// buttons in grid row order. Only the button color changes, and the item's Color keeps its
    /// value.
    /// </summary>
    private void viewColorDialogEditValueChanged(object sender, EventArgs e)
    {
        int index = this.viewSelect.FocusedRowHandle;
        if (index >= 0 && index < this.ctrlTimeline.Buttons.Length)
        {
            TimeRangeControlx.TimeRangeCtrl ctrl = this.ctrlTimeline.Buttons[index];
            ctrl.IdleColor = this.colorEdit.ColorDialog.Color;
            this.ctrlTimeline.Invalidate();
        }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        if (this.ctrlTimeline.ClientRectangle.Contains(this.ctrlTimeline.PointToClient(Cursor.Position)))
        {
            // The zoom anchor is the cursor's x position as a fraction of this control's width. A
            // negative wheel delta uses factor 0.75, any other uses 1.25.
            this.ctrlTimeline.ZoomOut((0d + e.X) / Width, e.Delta < 0 ? 0.75 : 1.25);
            HandledMouseEventArgs handledArgs = e as HandledMouseEventArgs;
            // Marking the event handled keeps the wheel from also being passed on once the
            // timeline has zoomed.
            if (handledArgs != null)
                handledArgs.Handled = true;
        }
        base.OnMouseWheel(e);
    }

    /// <summary>
    /// Draws the Path cell as the item's icon followed by its text. Other columns and group rows
    /// keep default drawing.
    /// </summary>
    private void viewIndex_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle < 0 || e.Column != this.colPath)
            return;
        int dataSourceRowIndex = this.viewSelect.GetDataSourceRowIndex(e.RowHandle);
        if (dataSourceRowIndex < 0)
            return;

        var stringFormat = new StringFormat(StringFormatFlags.NoWrap);
        stringFormat.Trimming = StringTrimming.EllipsisCharacter;
        stringFormat.LineAlignment = StringAlignment.Center;
        stringFormat.Alignment = StringAlignment.Near;

        e.Handled = true;
        e.Appearance.DrawBackground(e.Cache, e.Bounds);
        Rectangle textRect = e.Bounds;
        Image image = this.items[dataSourceRowIndex].Image;
        textRect.X += 2;
        textRect.Width -= 2;
        // Centers the icon vertically. Example: a 20-pixel row and a 16-pixel icon give a 2-pixel
        // top offset.
        e.Graphics.DrawImage(image, textRect.X, textRect.Y + (textRect.Height - image.Height) / 2,
            image.Width, image.Height);
        // Text starts 2 pixels after the icon and is cut with an ellipsis, never wrapped.
        textRect.X += image.Width + 2;
        textRect.Width -= image.Width + 2;
        e.Appearance.DrawString(e.Cache, e.DisplayText, textRect, stringFormat);
    }

    private void viewSelect_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
        // ListSourceRowIndex indexes items directly, so the grid must stay bound to the same list.
        if (e.Column != colRange || e.ListSourceRowIndex < 0)
            return;

        Item item = this.items[e.ListSourceRowIndex];
        // Valid merged ranges keep the grid's date format. An item with no valid range, such as
        // one with an empty Ranges list, shows a resource message instead: one text for data files
        // and another for all other rows.
        if (item.Range.IsValid())
            return;
        if (item.Dat == null)
            e.DisplayText = Resources.hdstatlx;
        else
            e.DisplayText = Resources.hdstatly;
    }

    private void viewSort(object sender, EventArgs e)
    {
        this.SetTimeline();
    }
    #endregion

    #region Ie visual warning

    /// <summary>
    /// Shows or hides the warning icon and the multiple-sources text together; the getter reads
    /// only the icon.
    /// </summary>
    public bool hdstatag
    {
        get => this.imgWarning.Visible;
        set
        {
            this.imgWarning.Visible = value;
            this.WarningMultipleSources.Visible = value;
        }
    }

    #endregion
    
    #region IHdStatusTab

    public event Action hdcfa;

    public Control hdcfb => this;

    public bool hdcfe => true;

    public string hdcfd => Resources.hdstatnl;

    /// <summary>
    /// Raises hdcfa and always reports success.
    /// </summary>
    public bool hdcfp()
    {
        this.hdcfa?.Invoke();
        return true;
    }

    public void hdcfq()
    {

    }

    /// <summary>
    /// Signals provided to the uploaded File
    /// </summary>
    /// <returns></returns>
    public List<string> hdstatr()
    {
        // Uses the first selected data item whose info fields SetTrees has already loaded;
        // otherwise the list is empty.
        foreach (Item it in this.items)
        {
            if ((it.SelectA || it.SelectB) && it.Dat != null && it.Dat.File != null && it.Dat.InfoFields != null)
            {
                return new List<string>(it.Dat.InfoFields.Keys);
            }
        }
        return new List<string>();
    }

    #endregion

    #region AuditString

    public event EventHandler<hdcfcl> hdcfac;

    /// <summary>
    /// Maps each known task type to its validation audit key; any other type gives null.
    /// </summary>
    public string hdcfab
    {
        get
        {
            switch (this.taskType)
            {
            case hdstatt.an.hdstatb:
                return "HdSv_AppendBackup_Validation";
            case hdstatt.an.hdstatd:
                return "HdSv_ImportDataFile_Validation";
            case hdstatt.an.hdstatc:
                return "HdSv_MountBackup_Validation";
            case hdstatt.an.hdstata:
                return "HdSv_RestoreBackup_Validation";
            default:
                return null;
            }
        }
    }

    private void OnAuditChanged()
    {
        // Sends the current audit key to listeners.
        this.hdcfac?.Invoke(this, new hdcfcl(this.hdcfab));
    }

    #endregion
}
