using DevExpress.XtraGrid.Menu;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
	/// <summary>
	/// Asks the host of the client grid to fill the popup menu of a client row.
	/// </summary>
	public delegate void ClientContextMenuArgs(HdReaderInfo reader, GridViewMenu menu);
}
