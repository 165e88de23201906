/*
 * An owner-drawn combo box that paints each row as an optional image from its image list, followed
 * by text shifted right by the list's image width. Rows that are hdstatcm objects supply their own
 * image index, bold flag and text color. Other rows are painted from ToString. A bold font is
 * cached and reused until the item font's name or size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
	public partial class ImageComboBox : ComboBox
	{
		private ImageList _imageList = new ImageList();

		public ImageComboBox()
		{
			// OwnerDrawFixed gives every row the same height and routes all painting through the
			// OnDrawItem override.
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		protected override void Dispose(bool disposing)
		{
			// Clean up any resources being used.
			if (disposing)
			{
				// Both cached GDI objects belong to this control, so they are released and nulled
				// here.
				if (_sb != null)
				{
					_sb.Dispose();
					_sb = null;
				}
				if (_boldFont != null)
				{
					_boldFont.Dispose();
					_boldFont = null;
				}
			}
			base.Dispose(disposing);
		}

		public ImageList hdstatd
		{
			get { return _imageList; }
			set { _imageList = value; }
		}

		/// <summary>
		/// Reuses the cached bold font while the name and point size match. Otherwise it disposes
		/// the old font and creates a new one. For example, repeated 8pt Tahoma draws share one
		/// Font, while a switch to 9pt replaces it. Callers must not dispose the returned font.
		/// </summary>
		private Font GetBoldFont(Font font)
		{
			if (_boldFont != null && _boldFont.Name == font.Name && _boldFont.SizeInPoints == font.SizeInPoints)
				return _boldFont;
			
			if (_boldFont != null)
				_boldFont.Dispose();

			_boldFont = new Font(font, FontStyle.Bold);
			return _boldFont;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			// A negative index means no list item is being drawn, so the control's own Text is
			// painted in the edit area.
			if (e.Index < 0)
			{
				// text area for the editor
				TextRenderer.DrawText(e.Graphics, Text, e.Font, new Point(e.Bounds.Left + _imageList.ImageSize.Width, e.Bounds.Top), e.ForeColor);
			}
			else if (Items[e.Index] is hdstatcm item)
			{
				// Transparent is the "not set" marker, which is also the hdstatcm default. In that
				// case the event's fore color is used, and it follows the selection highlight.
				Color textColor = item.TextColor != Color.FromKnownColor(KnownColor.Transparent) ? item.TextColor : e.ForeColor;
				Font font = item.Bold ? GetBoldFont(e.Font) : e.Font;

				// The text offset below applies even when no image is drawn, so the text stays
				// aligned across rows.
				if (item.ImageIndex >= 0)
				{
					// draw image
					_imageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
				}

				TextRenderer.DrawText(e.Graphics, item.Text, font, new Point(e.Bounds.Left + _imageList.ImageSize.Width, e.Bounds.Top), textColor);
			}
			else
			{
				// text
				TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(e.Bounds.Left + _imageList.ImageSize.Width, e.Bounds.Top), e.ForeColor);
			}
			base.OnDrawItem(e);
		}
	}

	/// <summary>
	/// A plain data holder for one combo row. ToString returns the text, so non-image rows and
	/// other list consumers show the same string.
	/// </summary>
	public class hdstatcm
	{
		protected bool _bold;
		protected object _tag;
		protected string _text;
		protected Color _textColor = Color.FromKnownColor(KnownColor.Transparent);
		/// <summary>
		/// -1 means no image is drawn for this row.
		/// </summary>
		protected int _imageIndex = -1;

		public hdstatcm()
		{
		}

		public hdstatcm(string text)
		{
			_text = text;
		}

		public hdstatcm(string text, int imageindex)
		{
			_text = text;
			_imageIndex = imageindex;
		}

		public hdstatcm(string text, int imageindex, bool bold)
		{
			_text = text;
			_imageIndex = imageindex;
			_bold = bold;
		}

		public hdstatcm(string text, int imageindex, bool bold, Color textColor)
		{
			_text = text;
			_imageIndex = imageindex;
			_bold = bold;
			_textColor = textColor;
		}

		public hdstatcm(string text, int imageindex, bool bold, Color textColor, object tag)
		{
			_text = text;
			_imageIndex = imageindex;
			_bold = bold;
			_textColor = textColor;
			_tag = tag;
		}

		public Color TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		public int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}

		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}

		public object hdstati
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public override string ToString()
		{
			return _text;
		}
	}
}
