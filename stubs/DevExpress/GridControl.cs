// Stands in for DevExpress.XtraGrid.GridControl and .XtraGrid.Registrator: a control hosting a DataGridView that its main view fills.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class ViewCollection : Collection<BaseView>
	{
		public void AddRange(BaseView[] views)
		{
			foreach (var v in views)
				if (!Contains(v))
					Add(v);
		}
	}

	/// <summary>
	/// Shows the data source through its MainView (a GridView) in a DataGridView; the DataGridView's mouse,
	/// click and paint events are raised as the control's own (it fills the control, so coordinates match).
	/// </summary>
	public class GridControl : UserControl, ISupportInitialize
	{
		public const int InvalidRowHandle = int.MinValue;
		public const int NewItemRowHandle = int.MinValue + 1;
		/// <summary>
		/// Internal in this stub, whereas DevExpress makes AutoFilterRowHandle a public constant
		/// that event handlers compare row handles against.
		/// </summary>
		internal const int AutoFilterRowHandle = int.MinValue + 2;

		private readonly InnerGrid grid = new InnerGrid();
		private readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 24, Visible = false };
		private BaseView mainView;
		private object dataSource;
		private ToolTipController toolTipController;
		private InfoCollection registrators;

		public GridControl()
		{
			grid.Dock = DockStyle.Fill;
			Controls.Add(grid);
			Controls.Add(footer);
			footer.Paint += (s, e) => (mainView as GridView)?.PaintFooter(e.Graphics, footer.ClientRectangle);
			grid.Paint += (s, e) => OnPaint(e);
			grid.MouseMove += (s, e) =>
			{
				OnMouseMove(e);
				mainView?.RaiseMouseMove(e);
			};
			grid.MouseDown += (s, e) => OnMouseDown(e);
			grid.MouseUp += (s, e) => OnMouseUp(e);
			grid.MouseClick += (s, e) => OnMouseClick(e);
			grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			grid.MouseLeave += (s, e) => OnMouseLeave(e);
			grid.Click += (s, e) =>
			{
				OnClick(e);
				mainView?.RaiseClick(e);
			};
			grid.DoubleClick += (s, e) =>
			{
				OnDoubleClick(e);
				mainView?.RaiseDoubleClick(e);
			};
			grid.KeyDown += (s, e) => OnKeyDown(e);
		}

		public ViewCollection ViewCollection { get; } = new ViewCollection();

		public NotifyingCollection<RepositoryItem> RepositoryItems { get; } = new NotifyingCollection<RepositoryItem>();

		/// <summary>The record navigator; not shown.</summary>
		public Control EmbeddedNavigator { get; } = new Control { Visible = false };

		public BaseView MainView
		{
			get => mainView ?? (MainView = CreateDefaultView());
			set
			{
				if (mainView == value)
					return;
				mainView?.Detach(grid);
				mainView = value;
				if (value != null)
				{
					value.GridControl = this;
					value.Attach(grid);
				}
			}
		}

		public object DataSource
		{
			get => dataSource;
			set
			{
				dataSource = value;
				MainView?.RefreshData();
			}
		}

		public ToolTipController ToolTipController
		{
			get => toolTipController;
			set
			{
				toolTipController?.Detach(this);
				toolTipController = value;
				toolTipController?.Attach(this);
			}
		}

		/// <summary>Binds the main view to the data source now.</summary>
		public void ForceInitialize()
		{
			MainView.LayoutChanged();
			MainView.RefreshData();
		}

		public void RefreshDataSource() => MainView?.RefreshData();

		/// <summary>
		/// Returns MainView for any point inside the client area, while DevExpress returns the view
		/// actually under the point, which can be a detail view.
		/// </summary>
		public BaseView GetViewAt(Point pt) => ClientRectangle.Contains(pt) ? MainView : null;

		protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
		{
			collection.Add(new GridInfoRegistrator());
		}

		private InfoCollection Registrators
		{
			get
			{
				if (registrators == null)
				{
					registrators = new InfoCollection();
					RegisterAvailableViewsCore(registrators);
				}
				return registrators;
			}
		}

		/// <summary>Creates a view of the registered kind <paramref name="name"/>.</summary>
		public BaseView CreateView(string name)
		{
			var registrator = Registrators.FirstOrDefault(r => r.ViewName == name);
			return registrator?.CreateView(this);
		}

		protected virtual BaseView CreateDefaultView() => CreateView("GridView");

		internal void InvalidateFooter() => footer.Invalidate();

		internal void SetFooterVisible(bool visible) => footer.Visible = visible;

		public void BeginInit()
		{
			grid.SuspendLayout();
		}

		public void EndInit()
		{
			grid.ResumeLayout();
			if (mainView != null)
			{
				mainView.LayoutChanged();
				mainView.RefreshData();
			}
		}

		/// <summary>DataGridView in virtual mode, painted cell by cell by the view.</summary>
		private sealed class InnerGrid : DataGridView
		{
			public InnerGrid()
			{
				VirtualMode = true;
				ReadOnly = true;
				AllowUserToAddRows = false;
				AllowUserToDeleteRows = false;
				AllowUserToOrderColumns = false;
				SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				BorderStyle = BorderStyle.None;
				DoubleBuffered = true;
				RowHeadersWidth = 24;
				ShowCellToolTips = false;
				StandardTab = true;
				AutoGenerateColumns = false;
			}
		}
	}
}

namespace DevExpress.XtraGrid.Registrator
{
	/// <summary>Knows how to create one kind of view.</summary>
	public class GridInfoRegistrator
	{
		public virtual string ViewName => "GridView";

		public virtual BaseView CreateView(GridControl grid) => new GridView(grid);
	}

	public class InfoCollection : Collection<GridInfoRegistrator>
	{
	}
}
