// Stands in for DevExpress.XtraEditors.Controls and .Mask (editor buttons, combo items, check list items, styles, editor events, masks).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, HotFlat }

	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Delete, OK, Plus, Minus, Redo, Undo, Combo, DropDown, Search, Clear, Separator }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum CheckStyles { Standard, Radio, UserDefined }

	/// <summary>A collection that tells its owner about every change.</summary>
	public class NotifyingCollection<T> : Collection<T>
	{
		internal event EventHandler Changed;

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items)
				Items.Add(item);
			OnChanged();
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnChanged();
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			OnChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			OnChanged();
		}

		internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
	}

	public class EditorButtonImageOptions
	{
		public Image Image { get; set; }
		public bool EnableTransparency { get; set; } = true;
	}

	public class EditorButton
	{
		public EditorButton()
			: this(ButtonPredefines.Ellipsis)
		{
		}

		public EditorButton(ButtonPredefines kind)
		{
			Kind = kind;
		}

		/// <summary>
		/// The isLeft, shortcut, the four appearances, toolTip, tag, superTip and toolTipAnchor
		/// arguments are ignored in this stub, unlike DevExpress, where they set the button's
		/// matching properties.
		/// </summary>
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions,
			KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
			SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
			: this(kind)
		{
			Caption = caption;
			Width = width;
			Enabled = enabled;
			Visible = visible;
			ImageOptions = imageOptions ?? new EditorButtonImageOptions();
		}

		/// <summary>
		/// The isLeft, imageLocation, shortcut, appearance, toolTip, tag and superTip arguments are
		/// ignored in this stub, unlike DevExpress, where they set the button's matching
		/// properties.
		/// </summary>
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
			KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
			: this(kind)
		{
			Caption = caption;
			Width = width;
			Enabled = enabled;
			Visible = visible;
			ImageOptions.Image = image;
			ImageOptions.EnableTransparency = enableImageTransparency;
		}

		internal ButtonPredefines Kind { get; }
		internal string Caption { get; } = "";
		internal int Width { get; } = -1;
		internal bool Enabled { get; } = true;
		internal bool Visible { get; } = true;
		public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
	}

	public class EditorButtonCollection : NotifyingCollection<EditorButton>
	{
	}

	/// <summary>
	/// Carries nothing in this stub, unlike DevExpress, whose arguments expose the pressed Button.
	/// </summary>
	public class ButtonPressedEventArgs : EventArgs
	{
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ComboBoxItemCollection : NotifyingCollection<object>
	{
		public void AddRange(object[] items) => AddRange((IEnumerable<object>)items);
	}

	public class ImageComboBoxItem
	{
		public ImageComboBoxItem(string description, int imageIndex)
			: this(description, description, imageIndex)
		{
		}

		public ImageComboBoxItem(string description, object value, int imageIndex)
		{
			Description = description;
			Value = value;
			ImageIndex = imageIndex;
		}

		internal string Description { get; }
		public object Value { get; }
		internal int ImageIndex { get; }

		public override string ToString() => Description;
	}

	public class ImageComboBoxItemCollection : NotifyingCollection<ImageComboBoxItem>
	{
		public void AddRange(ImageComboBoxItem[] items) => AddRange((IEnumerable<ImageComboBoxItem>)items);

		internal ImageComboBoxItem GetItem(object value)
		{
			foreach (var item in this)
				if (Equals(item.Value, value))
					return item;
			return null;
		}
	}

	public class CheckedListBoxItem
	{
		private CheckState checkState;
		internal CheckedListBoxControl Owner;

		public CheckedListBoxItem(object value)
			: this(value, false)
		{
		}

		public CheckedListBoxItem(object value, bool isChecked)
		{
			Value = value;
			checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;
		}

		public object Value { get; }

		public CheckState CheckState
		{
			get => checkState;
			set
			{
				checkState = value;
				Owner?.Invalidate();
			}
		}

		public override string ToString() => Convert.ToString(Value);
	}

	public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
	{
		private readonly CheckedListBoxControl owner;

		internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, CheckedListBoxItem item)
		{
			base.InsertItem(index, item);
			item.Owner = owner;
			owner.BaseItems.Insert(index, item);
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			owner.BaseItems.RemoveAt(index);
		}

		protected override void SetItem(int index, CheckedListBoxItem item)
		{
			base.SetItem(index, item);
			item.Owner = owner;
			owner.BaseItems[index] = item;
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			owner.BaseItems.Clear();
		}
	}

	public class ItemCheckEventArgs : EventArgs
	{
		internal ItemCheckEventArgs(int index)
		{
			Index = index;
		}

		public int Index { get; }
	}

	public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

	public class CustomDisplayTextEventArgs : EventArgs
	{
		internal CustomDisplayTextEventArgs(object value, string displayText)
		{
			Value = value;
			DisplayText = displayText;
		}

		public object Value { get; }
		public string DisplayText { get; set; }
	}

	public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
	/// <summary>
	/// Only None and RegEx exist in this stub, unlike DevExpress, which also defines numeric,
	/// date-time, simple and other mask kinds.
	/// </summary>
	public enum MaskType { None, RegEx }

	/// <summary>Input mask of a text editor; a RegEx mask must match the whole text to be accepted.</summary>
	public class MaskProperties
	{
		public MaskType MaskType { get; set; }
		public string EditMask { get; set; } = "";
		public bool UseMaskAsDisplayFormat { get; set; }

		internal bool Accepts(string text)
		{
			if (MaskType != MaskType.RegEx || string.IsNullOrEmpty(EditMask))
				return true;
			return System.Text.RegularExpressions.Regex.IsMatch(text ?? "", "^(" + EditMask + ")$");
		}
	}

	/// <summary>Named mask settings ("mask", "culture" ...); the "mask" entry is the edit mask, the others do not apply here.</summary>
	public class MaskSettings
	{
		private readonly MaskProperties mask;

		internal MaskSettings(MaskProperties mask)
		{
			this.mask = mask;
		}

		public void Set(string name, object value)
		{
			// Names other than "mask" are dropped in this stub, unlike DevExpress, which keeps
			// each named setting.
			if (name == "mask")
				mask.EditMask = Convert.ToString(value);
		}
	}
}
