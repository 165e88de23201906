/*
 * Signal tree control contract: the hosted WinForms Control, display mode and filters, selection
 * and check state by signal id, custom nodes, and events for selection, checks, double click and
 * drag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdSignalTree
    {
        Control Control { get; }

        // prevent constant updating when state changing
        void BeginStateChange();
        /// <summary>
        /// Call after BeginStateChange once the batch of changes is made.
        /// </summary>
        void EndStateChange();

        HdTreeMode Mode { get; set; }
        event EventHandler ModeChanged;

        HdTreeContextOptions ContextOptions { get; set; }
        HdTreeAggregateOptions AggregateOptions { get; set; }
        HdTreeLogicalFilter LogicalFilter { get; set; }
        HdTreeWriteFilter WriteStatusFilter { get; set; }
        /// <summary>
        /// WriteStatusFilterText is read-only and has no setter; changes to the write filter raise
        /// WriteStatusFilterChanged.
        /// </summary>
        string WriteStatusFilterText { get; }
        event EventHandler WriteStatusFilterChanged;
        /// <summary>
        /// StoreNameFilters holds several names, while LocationNameFilter holds only one.
        /// </summary>
        List<string> StoreNameFilters { get; set; }
        HdTreeTypeFilter StoreTypeFilter { get; set; }
        string LocationNameFilter { get; set; }
        bool AttachedSignalFilter { get; set; }

        bool ShowAttachments { get; set; }
        bool AllowDrag { get; set; }
        bool MultiSelect { get; set; }
        bool ShowCheckboxes { get; set; }
        bool ShowAsterisks { get; set; }
        string SelectedSignalId { get; set; }
        /// <summary>
        /// maxDepth defaults to -1 when no value is given.
        /// </summary>
        void ExpandAll(int maxDepth = -1);
        void CollapseAll();
        string[] GetSelectedSignalIds();
        void SelectSignalIds(string[] ids);
        string[] GetCheckedSignalIds();
        void CheckAll();
        void UncheckAll();
        void CheckSignalIds(IEnumerable<string> ids);

        void SetComparer(IComparer<HdReaderSignal> comparer);

        string AddCustomNode(string text, Image image);
        void ClearCustomNodes();

        event Action<string> SignalSelected;
        event Action SelectionChanged;
        event Action CheckedChanged;
        event Action<string> DoubleClick;
        /// <summary>
        /// Drag passes a bitmap and a list of strings to its handlers.
        /// </summary>
        event Action<Bitmap, List<string>> Drag;

        void UpdateNameMode();
        void UpdateLocalization();
    }
}
