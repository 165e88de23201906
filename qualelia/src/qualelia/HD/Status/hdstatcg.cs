/*
 * These grid and UI helpers cover four jobs. StatusImages builds a fresh image list from a
 * resource strip, with one slot replaced, plus a fixed position-to-image map. hdstatch shows the
 * wait cursor until it is disposed. hdstatci registers a custom view so that its default view is
 * hdstatck. hdstatck rewrites equality filters on date-edit columns whose value has a time of day.
 * Such a filter matches a one-second, one-minute or one-hour range instead of losing the time
 * part.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui;
using All = qualelia.Icons.Gui.All;
using qualelia.Utilities;

namespace qualelia.HD.Status
{
	static class StatusImages
	{
		[SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
		public static ImageList Images
		{
			get
			{
				// Every read builds a new ImageList, so separate reads never share an instance.
				var imageList = new ImageList
					{
						ColorDepth = ColorDepth.Depth32Bit
					};
				// AddStrip cuts the bitmap into images of the list's image width. Index 3 is then
				// overwritten, so the strip must hold at least four images.
				imageList.Images.AddStrip(Resources.hdstatfy);
				imageList.Images[3] = All.Images.FlashOutline(16);
				return imageList;
			}
		}

		public static int[] ImageIndices
		{
			get
			{
				// Position i maps to image index [i]. For example, position 4 uses the replaced
				// image 3, and positions 9 and 10 both use image 4.
				return new[] {0, 1, 2, 1, 3, 0, 1, 2, 1, 4, 4};
			}
		}
	}

	/// <summary>
	/// Saves the current cursor, shows the wait cursor, and restores the saved cursor on Dispose.
	/// Nested using blocks therefore unwind in reverse order.
	/// </summary>
	class hdstatch : IDisposable
	{
		private readonly Cursor _cursor;

		public hdstatch()
		{
			_cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = _cursor;
		}
	}

	/// <summary>
	/// special grid control that uses <see cref="DateTimeFilterGridView"/> instead of the default grid view
	/// </summary>
	public class hdstatci : GridControl
	{
		// generally it's better to handle the RepositoryItemDateEdit.DefaultMask property
		// -> then the date time picker will be displayed for configured columns
		// however exactly on creation of this class the localization has not been switched yet...

		protected override void RegisterAvailableViewsCore(InfoCollection collection)
		{
			base.RegisterAvailableViewsCore(collection);
			// Registering after the base views keeps the standard views available and makes
			// "GridControlWithDateTimeFilter" resolvable by CreateView.
			collection.Add(new DateTimeFilterGridInfoRegistrator());
		}

		protected override BaseView CreateDefaultView()
		{
			// This string must match both DateTimeFilterGridInfoRegistrator.ViewName and
			// hdstatck.ViewName.
			return CreateView("GridControlWithDateTimeFilter");
		}
	}

	class DateTimeFilterGridInfoRegistrator : GridInfoRegistrator
	{
		public override string ViewName
		{
			get { return "GridControlWithDateTimeFilter"; }
		}

		public override BaseView CreateView(GridControl gridControl)
		{
			return new hdstatck(gridControl);
		}
	}

	public class hdstatck : GridView
	{
		public hdstatck()
			: this(null)
		{
		}
		
		public hdstatck(GridControl gridControl)
			: base(gridControl)
		{
			// Every filter applied to this view passes through SubstituteDateTimeFilter.
			SubstituteFilter += OnSubstituteFilter;
		}

		/// <summary>
		/// Builds an exact Equal or NotEqual on the full DateTime only for date-edit columns with a
		/// non-midnight value. SubstituteDateTimeFilter later widens that comparison into a range.
		/// </summary>
		protected override CriteriaOperator CreateAutoFilterCriterion(DevExpress.XtraGrid.Columns.GridColumn column, DevExpress.XtraGrid.Columns.AutoFilterCondition condition, object value, string strVal)
		{
			if (column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemDateEdit && value is DateTime)
			{
				DateTime date = (DateTime) value;
				if (date.TimeOfDay != TimeSpan.Zero)
				{
					// modify designated filter
					if (condition == DevExpress.XtraGrid.Columns.AutoFilterCondition.Default || condition == DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals)
					{
						return new BinaryOperator(column.FieldName, date, BinaryOperatorType.Equal);
					}
					if (condition == DevExpress.XtraGrid.Columns.AutoFilterCondition.DoesNotEqual)
					{
						return new BinaryOperator(column.FieldName, date, BinaryOperatorType.NotEqual);
					}
				}
			}
			return base.CreateAutoFilterCriterion(column, condition, value, strVal);
		}

		private void OnSubstituteFilter(object sender, DevExpress.Data.SubstituteFilterEventArgs e)
		{
			e.Filter = SubstituteDateTimeFilter(e.Filter);
		}

		private CriteriaOperator SubstituteDateTimeFilter(CriteriaOperator criteria)
		{
			// Recursion through group and NOT nodes reaches nested comparisons. Any other operator
			// type is returned unchanged.
			if (criteria is GroupOperator groupOperator)
				return new GroupOperator(groupOperator.OperatorType, groupOperator.Operands.Select(SubstituteDateTimeFilter));
			if (criteria is NotOperator notOperator)
				return new NotOperator(SubstituteDateTimeFilter(notOperator.Operand));

			if (criteria is BinaryOperator binaryOperator && TryGetDateTimeComparison(binaryOperator, out var propertyName, out var dateTime))
			{
				// The GridView's AutoFilter mode does not filter correctly,
				// because the time of day is dropped from the expression.
				// Instead, we rewrite filter expressions so that they behave as expected.

				var between = new BetweenOperator(propertyName, dateTime, GetRangeEnd(dateTime));
				// Equal becomes Between(start, end), and NotEqual becomes Not(Between).
				return binaryOperator.OperatorType == BinaryOperatorType.Equal ? between : new NotOperator(between);
			}

			return criteria;
		}
		
		/// <summary>
		/// Succeeds only for Equal or NotEqual with a property on the left, a DateTime constant on
		/// the right, a date-edit column, and a nonzero time of day.
		/// </summary>
		private bool TryGetDateTimeComparison(BinaryOperator binaryOperator, out string propertyName, out DateTime dateTime)
		{
			propertyName = null;
			dateTime = default(DateTime);

			if (binaryOperator.OperatorType != BinaryOperatorType.Equal &&
			    binaryOperator.OperatorType != BinaryOperatorType.NotEqual)
				return false;

			if (!(binaryOperator.LeftOperand is OperandProperty property) ||
			    !(binaryOperator.RightOperand is OperandValue operandValue) ||
			    !(operandValue.Value is DateTime value)
			   )
				return false;

			// An unknown field makes ?. yield null, so the type test fails and the method returns
			// false.
			if (!(Columns.ColumnByFieldName(property.PropertyName)?.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) || value.TimeOfDay == TimeSpan.Zero)
				return false;

			propertyName = property.PropertyName;
			dateTime = value;
			return true;
		}

		/// <summary>
		/// The range width follows the lowest nonzero unit among seconds and minutes. For example,
		/// 10:30:15 ends at 10:30:15.9999999, 10:30:00 ends at 10:30:59.9999999, and 10:00:00 ends
		/// at 10:59:59.9999999.
		/// </summary>
		private static DateTime GetRangeEnd(DateTime start)
		{
			TimeSpan range;
			if (start.Second != 0)
				range = TimeSpan.FromSeconds(1);
			else if (start.Minute != 0)
				range = TimeSpan.FromMinutes(1);
			else
				range = TimeSpan.FromHours(1);

			// Subtracting one tick keeps the inclusive Between from matching the start of the next
			// unit.
			return start.Add(range).AddTicks(-1);
		}

		protected override string ViewName
		{
			get { return "GridControlWithDateTimeFilter"; }
		}

	}
}
