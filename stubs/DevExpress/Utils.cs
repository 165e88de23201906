// Stands in for DevExpress.Utils, .Utils.Drawing, .Utils.Menu and .LookAndFeel (appearances, formats, images, menus, look and feel).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum VertAlignment { Default, Top, Center }

	public enum FormatType { None, DateTime, Custom }

	public enum EditorShowMode { Default, Click }

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseImage { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
	}

	/// <summary>Colours, font and text alignment of one painted element, and the painting itself.</summary>
	public class AppearanceObject
	{
		private Color backColor, backColor2, foreColor;
		private Font font;
		private Image image;

		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();

		public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; } }
		/// <summary>
		/// BackColor2 is copied and combined, but DrawBackground fills only the flat BackColor,
		/// whereas DevExpress can paint a gradient between the two colours.
		/// </summary>
		public Color BackColor2 { get => backColor2; set => backColor2 = value; }
		public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; } }
		public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.UseFont = true; } }
		public Image Image { get => image; set { image = value; Options.UseImage = true; } }

		/// <summary>Takes over each value this appearance does not set itself from <paramref name="other"/>.</summary>
		internal AppearanceObject Combine(AppearanceObject other)
		{
			var r = Clone();
			if (other == null)
				return r;
			if (!Options.UseBackColor && other.Options.UseBackColor)
			{
				r.BackColor = other.BackColor;
				r.BackColor2 = other.BackColor2;
			}
			if (!Options.UseForeColor && other.Options.UseForeColor)
				r.ForeColor = other.ForeColor;
			if (!Options.UseFont && other.Options.UseFont)
				r.Font = other.Font;
			if (!Options.UseImage && other.Options.UseImage)
				r.Image = other.Image;
			if (!Options.UseTextOptions && other.Options.UseTextOptions)
			{
				r.Options.UseTextOptions = true;
				r.TextOptions.HAlignment = other.TextOptions.HAlignment;
				r.TextOptions.VAlignment = other.TextOptions.VAlignment;
			}
			return r;
		}

		internal AppearanceObject Clone()
		{
			var r = new AppearanceObject { backColor = backColor, backColor2 = backColor2, foreColor = foreColor, font = font, image = image };
			r.Options.UseBackColor = Options.UseBackColor;
			r.Options.UseForeColor = Options.UseForeColor;
			r.Options.UseFont = Options.UseFont;
			r.Options.UseImage = Options.UseImage;
			r.Options.UseTextOptions = Options.UseTextOptions;
			r.TextOptions.HAlignment = TextOptions.HAlignment;
			r.TextOptions.VAlignment = TextOptions.VAlignment;
			return r;
		}

		internal Color ForeColorOr(Color fallback) => Options.UseForeColor && !foreColor.IsEmpty ? foreColor : fallback;

		public Brush GetForeBrush(GraphicsCache cache)
		{
			return cache.GetSolidBrush(ForeColorOr(SystemColors.ControlText));
		}

		public void DrawBackground(GraphicsCache cache, Rectangle bounds)
		{
			Color c = Options.UseBackColor && !backColor.IsEmpty ? backColor : SystemColors.Window;
			cache.Graphics.FillRectangle(cache.GetSolidBrush(c), bounds);
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
		{
			DrawString(cache, text, bounds, GetForeBrush(cache), GetStringFormat());
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
		{
			DrawString(cache, text, bounds, GetForeBrush(cache), format);
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush)
		{
			DrawString(cache, text, bounds, brush, GetStringFormat());
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush, StringFormat format)
		{
			cache.Graphics.DrawString(text ?? "", Font, brush, bounds, format);
		}

		internal StringFormat GetStringFormat()
		{
			var f = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			f.FormatFlags |= StringFormatFlags.NoWrap;
			if (Options.UseTextOptions)
			{
				f.Alignment = ToAlignment(TextOptions.HAlignment);
				if (TextOptions.VAlignment != VertAlignment.Default)
					f.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
			}
			return f;
		}

		internal static StringAlignment ToAlignment(HorzAlignment a)
		{
			return a == HorzAlignment.Center ? StringAlignment.Center : a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
		}
	}

	public class SerializableAppearanceObject : AppearanceObject
	{
	}

	/// <summary>How a value is turned into display text: a .NET format string for numbers and dates.</summary>
	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";

		internal string Format(object value)
		{
			if (value == null || value is DBNull)
				return "";
			if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
			{
				if (FormatString.Contains("{"))
					return string.Format(CultureInfo.CurrentCulture, FormatString, value);
				if (value is IFormattable f)
					return f.ToString(FormatString, CultureInfo.CurrentCulture);
			}
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}

	public class ImageCollection : Component
	{
		internal List<Image> Images { get; } = new List<Image>();

		public void AddImage(Image image)
		{
			Images.Add(image);
		}
	}

	public class KeyShortcut
	{
		public KeyShortcut(Keys key)
		{
			Key = key;
		}

		internal Keys Key { get; }
	}
}

namespace DevExpress.Utils.Drawing
{
	public enum ObjectState { Normal }

	/// <summary>Graphics with reusable brushes, as handed to custom draw handlers.</summary>
	public class GraphicsCache : IDisposable
	{
		private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

		public GraphicsCache(Graphics graphics)
		{
			Graphics = graphics;
		}

		internal Graphics Graphics { get; }

		public Brush GetSolidBrush(Color color)
		{
			if (!brushes.TryGetValue(color, out var b))
				brushes[color] = b = new SolidBrush(color);
			return b;
		}

		public void Dispose()
		{
			foreach (var b in brushes.Values)
				b.Dispose();
			brushes.Clear();
		}
	}

	public class OpenCloseButtonInfoArgs
	{
		public OpenCloseButtonInfoArgs(GraphicsCache cache, Rectangle bounds, bool opened, AppearanceObject appearance, ObjectState state)
		{
			Cache = cache;
			Bounds = bounds;
			Opened = opened;
			Appearance = appearance;
			State = state;
		}

		internal GraphicsCache Cache { get; }
		internal Rectangle Bounds { get; }
		internal bool Opened { get; }
		internal AppearanceObject Appearance { get; }
		internal ObjectState State { get; }
	}

	/// <summary>Paints the plus / minus box of a group row.</summary>
	public class OpenCloseButtonPainter
	{
		/// <summary>
		/// Appearance and State are ignored here: the box is always white with a gray border and
		/// black signs, while DevExpress paints it from the skin or appearance.
		/// </summary>
		public void DrawObject(OpenCloseButtonInfoArgs e)
		{
			var g = e.Cache.Graphics;
			Rectangle r = e.Bounds;
			g.FillRectangle(Brushes.White, r);
			g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width - 1, r.Height - 1);
			int cy = r.Y + r.Height / 2, cx = r.X + r.Width / 2;
			g.DrawLine(Pens.Black, r.X + 2, cy, r.Right - 3, cy);
			if (!e.Opened)
				g.DrawLine(Pens.Black, cx, r.Y + 2, cx, r.Bottom - 3);
		}
	}
}

namespace DevExpress.Utils.Menu
{
	public class DXMenuItemImageOptions
	{
		public Image Image { get; set; }
	}

	/// <summary>One command of a popup menu; shown as a ToolStripMenuItem.</summary>
	public class DXMenuItem
	{
		public DXMenuItem(string caption, EventHandler click)
		{
			this.caption = caption;
			Click += click;
		}

		private readonly string caption;
		private event EventHandler Click;

		public bool Enabled { get; set; } = true;
		public object Tag { get; set; }
		public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();

		internal ToolStripMenuItem CreateToolStripItem()
		{
			var item = new ToolStripMenuItem(caption, ImageOptions.Image) { Enabled = Enabled };
			item.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
			return item;
		}
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat }

	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; }
		public bool UseWindowsXPTheme { get; set; }
	}

	public class DefaultLookAndFeel : Component
	{
		/// <summary>
		/// Style and UseWindowsXPTheme are stored but applied to no control here, unlike
		/// DevExpress, where the default look and feel restyles the application's controls.
		/// </summary>
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	/// <summary>Colours of the current skin; here the system colours.</summary>
	public static class DXSkinColors
	{
		public static class ForeColors
		{
			/// <summary>
			/// This is always the system text colour in this stub, while DevExpress returns the
			/// colour of the active skin.
			/// </summary>
			public static Color ControlText => SystemColors.ControlText;
		}
	}
}
