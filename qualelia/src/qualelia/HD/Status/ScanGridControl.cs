using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Grid of the DAT files found by the scan of the import page (hdstaty).
    /// </summary>
    public class ScanGridControl : GridControl
    {
    }

    /// <summary>
    /// View of the scanned DAT files in a <see cref="ScanGridControl"/>.
    /// </summary>
    public class ScanGridView : GridView
    {
    }
}
