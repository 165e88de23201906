using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Client.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

/// <summary>
/// Time line of the time ranges of its rows (Buttons): each row shows its image, its path and
/// description and below them its ranges in its colour, a selected row on a highlighted band. ReCalc shows
/// the whole time of all rows, ZoomOut zooms around a position; ShowTicks time marks are drawn
/// between the first and the last time.
/// </summary>
public class TimeRangeControlx : Control
{
	/// <summary>
	/// A row of the time line.
	/// </summary>
	public class TimeRangeCtrl
	{
		public TimeRangeCtrl(TimeRangeControlx owner, List<TimeRangeUtc> ranges)
		{
			Ranges = ranges ?? new List<TimeRangeUtc>();
			IdleColor = owner.ForeColor;
			Desc = string.Empty;
		}

		public List<TimeRangeUtc> Ranges { get; }
		public string IdlePath { get; set; }
		public Color IdleColor { get; set; }
		public Image IdleImage { get; set; }
		public bool Selected { get; set; }
		public string Desc { get; set; }
	}

	private readonly TimeLineView view = new TimeLineView();
	private TimeRangeCtrl[] buttons = new TimeRangeCtrl[0];

	public TimeRangeControlx()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		AllData = DateTime.Now;
	}

	public TimeRangeCtrl[] Buttons
	{
		get { return buttons; }
		set { buttons = value ?? new TimeRangeCtrl[0]; }
	}

	/// <summary>
	/// Where the time line ends when no row has a range (it then shows the day before).
	/// </summary>
	public DateTime AllData { get; set; }

	/// <summary>
	/// Number of time marks between the first and the last time.
	/// </summary>
	public int ShowTicks { get; set; }

	public void ReCalc()
	{
		if (!view.Fit(buttons.SelectMany(b => b.Ranges)))
			view.Fit(new[] { new TimeRangeUtc(AllData.ToUniversalTime().AddDays(-1).Ticks, AllData.ToUniversalTime().Ticks, true) });
	}

	public void ZoomOut(double position, double factor)
	{
		view.Zoom(position, factor);
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		TimeRangeCtrl[] rows = buttons;
		int axis = Font.Height + 2;
		var area = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - axis);
		if (rows.Length == 0 || !view.IsValid || area.Width <= 0 || area.Height <= 0)
			return;
		int rowHeight = Math.Max(6, area.Height / rows.Length);
		for (int i = 0; i < rows.Length; i++)
		{
			var band = new Rectangle(0, i * rowHeight, area.Width, rowHeight);
			if (rows[i].Selected)
				e.Graphics.FillRectangle(SystemBrushes.Info, band);
			using (var brush = new SolidBrush(rows[i].IdleColor))
				foreach (TimeRangeUtc range in rows[i].Ranges.Where(r => r.IsValid()))
					e.Graphics.FillRectangle(brush, view.Bar(range, area.Width, band.Y + rowHeight / 2, rowHeight / 2 - 2));
			int x = 2;
			if (rows[i].IdleImage != null)
			{
				e.Graphics.DrawImage(rows[i].IdleImage, x, band.Y + (rowHeight - rows[i].IdleImage.Height) / 2);
				x += rows[i].IdleImage.Width + 2;
			}
			TextRenderer.DrawText(e.Graphics, (rows[i].IdlePath ?? string.Empty) + rows[i].Desc, Font, new Point(x, band.Y), ForeColor);
		}
		for (int tick = 0; tick <= ShowTicks + 1; tick++)
		{
			double part = (double)tick / (ShowTicks + 1);
			string text = view.TimeAt(part).ToLocalTime().ToString("g");
			int width = TextRenderer.MeasureText(text, Font).Width;
			int x = (int)Math.Min(Math.Max(0, part * area.Width - width / 2), area.Width - width);
			TextRenderer.DrawText(e.Graphics, text, Font, new Point(x, area.Bottom + 2), ForeColor);
		}
	}
}

/// <summary>
/// The signal tree of stores compared with each other: the signals of a store that the other
/// store lacks or has with another type (AttachSources) are shown in UnknownSignalForeColor,
/// unless the connection UnknownReader knows them. Mode chooses the signals shown as for a time
/// period store: those of SignalIdFilter (SignalIDs) or all the stores give (DataAccess).
/// </summary>
public class HdTreeView : hdcfco
{
	private readonly Dictionary<string, HashSet<string>> marked = new Dictionary<string, HashSet<string>>();
	private qualelia.HD.Common.HdTreeMode mode = qualelia.HD.Common.HdTreeMode.SignalIDs;
	private List<string> signalIds;

	public new qualelia.HD.Common.HdTreeMode Mode
	{
		get { return mode; }
		set { mode = value; ApplyMode(); }
	}

	public new List<string> SignalIdFilter
	{
		get { return signalIds; }
		set { signalIds = value; ApplyMode(); }
	}

	private void ApplyMode()
	{
		base.SignalIdFilter = mode == qualelia.HD.Common.HdTreeMode.SignalIDs ? signalIds : null;
	}

	public HdTreeView()
	{
		UnknownSignalForeColor = Color.Red;
	}

	/// <summary>
	/// A connection whose stores' signals are not marked; none when null.
	/// </summary>
	public IHdReader UnknownReader { get; set; }

	public Color UnknownSignalForeColor { get; set; }

	/// <summary>
	/// Marks the signals of the store.
	/// </summary>
	public void AttachSources(HdReaderStore store, List<HdReaderSignal> signals)
	{
		var known = UnknownReader != null && UnknownReader.IsConnected()
			? new HashSet<string>(UnknownReader.Stores.SelectMany(s => s.GetSignals(0, -1)).Select(s => s.Id)) : new HashSet<string>();
		marked[store.Id.StoreName] = new HashSet<string>(signals.Select(s => s.Id).Where(id => !known.Contains(id)));
		Refill();
	}

	/// <summary>
	/// Drops the marks of all stores.
	/// </summary>
	public void ClearClients()
	{
		marked.Clear();
		Refill();
	}

	protected override Color SignalForeColor(HdReaderStore store, HdReaderSignal signal)
	{
		HashSet<string> ids;
		return marked.TryGetValue(store.Id.StoreName, out ids) && ids.Contains(signal.Id) ? UnknownSignalForeColor : base.SignalForeColor(store, signal);
	}
}

namespace qualelia.HD.Client.Common
{
	/// <summary>
	/// The time a time line shows (UTC ticks from start to stop) and where a time lies on it.
	/// </summary>
	internal class TimeLineView
	{
		private long start;
		private long stop;

		public bool IsValid => stop > start;

		/// <summary>
		/// Shows the whole time of the valid ranges (at least a second); false when there are none.
		/// </summary>
		public bool Fit(IEnumerable<TimeRangeUtc> ranges)
		{
			var valid = ranges.Where(r => r.IsValid()).ToList();
			if (valid.Count == 0)
				return false;
			start = valid.Min(r => r.StartTicks);
			stop = Math.Max(valid.Max(r => r.StopTicks), start + TimeSpan.TicksPerSecond);
			return true;
		}

		/// <summary>
		/// Shows factor times less time, keeping the time at position (0 left, 1 right) in place.
		/// </summary>
		public void Zoom(double position, double factor)
		{
			if (!IsValid || factor <= 0)
				return;
			double center = start + (stop - start) * position;
			double span = (stop - start) / factor;
			start = (long)(center - span * position);
			stop = Math.Max(start + 1, (long)(center + span * (1 - position)));
		}

		/// <summary>
		/// The bar of the range on a time line of the given width (at least a pixel wide).
		/// </summary>
		public RectangleF Bar(TimeRangeUtc range, int width, float y, float height)
		{
			float x0 = (float)(range.StartTicks - start) / (stop - start) * width;
			float x1 = (float)(range.StopTicks - start) / (stop - start) * width;
			return new RectangleF(x0, y, Math.Max(1f, x1 - x0), height);
		}

		/// <summary>
		/// The time at part (0 start, 1 stop) of the time line.
		/// </summary>
		public DateTime TimeAt(double part)
		{
			return new DateTime(start + (long)((stop - start) * part), DateTimeKind.Utc);
		}
	}
}
