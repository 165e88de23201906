// Stands in for DevExpress.XtraEditors.Repository: editor settings shared by standalone editors and grid columns, and the editors they create.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>
	/// This stub's CalendarView has only Default and Classic, while the DevExpress enum also has
	/// styles such as Vista and TouchUI.
	/// </summary>
	public enum CalendarView { Default, Classic }

	/// <summary>Settings and events of an editor; the sender of its events is the editor in use.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		private bool readOnly, initializing;

		public string Name { get; set; }
		public object Tag { get; set; }
		public bool AllowFocused { get; set; } = true;
		public AppearanceObject Appearance { get; } = new AppearanceObject();

		public bool ReadOnly
		{
			get => readOnly;
			set
			{
				readOnly = value;
				OnChanged();
			}
		}

		public event EventHandler EditValueChanged;
		public event EventHandler Click;
		public event EventHandler DoubleClick;

		/// <summary>Raised when a setting changes that the editors showing this item must take over.</summary>
		internal event EventHandler Changed;

		/// <summary>
		/// Calls made between BeginInit and EndInit are dropped, and EndInit then raises Changed
		/// once. In this stub, only ReadOnly, TextEditStyle, Caption, EndInit and edits to Buttons
		/// or Items call this. Other settings, such as PasswordChar, Mask or DropDownRows, reach no
		/// shown editor through Changed. DevExpress, by contrast, refreshes linked editors on its
		/// property changes in general.
		/// </summary>
		internal void OnChanged()
		{
			if (!initializing)
				Changed?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseEditValueChanged(object editor) => EditValueChanged?.Invoke(editor, EventArgs.Empty);
		internal void RaiseClick(object editor) => Click?.Invoke(editor, EventArgs.Empty);
		internal void RaiseDoubleClick(object editor) => DoubleClick?.Invoke(editor, EventArgs.Empty);

		/// <summary>The editor a grid puts over a cell being edited.</summary>
		internal virtual BaseEdit CreateEditor() => new TextEdit();

		/// <summary>Text a grid shows for <paramref name="value"/> in a cell using this editor.</summary>
		internal virtual string GetDisplayText(object value) => value == null || value is DBNull ? "" : Convert.ToString(value);

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			OnChanged();
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		private TextEditStyles textEditStyle;

		public RepositoryItemTextEdit()
		{
			MaskSettings = new MaskSettings(Mask);
		}

		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public MaskProperties Mask { get; } = new MaskProperties();
		public MaskSettings MaskSettings { get; }
		public DefaultBoolean AllowNullInput { get; set; }
		public char PasswordChar { get; set; }
		public bool UseSystemPasswordChar { get; set; }

		public string EditMask
		{
			get => Mask.EditMask;
			set => Mask.EditMask = value;
		}

		public TextEditStyles TextEditStyle
		{
			get => textEditStyle;
			set
			{
				textEditStyle = value;
				OnChanged();
			}
		}

		public event CustomDisplayTextEventHandler CustomDisplayText;

		internal override BaseEdit CreateEditor() => new TextEdit();

		internal override string GetDisplayText(object value)
		{
			string text = DisplayFormat.Format(value);
			if (CustomDisplayText != null)
			{
				var e = new CustomDisplayTextEventArgs(value, text);
				CustomDisplayText(this, e);
				text = e.DisplayText;
			}
			return text;
		}
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
		public bool WordWrap { get; set; } = true;

		internal override BaseEdit CreateEditor() => new MemoEdit();
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public RepositoryItemButtonEdit()
		{
			Buttons.Changed += (s, e) => OnChanged();
		}

		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

		public event ButtonPressedEventHandler ButtonClick;
		public event ButtonPressedEventHandler ButtonPressed;

		internal void RaiseButtonClick(object editor) => ButtonClick?.Invoke(editor, new ButtonPressedEventArgs());
		internal void RaiseButtonPressed(object editor) => ButtonPressed?.Invoke(editor, new ButtonPressedEventArgs());

		internal override BaseEdit CreateEditor() => new ButtonEdit();
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public RepositoryItemComboBox()
		{
			Items.Changed += (s, e) => OnChanged();
		}

		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public int DropDownRows { get; set; } = 7;

		internal override BaseEdit CreateEditor() => new ComboBoxEdit();
	}

	public class RepositoryItemImageComboBox : RepositoryItemComboBox
	{
		public RepositoryItemImageComboBox()
		{
			Items.Changed += (s, e) => OnChanged();
		}

		public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
		public object SmallImages { get; set; }
		public object LargeImages { get; set; }

		internal Image GetImage(int index)
		{
			if (index < 0)
				return null;
			if (SmallImages is ImageList list)
				return index < list.Images.Count ? list.Images[index] : null;
			if (SmallImages is ImageCollection collection)
				return index < collection.Images.Count ? collection.Images[index] : null;
			return null;
		}

		internal override BaseEdit CreateEditor() => new ImageComboBoxEdit();

		internal override string GetDisplayText(object value) => Items.GetItem(value)?.Description ?? base.GetDisplayText(value);
	}

	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
		public RepositoryItemDateEdit()
		{
			DisplayFormat.FormatType = FormatType.DateTime;
			DisplayFormat.FormatString = "d";
		}

		public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
		public CalendarView CalendarView { get; set; }
		public DefaultBoolean CalendarTimeEditing { get; set; }
		public bool HighlightHolidays { get; set; } = true;
		public DefaultBoolean HighlightTodayCell { get; set; }
		public DefaultBoolean ShowMonthNavigationButtons { get; set; }
		public DefaultBoolean ShowOk { get; set; }
		public DefaultBoolean VistaDisplayMode { get; set; }

		public event EventHandler BeforePopup;

		internal void RaiseBeforePopup(object editor) => BeforePopup?.Invoke(editor, EventArgs.Empty);

		internal override BaseEdit CreateEditor() => new DateEdit();
	}

	public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
	{
		internal override BaseEdit CreateEditor() => new TimeEdit();
	}

	public class RepositoryItemDateTimeOffsetEdit : RepositoryItemButtonEdit
	{
		public RepositoryItemDateTimeOffsetEdit()
		{
			DisplayFormat.FormatType = FormatType.DateTime;
		}

		/// <summary>
		/// This stub gives a DateEdit, unlike DevExpress, whose item of this type creates a
		/// DateTimeOffsetEdit.
		/// </summary>
		internal override BaseEdit CreateEditor() => new DateEdit();
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		public decimal MinValue { get; set; }
		public decimal MaxValue { get; set; }
		public bool IsFloatValue { get; set; } = true;

		internal override BaseEdit CreateEditor() => new SpinEdit();
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
	{
		public PopupContainerControl PopupControl { get; set; }
		public int PopupFormWidth { get; set; }
		public bool PopupSizeable { get; set; } = true;
		public bool ShowPopupCloseButton { get; set; } = true;

		internal override BaseEdit CreateEditor() => new PopupContainerEdit();
	}

	public class RepositoryItemColorDialogEdit : RepositoryItemButtonEdit
	{
		public PaletteColorDialog ColorDialog { get; } = new PaletteColorDialog();

		internal override BaseEdit CreateEditor() => new ColorDialogEdit();

		internal override string GetDisplayText(object value) => value is Color c ? c.Name : base.GetDisplayText(value);
	}

	/// <summary>The colour editor's dialog: its palette is offered as the dialog's custom colours.</summary>
	public class PaletteColorDialog : ColorDialog
	{
		private Color[] palette = new Color[0];

		public Color[] ColorPalette
		{
			get => palette;
			set
			{
				palette = value ?? new Color[0];
				CustomColors = Array.ConvertAll(palette, c => c.R | c.G << 8 | c.B << 16);
			}
		}
	}

	public class CheckEditImageOptions
	{
		public Image ImageChecked { get; set; }
		public Image ImageUnchecked { get; set; }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private string caption = "";

		public CheckStyles CheckStyle { get; set; }
		public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
		public Image PictureChecked { get => ImageOptions.ImageChecked; set => ImageOptions.ImageChecked = value; }
		public Image PictureUnchecked { get => ImageOptions.ImageUnchecked; set => ImageOptions.ImageUnchecked = value; }
		public bool AutoWidth { get; set; }

		public string Caption
		{
			get => caption;
			set
			{
				caption = value ?? "";
				OnChanged();
			}
		}

		public event EventHandler CheckedChanged;

		internal void RaiseCheckedChanged(object editor) => CheckedChanged?.Invoke(editor, EventArgs.Empty);

		internal override BaseEdit CreateEditor() => new CheckEdit();
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public double ZoomAccelerationFactor { get; set; } = 1d;

		internal override BaseEdit CreateEditor() => new PictureEdit();
	}
}
