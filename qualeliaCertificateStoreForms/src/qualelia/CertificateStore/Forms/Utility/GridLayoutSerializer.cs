using System;
using System.Globalization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Extensions.Logging;
using qualelia.Utilities;

namespace qualelia.CertificateStore.Forms.Utility
{
	/// <summary>
	/// Keeps a grid's column layout (place and width of each column) in the user's settings under
	/// the grid's name. It is read when the serializer is made and by LoadLayout, and written by
	/// Close and when the grid goes away. A layout written for another version of the grid is not
	/// read.
	/// </summary>
	internal class GridLayoutSerializer
	{
		private readonly GridView view;
		private readonly int version;
		private readonly ICertificateControlsHost host;
		private readonly Profiler profiler = new Profiler("qualelia\\GridLayouts", false);

		public GridLayoutSerializer(GridView view, string gridName, int version, ICertificateControlsHost host)
		{
			this.view = view;
			this.version = version;
			this.host = host;
			GridName = gridName;
			view.GridControl.Disposed += OnGridDisposed;
			LoadLayout();
		}

		public string GridName { get; }

		public void LoadLayout()
		{
			if (profiler.ReadProfileString(GridName, "Version", null) != version.ToString(CultureInfo.InvariantCulture))
				return;

			try
			{
				foreach (GridColumn col in view.Columns)
				{
					// "visibleIndex;width", e.g. "2;120"; -1 hides the column.
					string[] parts = profiler.ReadProfileString(GridName, col.Name, "").Split(';');
					if (parts.Length != 2)
						continue;
					col.Width = int.Parse(parts[1], CultureInfo.InvariantCulture);
					col.VisibleIndex = int.Parse(parts[0], CultureInfo.InvariantCulture);
				}
			}
			catch (FormatException ex)
			{
				host?.Logger?.LogDebug("Layout of grid " + GridName + " not read: " + ex.Message);
			}
		}

		public void SaveLayout()
		{
			profiler.WriteProfileString(GridName, "Version", version.ToString(CultureInfo.InvariantCulture));
			foreach (GridColumn col in view.Columns)
				profiler.WriteProfileString(GridName, col.Name, col.VisibleIndex.ToString(CultureInfo.InvariantCulture) + ";" + col.Width.ToString(CultureInfo.InvariantCulture));
		}

		public void Close()
		{
			view.GridControl.Disposed -= OnGridDisposed;
			SaveLayout();
		}

		private void OnGridDisposed(object sender, EventArgs e)
		{
			Close();
		}
	}
}
