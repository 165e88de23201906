/*
 * Shows storage alternatives in a grid, one row per item: a live store configuration, its backups,
 * or analyzer Dat files. Each row's time ranges are drawn as a colored row in a timeline. A grid
 * row can be marked A or B, and the signal structure of each marked row is loaded into its own
 * tree. One of the two SetDisplayedSignalRanges overloads fills the shared items list.
 * BalanceColors then assigns colors, selects the first two visible rows, loads both trees and
 * rebuilds the timeline. Radio clicks, sorting and color edits later update the same list, trees
 * and timeline rows in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Client.Files;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Tab panel to analyze the storage on a greater level of details
    /// </summary>
    partial class ControlValidate : UserControl, IHdControl
    {
        /// <summary>
        /// Bound as the grid's data source, so every change to it must be followed by
        /// gridView.RefreshData; data-source row indexes from the view are indexes into this list.
        /// </summary>
        private List<Item> items;
        /// <summary>
        /// Created lazily by the Dat overload of SetDisplayedSignalRanges and used by BalanceB only
        /// for Dat items; disposed in ControlValidate_Disposed.
        /// </summary>
        private AnalyzerDatModifier anaModifier;
        /// <summary>
        /// Color editor for the Color column; its PresetColors array also serves as the palette
        /// that BalanceA cycles through.
        /// </summary>
        private RepositoryItemColorDialogEdit colorEdit;
        /// <summary>
        /// Holds the fileTemplate passed to the Dat overload and is handed to the analyzer modifier
        /// when a Dat item is selected.
        /// </summary>
        private string backupComputerName;

        /// <summary>
        /// Supplies no proxy, so any path that queries segments or reader stores through
        /// proxyCommunication needs the public constructor instead.
        /// </summary>
        private ControlValidate() : this(null)
        {
        }

		/// <summary>
		/// Wires up the designer layout first, because the trees, grid and column referenced below
		/// are created by InitializeComponent.
		/// </summary>
		public ControlValidate(ServerProxy proxy) : base()
        {
			InitializeComponent();
            proxyCommunication = proxy;

            // prepare HdPdaTree comparer
            var cmp = new PdaSignalComparer();
            // Both trees share one comparer instance, so signals in A and B are ordered the same
            // way.
            treeA.SetComparer(cmp);
            treeB.SetComparer(cmp);

            // init data
            items = new List<Item>();
            // The grid binds to this list object, so later Clear/Add/Insert calls reuse it rather
            // than replacing it.
            gridSelect.DataSource = items;

			// init color picker
            colorEdit = new RepositoryItemColorDialogEdit();
            // Sixteen colors; BalanceA takes them modulo this length, so the seventeenth color
            // group reuses the first color.
            colorEdit.ColorDialog.PresetColors = new Color[]
            {
                Color.DarkBlue, Color.DarkGreen, Color.DarkRed, Color.DarkOrchid, Color.DarkCyan, Color.DarkMagenta,
                Color.DarkGray, Color.DarkTurquoise, Color.DarkGoldenrod, Color.DarkKhaki, Color.DarkOrange, Color.DarkOliveGreen,
                Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkSlateGray
            };
            colorEdit.EditValueChanged += OnColorEdit;
            colPalette.ColumnEdit = colorEdit;

            // Only anaModifier needs explicit release; designer components are released by the
            // Dispose override.
            Disposed += ControlValidate_Disposed;
        }

		/// <summary>
		/// Nulls the field after disposing so a second Disposed call does nothing.
		/// </summary>
		private void ControlValidate_Disposed(object sender, EventArgs e)
        {
            if (anaModifier != null)
            {
                anaModifier.Dispose();
                anaModifier = null;
            }
        }

        /// <summary>
        /// Set displayed signal ranges
        /// </summary>
        public void SetDisplayedSignalRanges(List<BackupInfo> backups, List<HdStoreConfig> cfgs, bool isSlave)
        {
            // Rebuilds from scratch on each call; the previous items, colors and selection are
            // discarded.
            items.Clear();

            if(backups == null)
                backups = new List<BackupInfo>();
            if (cfgs == null)
                cfgs = new List<HdStoreConfig>();

            // create backup items
            List<HdStoreInfo> overallStructure = null;

            // For a slave, the store list from the server decides whether a configuration entry is
            // shown with the backup flag: it is set when a store with the same name exists there.
            if (isSlave)
            {
                using (var cli = new ServerClient(proxyCommunication.serverHost, proxyCommunication.serverPort, true, null, null))
                    overallStructure = cli.GetStoreInfos(false, false, true) ?? new List<HdStoreInfo>();
            }

            // Backups and configurations are paired by index, and the shorter list bounds the
            // loop: with 3 backups and 2 configs only the first 2 pairs are shown.
            for (int i = 0; i < backups.Count && i < cfgs.Count; i++)
            {
                var cfg = cfgs[i];
                var backup = backups[i];
                
                // we have only 1 backup folder per store in the Status tool
                var uncPath = cfg.Storage.UncPath.Dir;

                // according to agreement first add the latest, than the backups
                if (isSlave && !items.Exists(x => x.IsDestination() && x.UncPath == cfg.Storage.UncPath))
                {
                    // The configuration entry is added once per UNC path, so several backups of
                    // one store share a single destination row, and its group key is the same
                    // directory string as its backups.
                    var reqCfg = new TimeSegmentRequest(cfg.Storage.UncPath, "*", 0, TimeRangeUtc.Infinite);
                    var segsCfg = proxyCommunication.HdGetSegments(reqCfg);
                    items.Add(new Item(cfg, segsCfg, uncPath, overallStructure.Exists(s=>s.Name == cfg.Name)));
                }

                // Attachment checking is turned off only for backup segment queries; configuration
                // queries keep the request default.
                var req = new TimeSegmentRequest(backup.Path, "*", 0, TimeRangeUtc.Infinite);
                req.CheckAttachments = false;
                var segs = proxyCommunication.HdGetSegments(req);
                items.Add(new Item(backup, segs, uncPath));
            }

            // Refresh before balancing so the view's row order, which BalanceSelection and
            // UpdateTimeLine read, reflects the new items.
            gridView.RefreshData();
            BalanceColors();
		}

		/// <summary>
        /// Set displayed signal ranges
        /// </summary>
        public void SetDisplayedSignalRanges(List<DatItem> dats, string fileTemplate, HdStoreConfig cfg)
        {
			// Kept for BalanceB, which passes it to the analyzer modifier when a Dat item is
			// loaded.
			backupComputerName = fileTemplate;
            items.Clear();
            // In Dat mode the group column is hidden and ungrouped; every item here has the empty
            // group, so grouping would add nothing.
            colDescription.Visible = false;
            colDescription.GroupIndex = -1;
            
            if (dats == null)
                dats = new List<DatItem>();

	        if (anaModifier == null)
    	        anaModifier = new AnalyzerDatModifier(AppSettings.Instance.DatTemplate);

            // create dat items
            foreach (var dat in dats)
                items.Add(new Item(dat, ""));

            // Dat items are ordered by their time range through TimeRangeUtc.CompareStartStop
            // before the configuration entry is placed.
            items.Sort((a, b) => TimeRangeUtc.CompareStartStop(a.Dat.Range, b.Dat.Range));

            // add a store entry after the Dats for the current configuration
            var req = new TimeSegmentRequest(cfg.Storage.UncPath, "*", 0, TimeRangeUtc.Infinite);
            var segs = proxyCommunication.HdGetSegments(req);
            // Index 0 puts the configuration entry ahead of the Dat items; BalanceB reads
            // items[0].Cfg to build the Dat store id, so this entry must stay first.
            items.Insert(0, new Item(cfg, segs, "", false));

            gridView.RefreshData();
            BalanceColors();
        }
        
        /// <summary>
        /// Add colors to the unique items in both the list and graphical control
        /// </summary>
        private void BalanceColors()
        {
            // prepare colors
            BalanceA();
            // Order matters: colors first, then the A/B choice and tree loading, then a refresh so
            // the grid shows colors and radio states, and finally the timeline rebuilt from that
            // state.
            BalanceSelection();
            gridView.RefreshData();
            UpdateTimeLine();
        }

        /// <summary>
        /// Builds one timeline row per visible data row, in view order, so timeline rows line up
        /// with grid rows after sorting or grouping.
        /// </summary>
        private void UpdateTimeLine()
        {
            // update timeline control
            if (timeline == null)
                return;

            // Row handles 0..DataRowCount-1 are mapped to list indexes; an index outside the list
            // yields an empty placeholder row so the arrays stay aligned.
            var rows = new TimelineControl.Row[gridView.DataRowCount];
            for (int i = 0; i < gridView.DataRowCount; i++)
            {
                TimelineControl.Row row;
                var r = gridView.GetDataSourceRowIndex(i);
                if (r >= 0 && r < items.Count)
                {
                    var item = items[r];
                    row = new TimelineControl.Row(timeline);
                    item.RangesRaw.ForEach(x => row.AddRange(x));
                    row.Path = item.Path;
                    row.Color = item.Color;
                    row.Image = item.Image;
                    row.IsSelected = false;
                    row.Name = "";
                    // An item marked both A and B gets the name " (A) (B)".
                    if (item.SelectA)
                    {
                        row.IsSelected = true;
                        row.Name += " (A)";
                    }
                    if (item.SelectB)
                    {
                        row.IsSelected = true;
                        row.Name += " (B)";
                    }
                }
                else
                {
                    row = new TimelineControl.Row(timeline);
                }
                rows[i] = row;
            }
            timeline.Rows = rows;
            timeline.UpdateTextSize();
            timeline.Invalidate();
        }

        /// <summary>
        /// Gives each group one color. Destination items are colored first in list order, and other
        /// items reuse their group's color or take the next palette entry. Example: destinations in
        /// groups g1 and g2 get DarkBlue and DarkGreen, a backup in g1 gets DarkBlue, and a backup
        /// in new group g3 gets DarkRed. In Dat mode every group is empty, so all rows share the
        /// configuration's color.
        /// </summary>
        private void BalanceA()
        {
            var pool = 0;
            var map = new Dictionary<string, Color>();
			var palette = colorEdit.ColorDialog.PresetColors;
            // A later destination with an already used group overwrites the map entry, and backups
            // in that group take its color.
            foreach (var it in items.FindAll(x => x.IsDestination()))
            {
                var c = palette[(pool++) % palette.Length];
                map[it.Group] = c;
                it.Color = c;
            }
            // Non-destination items keep their list order, so new groups receive palette entries
            // in the order they appear.
            foreach (var it in items.FindAll(x => !x.IsDestination()))
            {
                Color c;
                if (map.TryGetValue(it.Group, out c))
                    it.Color = c;
                else
                {
                    c = palette[(pool++) % palette.Length];
                    map[it.Group] = c;
                    it.Color = c;
                }
            }
            timeline.Invalidate();
        }

	    /// <summary>
	    /// Indexes a reader store's signals by Id; when two signals share an Id the later one wins.
	    /// </summary>
	    private static Dictionary<string, HdReaderSignal> GetSignalDict(HdReaderStore store)
        {
            var sigDict = new Dictionary<string,HdReaderSignal>();
            for (int i = 0; i < store.SignalCount; i++)
            {
                var sig = store.SignalAt(i);
                sigDict[sig.Id] = sig;
            }
            return sigDict;
        }

        /// <summary>
        /// Returns the signals of refDict that chkDict lacks by Id, or that it has with a different
        /// Type. Example: A has x and y, B has x with another type; A's result is x and y, and B's
        /// result is x.
        /// </summary>
        private static List<HdReaderSignal> GetNewSignals(
            Dictionary<string,HdReaderSignal> refDict,
            Dictionary<string, HdReaderSignal> chkDict)
        {
            HdReaderSignal chk;
            HdReaderSignal sig;
            var newSigs = new List<HdReaderSignal>();
            foreach (var kvp in refDict)
            {
                chk = kvp.Value;
                chkDict.TryGetValue(chk.Id, out sig);
                // TryGetValue leaves sig null when the Id is missing, so one test covers both the
                // missing and the type-mismatch case.
                if (sig == null || chk.Type != sig.Type)
                    newSigs.Add(chk);
            }
            return newSigs;
        }
        
        /// <summary>
        /// Skips the HdLoad call when the two stores show no difference.
        /// </summary>
        private void ApplySignalsToTree(HdReaderStore store, List<HdReaderSignal> sigs, HdPdaTree tree)
        {
            if(sigs.Count > 0)
                tree.HdLoad(store, sigs);
        }

        /// <summary>
        /// Loads tree A and tree B from the items currently marked SelectA and SelectB. When both
        /// stores are present, the signals that differ are loaded into each tree again. The names
        /// of the timeline rows are then reset from the two selections.
        /// </summary>
        private void BalanceB()
        {
            HdReaderStore itemAReader = null;
            var refAlternative = items.Find(x => x.SelectA);
            if (refAlternative != null)
            {
                // in case of a Dat item, specialize cfg with analyzer data
                var datItem = refAlternative.Dat;
                if( datItem != null )
                {
                    // Relies on items[0] being the configuration entry inserted by the Dat
                    // overload; Dat items exist only in that mode.
                    var cfg = items[0].Cfg;
                    var sid = new HdStoreId(proxyCommunication.serverHost, proxyCommunication.serverPort, cfg.Name);
                    anaModifier.SetOptions( 
                        new UncPath(datItem.File.DirectoryName), datItem.File.Name, 
                        backupComputerName, sid, cfg.Type, false);
                    datItem.InfoFields = anaModifier.GetFields();
                    datItem.Config = anaModifier.CreateStoreCfg(null);
                    // The modifier is reset after each use, so the A and B passes each start from
                    // the options set just before.
                    anaModifier.Reset();
                }

                var clockA = proxyCommunication.GetTimeSyncInformation();
                itemAReader = refAlternative.GetReaderStore(proxyCommunication);
                var stores = new List<HdReaderStore>();
                if(itemAReader != null)
                    stores.Add(itemAReader);
                treeA.BeginStateChange();
                treeA.Clear();
                treeA.LoadStores(stores, clockA);
                treeA.ExpandAll(1);
                treeA.EndStateChange();
            }
            

            HdReaderStore itemBReader = null;
            var refAlternative2 = items.Find(x => x.SelectB);
            if (refAlternative2 != null)
            {
                // in case of a Dat item, specialize cfg with analyzer data
                var datItem = refAlternative2.Dat;
                if (datItem != null)
                {
                    var cfg = items[0].Cfg;
                    var sid = new HdStoreId(proxyCommunication.serverHost, proxyCommunication.serverPort, cfg.Name);
                    anaModifier.SetOptions(
                        new UncPath(datItem.File.DirectoryName), datItem.File.Name,
                        backupComputerName, sid, cfg.Type, false);
                    datItem.InfoFields = anaModifier.GetFields();
                    datItem.Config = anaModifier.CreateStoreCfg(null);
                    anaModifier.Reset();
                }

                var clockB = proxyCommunication.GetTimeSyncInformation();
                itemBReader = refAlternative2.GetReaderStore(proxyCommunication);
                var stores = new List<HdReaderStore>();
                if (itemBReader != null)
                    stores.Add(itemBReader);
                treeB.BeginStateChange();
                treeB.Clear();
                treeB.LoadStores(stores, clockB);
                treeB.ExpandAll(1);
                treeB.EndStateChange();
            }

            // The comparison runs only when both sides produced a reader store; with one side
            // missing, each tree shows just its own store.
            if (itemAReader != null && itemBReader != null)
            {
                var sigDictA = GetSignalDict(itemAReader);
                var sigDictB = GetSignalDict(itemBReader);

                var newSigsA = GetNewSignals(sigDictA, sigDictB);
                var newSigsB = GetNewSignals(sigDictB, sigDictA);

                ApplySignalsToTree(itemAReader, newSigsA, treeA);
                ApplySignalsToTree(itemBReader, newSigsB, treeB);
            }

            // Rows are matched by Path rather than by index, so every timeline row with the same
            // path as a selected item is marked.
            foreach (var sig in timeline.Rows)
            {
                sig.IsSelected = false;
                sig.Name = "";
                // highlight it only when both have exactly the same source
                if (refAlternative != null && sig.Path == refAlternative.Path)
                {
                    sig.IsSelected = true;
                    sig.Name += " (A)";
                }
                if (refAlternative2 != null && sig.Path == refAlternative2.Path)
                {
                    sig.IsSelected = true;
                    sig.Name += " (B)";
                }
            }
            timeline.Invalidate();
        }

        /// <summary>
        /// Clears all marks, then sets A to the first visible row and B to the second. With a
        /// single row, i keeps the first row's index, so that item is marked both A and B.
        /// </summary>
        private void BalanceSelection()
        {
            items.ForEach(x => { x.SelectA = x.SelectB = false; });
            if (gridView.DataRowCount > 0)
            {
                // the first two rows
                var i = gridView.GetDataSourceRowIndex(0);
                if (i >= 0 && i < items.Count)
                    items[i].SelectA = true;
                if (gridView.DataRowCount > 1)
                    i = gridView.GetDataSourceRowIndex(1);
                if (i >= 0 && i < items.Count)
                    items[i].SelectB = true;
            }
            BalanceB();
        }

        /// <summary>
        /// Handles the radio editor's CheckedChanged in both selection columns. The focused column
        /// decides which mark moves, and the loop makes it exclusive so only one item carries it.
        /// </summary>
        private void OnFocusedRowChanged(object sender, EventArgs e)
        {
            if (gridView.FocusedRowHandle >= 0)
            {
                var i = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                if (i >= 0)
                {
                    if (gridView.FocusedColumn == colSelectA)
                    {
                        // The view's data-source index is compared with list indexes directly,
                        // which holds because the grid is bound to items.
                        for (int j = 0; j < items.Count; j++)
                            items[j].SelectA = (j == i);
                    }
                    else if (gridView.FocusedColumn == colSelectB)
                    {
                        for (int j = 0; j < items.Count; j++)
                            items[j].SelectB = (j == i);
                    }
                    gridView.RefreshData();
                    BalanceB();
                }
            }
        }

        #region Event handler

        /// <summary>
        /// Applies the picked color only to the timeline row at the focused row handle; the handle
        /// is bounds-checked against the row array.
        /// </summary>
        private void OnColorEdit(object sender, EventArgs e)
        {
            int i = gridView.FocusedRowHandle;
            if (i >= 0 && i < timeline.Rows.Length)
            {
                timeline.Rows[i].Color = colorEdit.ColorDialog.Color;
                timeline.Invalidate();
            }
        }

        #endregion

        #region External events
        /// <summary>
        /// Zooms only while the cursor is over the timeline; elsewhere the wheel passes through to
        /// the base handler unchanged.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (timeline.ClientRectangle.Contains(timeline.PointToClient(Cursor.Position)))
            {
                // The first argument is the pointer's x as a fraction of the control width; a
                // negative delta uses factor 0.75 and any other delta uses 1.25.
                timeline.Zoom((0.0d+e.X)/Width, (e.Delta < 0) ? 0.75 : 1.25);

                // Else the control catches the event that is supposed to scroll the timeline
                var v = e as HandledMouseEventArgs;
                if (v != null)
                    v.Handled = true;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Draws the Path cell itself: the item's image first, then the text with an ellipsis,
        /// instead of the default text-only cell.
        /// </summary>
        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle >= 0 && e.Column == colPath)
            {
                var i2 = gridView.GetDataSourceRowIndex(e.RowHandle);
                if (i2 >= 0)
                {
                    var format = new StringFormat(StringFormatFlags.NoWrap)
                    {
                        Trimming = StringTrimming.EllipsisCharacter,
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Near
                    };
                    e.Handled = true;
                    e.Appearance.DrawBackground(e.Cache, e.Bounds);
                    var r = e.Bounds;
                    var img = items[i2].Image;
                    r.X += 2;
                    r.Width -= 2;
                    // Centers the image vertically: for a 20-pixel cell and a 16-pixel image, it
                    // is drawn 2 pixels below the cell top.
                    e.Graphics.DrawImageUnscaled(img, r.X, r.Y + (r.Height - img.Height) / 2);
                    r.X += img.Width + 2;
                    r.Width -= img.Width + 2;
                    e.Appearance.DrawString(e.Cache, e.DisplayText, r, format);
                }
            }
        }

        // see https://documentation.devexpress.com/#WindowsForms/CustomDocument1138
        private void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // ListSourceRowIndex is an index into items, so no view-to-list mapping is needed
            // here.
            if (e.Column == colRange && e.ListSourceRowIndex >= 0)
            {
                var it = items[e.ListSourceRowIndex];
                if (!it.Range.IsValid())
                {
                    // An invalid range means the item had no segments; Dat and non-Dat items get
                    // different resource texts.
                    e.DisplayText = (it.Dat == null) ? Resources.hdstatbtr : Resources.hdstatbts;
                }
            }
        }

        /// <summary>
        /// Sorting changes the view order, so the timeline is rebuilt to keep its rows aligned with
        /// the grid rows.
        /// </summary>
        private void OnGridSorted(object sender, EventArgs e)
        {
            UpdateTimeLine();
        }
        #endregion

        #region IHdControl Members

        /// <summary>
        /// Raised by Leave, which never refuses deactivation.
        /// </summary>
        public event Action okToLeave;
        public Control ControlElement { get { return this; } }
        public string ControlName { get { return Resources.hdstatbvd; } }

        /// <summary>
        /// Request the pane to stop working because the pane will be deactivated
        /// </summary>
        /// <returns>true if the pane can be deactivated, false if not</returns>
        public bool Leave()
        {
            if (okToLeave != null)
                okToLeave();
            return true;
        }

        public void Announce() { }
        #endregion

        /// <summary>
        /// Returns the info field keys of the first marked item, in list order, that is a Dat with
        /// a file and info fields; InfoFields is filled only when BalanceB loads that Dat.
        /// Otherwise returns an empty list.
        /// </summary>
        public List<string> GetSelectedFields()
        {
            foreach (var item in items)
            {
                if (item.SelectA || item.SelectB)
                {
                    if (item.Dat != null && item.Dat.File != null && item.Dat.InfoFields != null)
                    {
                        return new List<string>(item.Dat.InfoFields.Keys);
                    }
                }
            }
            return new List<string>();
        }

	    /////////////////////////////////////////////////////////////////////////

        class Item
        {
            /// <summary>
            /// Shared by all items: the Dat icon, and the fallback icon for items with no source
            /// set.
            /// </summary>
            private static System.Drawing.Image imgDat = Resources.hdstatbpc;
            private static System.Drawing.Image imgError = Resources.hdstatbpg;

            private System.Drawing.Color color;
            private bool selectA;
            private bool selectB;
            private String group;

            /// <summary>
            /// Each constructor sets exactly one of Cfg, Backup and Dat; the getters below test
            /// them in that order.
            /// </summary>
            public HdStoreConfig Cfg;
            public BackupInfo Backup;
            public DatItem Dat;

            /// <summary>
            /// Only the configuration constructor sets this; Image passes it so the configuration
            /// icon can show the backup variant.
            /// </summary>
            private bool cfgIsBackup;

            /// <summary>
            /// range is the merge of all entries in rangesRaw and is recomputed whenever RangesRaw
            /// is set.
            /// </summary>
            private TimeRangeUtc range;
            private List<TimeRangeUtc> rangesRaw;

            /// <summary>
            /// The group ties a backup to its destination's color in BalanceA.
            /// </summary>
            public Item(BackupInfo backup, List<HdSegmentInfo> rawSegments, String group)
            {
                Backup = backup;
                this.group = group;
                SegsRaw = rawSegments;
            }

            public Item(HdStoreConfig cfg, List<HdSegmentInfo> rawSegments, String group, bool isBackup)
            {
                Cfg = cfg;
                this.group = group;
                SegsRaw = rawSegments;
                cfgIsBackup = isBackup;
            }

            /// <summary>
            /// A Dat contributes a single range, its own, rather than a segment list.
            /// </summary>
            public Item(DatItem dat, String group)
            {
                this.group = group;
                RangesRaw = new List<TimeRangeUtc> { dat.Range };
                Dat = dat;
            }

            public Color Color
            {
                get { return color; }
                set { color = value; }
            }

            public Boolean SelectA
            {
                get { return selectA; }
                set { selectA = value; }
            }

            public Boolean SelectB
            {
                get { return selectB; }
                set { selectB = value; }
            }

            public TimeRangeUtc Range
            {
                get { return range; }
            }

            /// <summary>
            /// Write-only: converts segment infos to their ranges and stores them through
            /// RangesRaw, so range is recomputed; null becomes an empty list.
            /// </summary>
            public List<HdSegmentInfo> SegsRaw
            {
                set
                {
                    var ranges = new List<TimeRangeUtc>();
                    if (value != null)
                    {
                        value.ForEach(s => ranges.Add(s.Range));
                    }
                    RangesRaw = ranges;
                }
            }

            /// <summary>
            /// Null becomes an empty list. Merging starts from Invalid, so an empty list leaves
            /// Range invalid, which OnCustomColumnDisplayText replaces with a message.
            /// </summary>
            public List<TimeRangeUtc> RangesRaw
            {
                get { return rangesRaw; }
                set
                {
                    if (value == null)
                        value = new List<TimeRangeUtc>();
                    rangesRaw = value;
                    range = TimeRangeUtc.Invalid;
                    foreach (var t in rangesRaw)
                    {
                        range = TimeRangeUtc.Merge(range, t);
                    }
                }
            }

            /// <summary>
            /// Text shown in the Path column and compared by BalanceB to mark timeline rows; empty
            /// when no source is set.
            /// </summary>
            public String Path
            {
                get
                {
                    if (Cfg != null)
                        return Cfg.Storage.UncPath.Dir;
                    if (Backup != null)
                        return Backup.Path.Dir;
                    if (Dat != null)
                        return Dat.Path;
                    return "";
                }
            }

            public UncPath UncPath
            {
                get
                {
                    if (Cfg != null)
                        return Cfg.Storage.UncPath;
                    if (Backup != null)
                        return Backup.Path;
                    return null;
                }
            }
            /// <summary>
            /// Configurations and backups are opened through the proxy by path. A Dat is built from
            /// its Config, which is null until BalanceB sets it, and in that case the result is
            /// null.
            /// </summary>
            public HdReaderStore GetReaderStore(ServerProxy proxy)
            {
                if (Cfg != null)
                {
                    return proxy.HdGetReaderStore(Cfg.Storage.UncPath);
                }
                if (Backup != null)
                {
                    return proxy.HdGetReaderStore( Backup.Path );
                }
                if (Dat != null && Dat.Config != null)
                {
                    var r = Dat.Config.ToReaderStore();
                    // Keeps the server host and port but names the store after the Dat file name,
                    // so A and B Dat stores are told apart.
                    r.Id = new HdStoreId(r.Id.ServerHost, r.Id.ServerPort, System.IO.Path.GetFileName(Dat.Path));
                    r.InfoFields = Dat.InfoFields;
                    return r;
                }
                return null;
            }

            public HdStoreType StoreType
            {
                get
                {
                    if (Cfg != null)
                        return Cfg.Type;
                    if (Backup != null)
                        return Backup.StoreType;
                    if (Dat != null && Dat.Config != null)
                        return Dat.Config.Type;
                    return null;
                }
            }

            /// <summary>
            /// Configuration icons depend on type, backup flag and enabled state; backups always
            /// use the backup variant.
            /// </summary>
            public Image Image
            {
                get
                {
                    if (Cfg != null)
                        return ControlAlternativesTree.GetImageForStoreType(StoreType, cfgIsBackup, Cfg.Enabled);
                    if (Backup != null)
                        return ControlAlternativesTree.GetImageForStoreType(StoreType, true);
                    if (Dat != null)
                        return imgDat;
                    return imgError;
                }
            }

            public String StoreName
            {
                get
                {
                    if (Cfg != null)
                        return Cfg.Name;
                    if (Backup != null)
                        return Backup.StoreName;
                    if (Dat != null && Dat.Config != null)
                        return Dat.Config.StoreId.StoreName;
                    return "";
                }
            }

            /// <summary>
            /// Only configuration items count as destinations; BalanceA colors them first, and the
            /// slave overload checks them to add one per UNC path.
            /// </summary>
            public Boolean IsDestination()
            {
                return (Cfg != null);
            }

            public String Group
            {
                get { return group; }
            }

        }

    }
}
