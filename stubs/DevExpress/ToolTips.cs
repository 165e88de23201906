// Stands in for the DevExpress.Utils tool tips (ToolTipController, SuperToolTip and their event arguments) on a small popup window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum ToolTipAnchor { Default, Cursor }

	public enum ToolTipLocation { Default, LeftBottom }

	public enum ToolTipType { Default, Standard }

	public enum ToolTipIconType { None, Information }

	public class BaseToolTipItem
	{
	}

	public class ToolTipItem : BaseToolTipItem
	{
		private Font font;

		public string Text { get; set; }
		/// <summary>
		/// AllowHtmlText is never read in this stub, so every text goes through the same tag
		/// handling in CreateLabel. DevExpress treats text as HTML only where HTML is allowed.
		/// </summary>
		public DefaultBoolean AllowHtmlText { get; set; } = DefaultBoolean.Default;
		public Font Font { get => font ?? Control.DefaultFont; set => font = value; }
	}

	public class ToolTipTitleItem : ToolTipItem
	{
	}

	public class ToolTipSeparatorItem : BaseToolTipItem
	{
	}

	public class SuperToolTip
	{
		public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
	}

	/// <summary>What a tool tip shows for one object (a control, a cell ...); the same Object keeps the shown tip.</summary>
	public class ToolTipControlInfo
	{
		public ToolTipControlInfo(object obj, string text)
		{
			Object = obj;
			Text = text;
		}

		public ToolTipControlInfo(object obj, string text, string title)
			: this(obj, text)
		{
			Title = title;
		}

		internal object Object { get; }
		internal string Text { get; }
		internal string Title { get; }
		/// <summary>
		/// IconType is never read here, so no icon is shown, unlike DevExpress, which draws the
		/// chosen icon in the tip.
		/// </summary>
		public ToolTipIconType IconType { get; set; }
		public SuperToolTip SuperTip { get; set; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point controlMousePosition)
		{
			SelectedControl = control;
			ControlMousePosition = controlMousePosition;
		}

		public Control SelectedControl { get; }
		public ToolTipControlInfo Info { get; set; }
		public Point ControlMousePosition { get; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public Rectangle ObjectBounds { get; set; }
	}

	public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

	public class ToolTipControllerCalcSizeEventArgs : EventArgs
	{
		internal ToolTipControllerCalcSizeEventArgs(Size size)
		{
			Size = size;
		}

		public Size Size { get; set; }
	}

	public delegate void ToolTipControllerCalcSizeEventHandler(object sender, ToolTipControllerCalcSizeEventArgs e);

	public class HyperlinkClickEventArgs : EventArgs
	{
		public string Text { get; set; }
	}

	public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

	/// <summary>
	/// Shows tool tips for the controls that use it: on mouse moves it asks GetActiveObjectInfo (or takes the
	/// text given by SetToolTip) and shows the answer in a popup window after InitialDelay.
	/// </summary>
	public class ToolTipController : Component
	{
		private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
		private readonly HashSet<Control> attached = new HashSet<Control>();
		private readonly Timer showTimer = new Timer(), hideTimer = new Timer();
		private ToolTipWindow window;
		private ToolTipControlInfo pending, shown;
		private Control pendingControl, shownControl;
		private DateTime shownAt;

		public ToolTipController()
		{
			showTimer.Tick += (s, e) => ShowPending();
			hideTimer.Interval = 200;
			hideTimer.Tick += (s, e) => CheckHide();
		}

		public ToolTipController(IContainer container)
			: this()
		{
			container.Add(this);
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		/// <summary>
		/// Of these settings, this stub reads only AutoPopDelay, InitialDelay and KeepWhileHovered.
		/// ReshowDelay, RoundRadius and the anchor, location and type settings are stored but
		/// ignored, whereas DevExpress uses them to time, shape and place the tip.
		/// </summary>
		public int AutoPopDelay { get; set; } = 5000;
		public int InitialDelay { get; set; } = 500;
		public int ReshowDelay { get; set; } = 100;
		public bool KeepWhileHovered { get; set; }
		public int RoundRadius { get; set; } = 7;
		public ToolTipAnchor ToolTipAnchor { get; set; }
		public ToolTipLocation ToolTipLocation { get; set; }
		public ToolTipType ToolTipType { get; set; }

		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
		public event ToolTipControllerBeforeShowEventHandler BeforeShow;
		public event ToolTipControllerCalcSizeEventHandler CalcSize;
		public event HyperlinkClickEventHandler HyperlinkClick;

		public void SetToolTip(Control control, string text)
		{
			texts[control] = text;
			Attach(control);
		}

		internal void Attach(Control control)
		{
			if (control == null || !attached.Add(control))
				return;
			control.MouseMove += OnMouseMove;
			control.MouseLeave += OnMouseLeave;
			control.Disposed += (s, e) => attached.Remove(control);
		}

		internal void Detach(Control control)
		{
			if (control == null || !attached.Remove(control))
				return;
			control.MouseMove -= OnMouseMove;
			control.MouseLeave -= OnMouseLeave;
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			var control = (Control)sender;
			var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, e.Location);
			GetActiveObjectInfo?.Invoke(this, args);
			var info = args.Info;
			if (info == null && texts.TryGetValue(control, out var text) && !string.IsNullOrEmpty(text))
				info = new ToolTipControlInfo(control, text);
			if (info == null)
			{
				pending = null;
				showTimer.Stop();
				if (!KeepWhileHovered || window == null || !window.Bounds.Contains(Cursor.Position))
					Hide();
				return;
			}
			if (shown != null && shownControl == control && Equals(shown.Object, info.Object))
				return;
			if (pending != null && Equals(pending.Object, info.Object) && pendingControl == control)
				return;
			Hide();
			pending = info;
			pendingControl = control;
			showTimer.Interval = Math.Max(1, InitialDelay);
			showTimer.Start();
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			pending = null;
			showTimer.Stop();
			if (!KeepWhileHovered)
				Hide();
		}

		private void ShowPending()
		{
			showTimer.Stop();
			var info = pending;
			var control = pendingControl;
			pending = null;
			if (info == null || control == null || control.IsDisposed || !control.IsHandleCreated)
				return;
			Hide();
			window = new ToolTipWindow(this, info);
			var size = window.PreferredSize;
			var sizeArgs = new ToolTipControllerCalcSizeEventArgs(size);
			CalcSize?.Invoke(this, sizeArgs);
			window.Size = new Size(Math.Max(sizeArgs.Size.Width, 20), Math.Max(sizeArgs.Size.Height, 10));
			var showArgs = new ToolTipControllerShowEventArgs { ObjectBounds = new Rectangle(Cursor.Position, new Size(16, 16)) };
			BeforeShow?.Invoke(this, showArgs);
			window.Location = new Point(showArgs.ObjectBounds.Left, showArgs.ObjectBounds.Bottom);
			shown = info;
			shownControl = control;
			shownAt = DateTime.Now;
			window.Show();
			hideTimer.Start();
		}

		private void CheckHide()
		{
			if (window == null)
			{
				hideTimer.Stop();
				return;
			}
			Point p = Cursor.Position;
			bool overControl = shownControl != null && !shownControl.IsDisposed && shownControl.RectangleToScreen(shownControl.ClientRectangle).Contains(p);
			bool overWindow = window.Bounds.Contains(p);
			if (KeepWhileHovered ? !overControl && !overWindow : !overControl || (DateTime.Now - shownAt).TotalMilliseconds > AutoPopDelay)
				Hide();
		}

		private void Hide()
		{
			hideTimer.Stop();
			shown = null;
			shownControl = null;
			if (window != null)
			{
				window.Dispose();
				window = null;
			}
		}

		internal void OnHyperlinkClick(string link)
		{
			HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Text = link });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Hide();
				showTimer.Dispose();
				hideTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Borderless popup listing the title, text lines (simple HTML: &lt;b&gt;, &lt;br&gt;, &lt;a&gt;) and separators.</summary>
		private class ToolTipWindow : Form
		{
			public ToolTipWindow(ToolTipController owner, ToolTipControlInfo info)
			{
				FormBorderStyle = FormBorderStyle.None;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.Manual;
				TopMost = true;
				// Only the appearance's back colour and font are taken. Its fore colour is ignored
				// here, whereas DevExpress paints the tip text in it.
				BackColor = owner.Appearance.Options.UseBackColor ? owner.Appearance.BackColor : SystemColors.Info;
				Font = owner.Appearance.Options.UseFont ? owner.Appearance.Font : Control.DefaultFont;
				var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Padding = new Padding(4), Location = Point.Empty };
				if (info.SuperTip != null)
				{
					foreach (var item in info.SuperTip.Items)
					{
						if (item is ToolTipItem t)
							panel.Controls.Add(CreateLabel(owner, t.Text, t is ToolTipTitleItem));
						else
							panel.Controls.Add(new Label { Height = 1, Width = 100, BorderStyle = BorderStyle.FixedSingle });
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(info.Title))
						panel.Controls.Add(CreateLabel(owner, info.Title, true));
					panel.Controls.Add(CreateLabel(owner, info.Text, false));
				}
				Controls.Add(panel);
				var size = panel.GetPreferredSize(Size.Empty);
				ClientSize = size;
			}

			public new Size PreferredSize => ClientSize;

			protected override bool ShowWithoutActivation => true;

			private static Control CreateLabel(ToolTipController owner, string html, bool bold)
			{
				string text = Regex.Replace(html ?? "", "<br ?/?>", "\n", RegexOptions.IgnoreCase);
				var links = new List<LinkArea>();
				var targets = new List<string>();
				var sb = new System.Text.StringBuilder();
				int pos = 0;
				foreach (Match m in Regex.Matches(text, "<a( [^>]*)?>(.*?)</a>", RegexOptions.IgnoreCase))
				{
					sb.Append(StripTags(text.Substring(pos, m.Index - pos)));
					string linkText = StripTags(m.Groups[2].Value);
					links.Add(new LinkArea(sb.Length, linkText.Length));
					targets.Add(linkText);
					sb.Append(linkText);
					pos = m.Index + m.Length;
				}
				sb.Append(StripTags(text.Substring(pos)));
				Label label = links.Count == 0 ? new Label() : new LinkLabel();
				label.AutoSize = true;
				label.MaximumSize = new Size(600, 0);
				label.Text = sb.ToString();
				if (bold)
					label.Font = new Font(Control.DefaultFont, FontStyle.Bold);
				if (label is LinkLabel linkLabel)
				{
					linkLabel.Links.Clear();
					for (int i = 0; i < links.Count; i++)
						linkLabel.Links.Add(links[i].Start, links[i].Length, targets[i]);
					linkLabel.LinkClicked += (s, e) => owner.OnHyperlinkClick((string)e.Link.LinkData);
				}
				return label;
			}

			private static string StripTags(string s)
			{
				return System.Net.WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
			}
		}
	}
}
