/*
 * A control that lists the time periods of one signal in a store over a chosen UTC range, plus the
 * metadata columns attached to them, and lets the user delete selected periods, all periods in the
 * picked range, or selected metadata columns. hdstatar and hdstataq must be set, and hdstatc
 * called with a reader, before queries or removals do anything. Query results come back through
 * hdstatf, are moved onto the UI thread and filtered by request id. Each removal asks for
 * confirmation, runs inside a hdcfdc dialog, polls the editor's hdcn flag for up to 30 seconds,
 * and then reloads its grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Client.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Query;
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.Standard;

namespace qualelia.HD.Status
{
	public partial class hdstataj : UserControl
	{
		#region Variables:

		private IHdReader reader;

		private hdcdv timePeriodReader;
		private hdcdw timePeriodEditor;

		private string signalId;

		private HdStoreInfo storeInfo;

		private DateTime startUtc;
		private DateTime stopUtc;

		/// <summary>
		/// Starts at -1 so the first query sends id 0; each new query increments it, so hdstatf
		/// drops responses to any earlier query.
		/// </summary>
		private int requestId = -1;

		/// <summary>
		/// Both lists are the grids' data sources from the constructor on, so they are changed only
		/// on the UI thread.
		/// </summary>
		private readonly BindingList<TimePeriodData> timePeriods = new BindingList<TimePeriodData>();
		private readonly BindingList<MetaDataViewModel> metaData = new BindingList<MetaDataViewModel>();

		#endregion

		public hdstataj()
		{
			InitializeComponent();
			SetImages();
			string df = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
			            CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
			dtFrom.CustomFormat = df;
			dtTo.CustomFormat = df;
			TimeEdit.DisplayFormat.FormatString = df;
			TimeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			TimeEdit.EditMask = df+ " zzz";
			// The stored UTC start and stop are pushed into the pickers as local time once each
			// picker's handle exists, posted with BeginInvoke so this runs after handle creation
			// has finished.
			dtFrom.HandleCreated += OnPickerHandleCreated;
			dtTo.HandleCreated += OnPickerHandleCreated;
			// Default range is the last 14 days up to now, kept in UTC.
			startUtc  = DateTime.UtcNow.Subtract(TimeSpan.FromDays(14));
			stopUtc = DateTime.UtcNow;
			tpGrid.DataSource = timePeriods;
			metaGrid.DataSource = metaData;
			timePeriodEditor = null;
		}

		private void SetImages()
		{
			btnQuery.Image = qualelia.Icons.Gui.All.Images.StartPlayFilledGreen(16);
			btnRemove.Image = qualelia.Icons.Gui.All.Images.GridRasterRemoveSelection(24, QualeliaIconsScalingModes.None);
			btnRemoveRange.Image = qualelia.Icons.Gui.All.Images.GridRasterRemove(24, QualeliaIconsScalingModes.Scaled);
			RemoveRowEdit.Buttons[0].ImageOptions.Image =  qualelia.Icons.Gui.All.Images.CrossRed(16);
			btnRemoveMeta.Image = qualelia.Icons.Gui.All.Images.CrossRed(16);

			btnRefresh.Image = qualelia.Icons.Gui.Standard.Images.Refresh(16);
		}

		protected override void Dispose(bool disposing)
		{
			// These are disposed whether or not disposing is true.
			timePeriodReader?.Dispose();
			timePeriodEditor?.Dispose();
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void OnPickerHandleCreated(object sender, EventArgs e)
		{
			if (sender == dtFrom)
			{
				BeginInvoke((MethodInvoker) ApplyStartTime);
			}
			else if (sender == dtTo)
			{
				BeginInvoke((MethodInvoker) ApplyStopTime);
			}
		}

		/// <summary>
		/// hdstatar must already be set, because the editor's store id is built from its Name
		/// together with the reader's host and port. Earlier instances are disposed first, so
		/// repeated calls replace them rather than pile them up.
		/// </summary>
		public void hdstatc(IHdReader hdReader)
		{
			reader = hdReader;
			timePeriodReader?.Dispose();
			timePeriodEditor?.Dispose();
			timePeriodReader = new hdcdv();
			timePeriodReader.hdce(reader);
			timePeriodEditor = new hdcdw(new HdStoreId(reader.ServerHost, reader.ServerPort, hdstatar.Name));
			timePeriodEditor.hdcc(reader.UserLoginInfo);
		}

		public void hdstatd(object sender, EventArgs e)
		{
			QueryTimePeriods();
		}

		#region Property UIButtonsActive

		public bool hdstatas
		{
			// True if any of the three remove buttons is visible; the setter shows or hides all
			// three together.
			get { return ((btnRemove.Visible || btnRemoveRange.Visible) || btnRemoveMeta.Visible); }
			set
			{
				btnRemove.Visible  =  btnRemoveRange.Visible =  btnRemoveMeta.Visible = value;
			}
		}

		#endregion

		private void QueryTimePeriods()
		{
			// Quietly does nothing until store info, a reader from hdstatc and a signal id are all
			// present.
			if ((hdstatar == null) || (timePeriodReader == null) || string.IsNullOrEmpty(hdstataq))
			{
				return;
			}

			MultiHdQuery query = new MultiHdQuery("ManagerTimePeriodDetails", string.Empty, HdQueryType.HdDataAndMetaData);
			HdQuery hdQuery = new HdQuery();
			hdQuery.HdSignal = new SignalExpression(hdstatar.Name, hdstataq);
			query.Queries.Add(hdQuery);
			// Uses the UTC values kept by the pickers' change handlers rather than reading the
			// pickers here.
			query.Range = new QueryRange(true, false, new TimeRangeUtc(startUtc.Ticks, stopUtc.Ticks, true), QueryRange.RangeUnit.ExplicitUTC);
			// Bumped before clearing, so a late response to the previous query no longer matches
			// and cannot refill the list.
			requestId++;
			timePeriods.Clear();
			tpGrid.RefreshDataSource();
			TimePeriodQueryRequest request =
				new TimePeriodQueryRequest(requestId, RequestMode.Continuous, query,(int) udRowCount.Value, new List<string>(), HdSortOrder.NewestFirst, false, false, false);
			// udRowCount, between 1 and 100000 with a default of 100, caps how many periods are
			// requested, newest first.
			timePeriodReader.hdcn(request, hdstatf);
		}

		public void hdstatf(TimePeriodRequestResponse response)
		{
			if (InvokeRequired)
			{
				// The callback may arrive on another thread; it re-posts itself to the UI thread
				// because timePeriods feeds the grid.
				BeginInvoke((Action<TimePeriodRequestResponse>) hdstatf, response);
				return;
			}

			// Check this is the latest response first
			if (response.RequestId != requestId)
			{
				return;
			}

			// Rows are appended, never replaced; the list is cleared only in QueryTimePeriods.
			foreach (TimePeriod period in response.Data)
			{
				timePeriods.Add(new TimePeriodData(period));
			}
		}

		private void OnRemoveSelected(object sender, EventArgs e)
		{
			int count = tpView.GetSelectedRows().Length;
			if (count == 0)
			{
				return;
			}

			List<long> ids = new List<long>();
			foreach (int row in tpView.GetSelectedRows())
			{
				// A row that is not TimePeriodData adds -1 instead of being skipped, so the id
				// count matches the count shown in the message.
				long id = (tpView.GetRow(row) as TimePeriodData)?.Id ?? -1;
				ids.Add(id);
			}

			ConfirmAndRemove(string.Format(Resources.hdstatdr, count), ids);
		}

		private void OnRemoveRange(object sender, EventArgs e)
		{
			// Picker values are local times and are converted to UTC ticks for the range.
			TimeRangeUtc range = new TimeRangeUtc(dtFrom.Value.ToUniversalTime().Ticks, dtTo.Value.ToUniversalTime().Ticks, true);
			ConfirmAndRemove(
				string.Format(Resources.hdstatdn, range.StartTimeLocal.ToString("G"),
				              range.StopTimeLocal.ToString("G")), range);
		}

		private void ConfirmAndRemove(string message, object target)
		{
			// The write-right check applies only when a user manager exists and is active;
			// otherwise the code goes straight to confirmation.
			if (reader != null && reader.UserManager != null)
			{
				if (reader.UserManager.IsActive())
				{
					if (!(reader.UserManager.GetCurrentUser() is PdaClientUser user
					      && user.HasRight(PdaClientUser.StoreFlags.Write, hdstatar.Name, hdstataq)))
					{
						MessageBox.Show(Resources.hdstathw, Resources.hdstatdl, MessageBoxButtons.OK,
						                MessageBoxIcon.Error);
						return;
					}
				}
			}

			using (hdcfdc dialog = new hdcfdc(Resources.hdstatdl))
			{
				if (MessageBox.Show(message, Resources.hdstatdl, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) !=
				    DialogResult.OK)
				{
					return;
				}

				// The dialog passes itself as the progress argument; the type of target chooses
				// removal by ids or by range.
				dialog.hdcfd(progress => RemoveTimePeriods(progress, target));
				dialog.ShowDialog();
			}

			// Reached only after a confirmed removal, so the list reflects the deletion.
			QueryTimePeriods();
		}

		private void RemoveTimePeriods(hdcfdc progress, object target)
		{
			if (timePeriodEditor == null)
			{
				return;
			}

			// A target of any other type returns before anything is sent.
			if (target is List<long> ids)
			{
				timePeriodEditor.hdck(hdstatar.Name, hdstataq, ids, progress.hdcff);
			}
			else if (target is TimeRangeUtc range)
			{
				timePeriodEditor.hdcl(hdstatar.Name, hdstataq, range, true, true, true, progress.hdcff);
			}
			else
			{
				return;
			}

			// wait 30 seconds for confirm packet, different from timeout of server to send confirm packet
			bool timedOut = false;
			// Polls every 500 ms until the editor's hdcn turns true or more than 30 seconds have
			// passed since progress.hdcfk; Duration keeps the difference positive.
			while (!timedOut && !timePeriodEditor.hdcn)
			{
				Thread.Sleep(500);
				timedOut = (DateTime.UtcNow - progress.hdcfk).Duration() > TimeSpan.FromSeconds(30.0);
			}

			// On timeout an error message is reported and the success message is skipped.
			if (timedOut)
			{
				progress.hdcfe(new HdValidationMessage(HdValidationType.Error, Resources.hdstatdm));
				return;
			}

			progress.hdcfe(new HdValidationMessage(HdValidationType.OK, Resources.hdstatdq));
		}

		public void hdstatk()
		{
			QueryTimePeriods();
			LoadMetaData();
		}

		private void OnFromChanged(object sender, EventArgs e)
		{
			startUtc = dtFrom.Value.ToUniversalTime();
		}

		private void OnToChanged(object sender, EventArgs e)
		{
			stopUtc = dtTo.Value.ToUniversalTime();
		}

		private void LoadMetaData()
		{
			// Cleared first, so a missing reader or a null result from hdcs leaves an empty grid
			// rather than stale rows.
			metaData.Clear();
			if (timePeriodReader == null)
			{
				return;
			}

			List<TimePeriodMetaData> items = timePeriodReader.hdcs(hdstatar.Name, hdstataq);
			if (items == null)
			{
				return;
			}

			foreach (TimePeriodMetaData item in items)
			{
				metaData.Add(new MetaDataViewModel(item));
			}
		}

		private void OnRemoveMeta(object sender, EventArgs e)
		{
			List<string> columns = new List<string>();
			foreach (int row in metaView.GetSelectedRows())
			{
				// A row that is not a MetaDataViewModel adds an empty column name.
				columns.Add((metaView.GetRow(row) as MetaDataViewModel)?.DbColumnName ?? string.Empty);
			}

			if (columns.Count == 0)
			{
				return;
			}

			// Same write-right check as ConfirmAndRemove.
			if (reader != null && reader.UserManager != null && reader.UserManager.IsActive())
			{
				if (!(reader.UserManager.GetCurrentUser() is PdaClientUser user &&
				      user.HasRight(PdaClientUser.StoreFlags.Write, hdstatar.Name, hdstataq)))
				{
					MessageBox.Show(Resources.hdstathw, Resources.hdstathw, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			if (MessageBox.Show(string.Format(Resources.hdstatdi, columns.Count), Resources.hdstatdj, MessageBoxButtons.OKCancel,
			                    MessageBoxIcon.Warning) !=
			    DialogResult.OK)
			{
				return;
			}

			using (hdcfdc dialog = new hdcfdc(Resources.hdstatdf))
			{
				dialog.hdcfd(progress => RemoveMetaData(progress, columns));
				dialog.ShowDialog();
			}

			LoadMetaData();
		}

		private void RemoveMetaData(hdcfdc progress, List<string> columns)
		{
			if (timePeriodEditor == null)
			{
				return;
			}

			timePeriodEditor.hdcm(hdstatar.Name, hdstataq, columns, progress.hdcff);

			// wait 30 seconds for confirm packet, different from timeout of server to send confirm packet
			bool timedOut = false;
			// Same 30-second wait as RemoveTimePeriods; only the timeout case posts a message
			// here.
			while (!timedOut && !timePeriodEditor.hdcn)
			{
				Thread.Sleep(500);
				timedOut = (DateTime.UtcNow - progress.hdcfk).Duration() > TimeSpan.FromSeconds(30.0);
			}

			if (timedOut)
			{
				progress.hdcfe(new HdValidationMessage(HdValidationType.Error,Resources.hdstatdk));
			}
		}

		private void OnRefresh(object sender, EventArgs e)
		{
			// Reloads both the time periods and the metadata.
			hdstatk();
		}

	}
}
