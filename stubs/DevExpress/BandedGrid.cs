// Stands in for DevExpress.XtraGrid.Views.BandedGrid (banded views, bands, banded columns, hit info): columns are shown side by side, band after band.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	public class OptionsBand
	{
		public bool AllowMove { get; set; } = true;
	}

	public class GridBandColumnCollection : Collection<BandedGridColumn>
	{
		private readonly GridBand band;

		internal GridBandColumnCollection(GridBand band)
		{
			this.band = band;
		}

		protected override void InsertItem(int index, BandedGridColumn item)
		{
			base.InsertItem(index, item);
			item.OwnerBand = band;
			band.View?.LayoutChanged();
		}
	}

	/// <summary>A group of columns under one caption.</summary>
	public class GridBand
	{
		private bool visible = true;
		private int visibleIndex = -1;

		public GridBand()
		{
			Columns = new GridBandColumnCollection(this);
		}

		public string Caption { get; set; }
		public OptionsBand OptionsBand { get; } = new OptionsBand();
		public GridBandColumnCollection Columns { get; }
		internal BandedGridView View { get; set; }
		internal bool Visible => visible;

		public int VisibleIndex
		{
			get => visible ? visibleIndex : -1;
			set
			{
				visibleIndex = value;
				visible = value >= 0;
				View?.LayoutChanged();
			}
		}

		internal int OrderKey => visibleIndex < 0 ? int.MaxValue : visibleIndex;
	}

	public class GridBandCollection : Collection<GridBand>
	{
		private readonly BandedGridView view;

		internal GridBandCollection(BandedGridView view)
		{
			this.view = view;
		}

		public void AddRange(GridBand[] bands)
		{
			foreach (var b in bands)
				Add(b);
		}

		protected override void InsertItem(int index, GridBand item)
		{
			base.InsertItem(index, item);
			item.View = view;
			view.LayoutChanged();
		}
	}

	public class BandedGridColumn : GridColumn
	{
		internal GridBand OwnerBand { get; set; }

		/// <summary>Line of the band the column stands in; shown here in one line.</summary>
		public int RowIndex { get; set; }

		/// <summary>
		/// RowCount is only stored and every column here takes one line, unlike DevExpress, where
		/// it sets how many rows of the band the column's header spans.
		/// </summary>
		public int RowCount { get; set; } = 1;
	}

	/// <summary>Grid view whose columns belong to bands; shows the columns of the visible bands in band order.</summary>
	public class BandedGridView : GridView
	{
		public BandedGridView()
		{
			Bands = new GridBandCollection(this);
		}

		protected override string ViewName => "BandedGridView";

		public GridBandCollection Bands { get; }

		internal override List<GridColumn> GetShownColumns()
		{
			if (Bands.Count == 0)
				return base.GetShownColumns();
			var result = new List<GridColumn>();
			foreach (var band in Bands.Where(b => b.Visible).Select((b, i) => (b, i)).OrderBy(x => x.b.OrderKey).ThenBy(x => x.i).Select(x => x.b))
				result.AddRange(band.Columns.Where(c => c.Visible && Columns.Contains(c)).OrderBy(c => c.RowIndex));
			return result;
		}

		public new BandedGridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

		public new BandedGridHitInfo CalcHitInfo(Point pt)
		{
			var hit = base.CalcHitInfo(pt);
			return new BandedGridHitInfo(hit);
		}
	}

	public class AdvBandedGridView : BandedGridView
	{
		/// <summary>
		/// Differs from BandedGridView only by its view name here, whereas DevExpress's advanced
		/// banded view lets the columns of a band share and span rows freely, a layout this stub
		/// does not make.
		/// </summary>
		protected override string ViewName => "AdvBandedGridView";
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
	public class BandedGridHitInfo : Grid.ViewInfo.GridHitInfo
	{
		internal BandedGridHitInfo(Grid.ViewInfo.GridHitInfo hit)
		{
			View = hit.View;
			HitPoint = hit.HitPoint;
			HitTest = hit.HitTest;
			RowHandle = hit.RowHandle;
			Column = hit.Column;
		}

	}
}
