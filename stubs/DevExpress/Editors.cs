// Stands in for the DevExpress.XtraEditors controls (text, button, combo, image combo, date, spin, check, popup editors, label, button, list boxes) on plain WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, MiddleCenter }

	/// <summary>
	/// Base of the editors: an EditValue shown by one inner WinForms control, settings in Properties
	/// (a repository item that a grid column can share), and the events of both.
	/// </summary>
	public abstract class BaseEdit : Control, ISupportInitialize
	{
		private RepositoryItem properties;
		private ToolTipController toolTipController;
		private object editValue;
		private bool pushing, initializing;

		public BaseEdit()
		{
			Size = new Size(100, 20);
		}

		public RepositoryItem Properties
		{
			get
			{
				if (properties == null)
					SetProperties(CreateRepositoryItem());
				return properties;
			}
		}

		internal abstract RepositoryItem CreateRepositoryItem();

		/// <summary>Makes the editor use <paramref name="item"/> as its Properties (a grid column editor).</summary>
		internal void SetProperties(RepositoryItem item)
		{
			if (properties != null)
				properties.Changed -= OnPropertiesChanged;
			properties = item;
			properties.Changed += OnPropertiesChanged;
			OnPropertiesChanged(item, EventArgs.Empty);
		}

		private void OnPropertiesChanged(object sender, EventArgs e)
		{
			if (!initializing && (IsHandleCreated || Controls.Count > 0))
				ApplyProperties();
		}

		/// <summary>Brings the inner control in line with Properties.</summary>
		internal abstract void ApplyProperties();

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			ApplyProperties();
			PushValue();
		}

		public virtual object EditValue
		{
			get => editValue;
			set
			{
				if (Equals(editValue, value))
					return;
				editValue = value;
				PushValue();
				OnEditValueChanged();
			}
		}

		/// <summary>Called by the inner control when the user changed the value.</summary>
		internal void SetValueFromUser(object value)
		{
			if (pushing || Equals(editValue, value))
				return;
			editValue = value;
			IsModified = true;
			OnEditValueChanged();
		}

		private void PushValue()
		{
			pushing = true;
			try
			{
				ShowValue(editValue);
			}
			finally
			{
				pushing = false;
			}
		}

		/// <summary>Shows <paramref name="value"/> in the inner control.</summary>
		internal abstract void ShowValue(object value);

		internal virtual void OnEditValueChanged()
		{
			EditValueChanged?.Invoke(this, EventArgs.Empty);
			Properties.RaiseEditValueChanged(this);
		}

		public event EventHandler EditValueChanged;

		public bool IsModified { get; set; }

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

		/// <summary>Puts <paramref name="inner"/> into the editor and passes its mouse events on as the editor's.</summary>
		internal void Host(Control inner)
		{
			Controls.Add(inner);
			inner.MouseMove += (s, e) => OnMouseMove(Offset(inner, e));
			inner.MouseDown += (s, e) => OnMouseDown(Offset(inner, e));
			inner.MouseUp += (s, e) => OnMouseUp(Offset(inner, e));
			inner.MouseLeave += (s, e) => OnMouseLeave(e);
			inner.Click += (s, e) => OnClick(e);
			inner.DoubleClick += (s, e) => OnDoubleClick(e);
			inner.KeyDown += (s, e) => OnKeyDown(e);
			inner.KeyPress += (s, e) => OnKeyPress(e);
			inner.Enter += (s, e) => OnEnter(e);
			inner.Leave += (s, e) => OnLeave(e);
		}

		private static MouseEventArgs Offset(Control inner, MouseEventArgs e)
		{
			return new MouseEventArgs(e.Button, e.Clicks, e.X + inner.Left, e.Y + inner.Top, e.Delta);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Properties.RaiseClick(this);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Properties.RaiseDoubleClick(this);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (Controls.Count > 0)
				Controls[0].Focus();
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			ApplyProperties();
		}
	}

	/// <summary>Text editor on a TextBox (or the control a subclass hosts), with the buttons of Properties.Buttons.</summary>
	public class TextEdit : BaseEdit
	{
		private readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
		private List<EditorButton> shownButtons = new List<EditorButton>();

		public TextEdit()
		{
			Editor = CreateEditor();
			Editor.Dock = DockStyle.Fill;
			Host(Editor);
			Controls.Add(buttonPanel);
			Editor.TextChanged += (s, e) =>
			{
				if (Editor.Focused || Editor.ContainsFocus)
					SetValueFromUser(ParseText(Editor.Text));
				OnTextChanged(e);
			};
		}

		internal Control Editor { get; }

		internal virtual Control CreateEditor() => new TextBox();

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

		public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

		public override string Text
		{
			get => Editor?.Text ?? base.Text;
			set
			{
				if (Editor == null)
					base.Text = value;
				else
					EditValue = value;
			}
		}

		/// <summary>Keeps the type of the value being edited when the typed text converts to it.</summary>
		internal virtual object ParseText(string text)
		{
			object old = EditValue;
			if (old != null && !(old is string))
			{
				var converter = TypeDescriptor.GetConverter(old.GetType());
				if (converter.CanConvertFrom(typeof(string)) && converter.IsValid(text))
					return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
			}
			return text;
		}

		internal override void ShowValue(object value)
		{
			Editor.Text = Editor.Focused ? Properties.EditFormat.Format(value) : Properties.DisplayFormat.Format(value);
		}

		internal override void ApplyProperties()
		{
			var p = Properties;
			if (Editor is TextBox box)
			{
				box.ReadOnly = p.ReadOnly || p.TextEditStyle == TextEditStyles.DisableTextEditor;
				box.Visible = p.TextEditStyle != TextEditStyles.HideTextEditor;
				box.UseSystemPasswordChar = p.UseSystemPasswordChar;
				box.PasswordChar = p.PasswordChar;
				box.TextAlign = p.Appearance.Options.UseTextOptions && p.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right
					: p.Appearance.Options.UseTextOptions && p.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			}
			if (p.Appearance.Options.UseFont)
				Editor.Font = p.Appearance.Font;
			// Extra buttons appear only when the inner control is a TextBox, so DateEdit, SpinEdit
			// and the combo editors show none of Properties.Buttons, unlike DevExpress, which
			// draws the Buttons collection beside the text of any button editor.
			var buttons = p is RepositoryItemButtonEdit be && Editor is TextBox ? be.Buttons.Where(b => b.Visible).ToList() : new List<EditorButton>();
			if (!buttons.SequenceEqual(shownButtons))
			{
				shownButtons = buttons;
				buttonPanel.Controls.Clear();
				int x = 0;
				foreach (var b in buttons)
				{
					var button = new Button { Text = b.Caption, Image = b.ImageOptions.Image, Enabled = b.Enabled, Width = b.Width > 0 ? b.Width : 20, Dock = DockStyle.Left, FlatStyle = FlatStyle.System, TabStop = false };
					// A button without caption or image gets a text glyph: a down arrow for Combo
					// and DropDown, a cross for Delete and an ellipsis for every other kind, such
					// as Plus or Minus, where DevExpress draws a glyph of its own for each kind.
					if (string.IsNullOrEmpty(b.Caption) && b.ImageOptions.Image == null)
						button.Text = b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown ? "\u25BC" : b.Kind == ButtonPredefines.Delete ? "\u2715" : "\u2026";
					var editorButton = b;
					button.MouseDown += (s, e) => ((RepositoryItemButtonEdit)Properties).RaiseButtonPressed(this);
					button.Click += (s, e) => OnButtonClick(editorButton);
					buttonPanel.Controls.Add(button);
					button.BringToFront();
					x += button.Width;
				}
				buttonPanel.Width = x;
				if (p.TextEditStyle == TextEditStyles.HideTextEditor && buttons.Count > 0)
				{
					buttonPanel.Dock = DockStyle.Fill;
					foreach (Control c in buttonPanel.Controls)
						c.Dock = buttons.Count == 1 ? DockStyle.Fill : DockStyle.Left;
				}
			}
		}

		internal virtual void OnButtonClick(EditorButton button)
		{
			((RepositoryItemButtonEdit)Properties).RaiseButtonClick(this);
		}
	}

	/// <summary>Multi-line text editor, used for memo cells of a grid.</summary>
	internal class MemoEdit : TextEdit
	{
		internal override Control CreateEditor() => new TextBox { Multiline = true, AcceptsReturn = true };

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

		internal override void ApplyProperties()
		{
			base.ApplyProperties();
			if (Editor is TextBox box && Properties is RepositoryItemMemoEdit memo)
			{
				box.ScrollBars = memo.ScrollBars;
				box.WordWrap = memo.WordWrap;
			}
		}
	}

	public class ButtonEdit : TextEdit
	{
		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

		public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
	}

	/// <summary>Drop-down list editor on a ComboBox; EditValue is the selected item (or the typed text).</summary>
	public class ComboBoxEdit : ButtonEdit
	{
		private bool filling;

		public ComboBoxEdit()
		{
			Combo.SelectedIndexChanged += (s, e) =>
			{
				if (filling)
					return;
				SetValueFromUser(ItemValue(Combo.SelectedItem));
				OnSelectedIndexChanged(EventArgs.Empty);
			};
			Combo.DropDown += (s, e) => BeforePopup?.Invoke(this, EventArgs.Empty);
		}

		internal ComboBox Combo => (ComboBox)Editor;

		internal override Control CreateEditor() => new ComboBox { IntegralHeight = false };

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();

		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;
		public event EventHandler BeforePopup;

		internal virtual void OnSelectedIndexChanged(EventArgs e)
		{
			SelectedIndexChanged?.Invoke(this, e);
			SelectedValueChanged?.Invoke(this, e);
		}

		public int SelectedIndex
		{
			get => Combo.SelectedIndex;
			set
			{
				if (value < -1 || value >= Combo.Items.Count)
					value = -1;
				if (Combo.SelectedIndex == value)
					return;
				Combo.SelectedIndex = value;
				if (filling)
					return;
				EditValue = ItemValue(Combo.SelectedItem);
				OnSelectedIndexChanged(EventArgs.Empty);
			}
		}

		public object SelectedItem
		{
			get => Combo.SelectedItem;
			set => SelectedIndex = Combo.Items.IndexOf(value);
		}

		internal virtual object ItemValue(object item) => item;

		internal virtual int IndexOfValue(object value)
		{
			for (int i = 0; i < Combo.Items.Count; i++)
				if (Equals(Combo.Items[i], value) || Equals(Convert.ToString(Combo.Items[i]), value as string))
					return i;
			return -1;
		}

		public void ShowPopup()
		{
			if (Combo.Items.Count > 0 && Combo.IsHandleCreated)
				Combo.DroppedDown = true;
		}

		internal override void ShowValue(object value)
		{
			int i = IndexOfValue(value);
			if (i >= 0 || Combo.DropDownStyle == ComboBoxStyle.DropDownList)
				Combo.SelectedIndex = i;
			else
				Combo.Text = Properties.DisplayFormat.Format(value);
		}

		internal override void ApplyProperties()
		{
			var p = Properties;
			Combo.DropDownStyle = p.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			Combo.MaxDropDownItems = Math.Max(1, Math.Min(100, p.DropDownRows));
			if (p.Appearance.Options.UseFont)
				Combo.Font = p.Appearance.Font;
			var items = GetItems().ToArray();
			if (!items.SequenceEqual(Combo.Items.Cast<object>()))
			{
				filling = true;
				try
				{
					Combo.Items.Clear();
					Combo.Items.AddRange(items);
					int i = IndexOfValue(EditValue);
					if (i >= 0)
						Combo.SelectedIndex = i;
				}
				finally
				{
					filling = false;
				}
			}
			Combo.Enabled = !p.ReadOnly;
		}

		internal virtual IEnumerable<object> GetItems() => Properties.Items.Cast<object>();
	}

	/// <summary>Combo of ImageComboBoxItems drawn with their images; EditValue is the Value of the selected item.</summary>
	public class ImageComboBoxEdit : ComboBoxEdit
	{
		public ImageComboBoxEdit()
		{
			Combo.DrawMode = DrawMode.OwnerDrawFixed;
			Combo.DrawItem += DrawComboItem;
		}

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();

		public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

		internal override IEnumerable<object> GetItems() => Properties.Items.Cast<object>();

		internal override object ItemValue(object item) => (item as ImageComboBoxItem)?.Value;

		internal override int IndexOfValue(object value)
		{
			for (int i = 0; i < Combo.Items.Count; i++)
				if (Combo.Items[i] is ImageComboBoxItem item && Equals(item.Value, value))
					return i;
			return -1;
		}

		internal override void ApplyProperties()
		{
			base.ApplyProperties();
			Combo.DropDownStyle = ComboBoxStyle.DropDownList;
			var images = Properties.SmallImages as ImageList;
			if (images != null)
				Combo.ItemHeight = Math.Max(Combo.Font.Height, images.ImageSize.Height) + 2;
		}

		private void DrawComboItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && Combo.Items[e.Index] is ImageComboBoxItem item)
			{
				int x = e.Bounds.X + 1;
				var image = Properties.GetImage(item.ImageIndex);
				if (image != null)
				{
					e.Graphics.DrawImage(image, x, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
					x += image.Width + 3;
				}
				TextRenderer.DrawText(e.Graphics, item.Description, e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
			e.DrawFocusRectangle();
		}
	}

	/// <summary>Date editor on a DateTimePicker; EditValue is a DateTime (or null).</summary>
	public class DateEdit : ButtonEdit
	{
		public DateEdit()
		{
			Picker.ValueChanged += (s, e) => SetValueFromUser(Picker.Value);
			Picker.DropDown += (s, e) => (base.Properties as RepositoryItemDateEdit)?.RaiseBeforePopup(this);
		}

		private DateTimePicker Picker => (DateTimePicker)Editor;

		internal override Control CreateEditor() => new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern };

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();

		private RepositoryItemTextEdit Settings => (RepositoryItemTextEdit)base.Properties;

		internal override void ShowValue(object value)
		{
			// A null, or a date outside the picker's range, leaves the last date shown, because a
			// DateTimePicker always holds a date, whereas DevExpress shows an empty box for a null
			// EditValue.
			if (value is DateTime d && d >= Picker.MinDate && d <= Picker.MaxDate)
				Picker.Value = d;
			else if (value is DateTimeOffset o)
				Picker.Value = o.LocalDateTime;
		}

		internal override void ApplyProperties()
		{
			base.ApplyProperties();
			string format = !string.IsNullOrEmpty(Settings.EditFormat.FormatString) ? Settings.EditFormat.FormatString
				: !string.IsNullOrEmpty(Settings.Mask.EditMask) ? Settings.Mask.EditMask : Settings.DisplayFormat.FormatString;
			// One-letter standard formats such as "d" are skipped, since CustomFormat would read
			// the letter as a custom pattern (a lone "d" showing the day number), whereas
			// DevExpress applies them as standard .NET date formats.
			if (!string.IsNullOrEmpty(format) && format.Length > 1)
				Picker.CustomFormat = format;
			Picker.Enabled = !Settings.ReadOnly;
		}
	}

	/// <summary>Time editor (a DateTimePicker with up/down), used for time cells of a grid.</summary>
	internal class TimeEdit : DateEdit
	{
		/// <summary>
		/// Format stays Time, so the CustomFormat that DateEdit.ApplyProperties copies from the
		/// edit format, mask or display format is never used and the picker shows the system long
		/// time pattern, unlike DevExpress, whose TimeEdit follows its mask.
		/// </summary>
		internal override Control CreateEditor() => new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemTimeEdit();
	}

	/// <summary>Number editor on a NumericUpDown; EditValue and Value are decimals.</summary>
	public class SpinEdit : ButtonEdit
	{
		public SpinEdit()
		{
			Spin.ValueChanged += (s, e) => SetValueFromUser(Spin.Value);
			EditValue = 0m;
		}

		private NumericUpDown Spin => (NumericUpDown)Editor;

		internal override Control CreateEditor() => new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();

		public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

		public decimal Value
		{
			get => EditValue == null ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture);
			set => EditValue = value;
		}

		internal override void ShowValue(object value)
		{
			decimal d = value == null ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
			Spin.Value = Math.Max(Spin.Minimum, Math.Min(Spin.Maximum, d));
		}

		internal override void ApplyProperties()
		{
			var p = Properties;
			bool limited = p.MinValue != 0m || p.MaxValue != 0m;
			Spin.Minimum = limited ? p.MinValue : decimal.MinValue;
			Spin.Maximum = limited ? p.MaxValue : decimal.MaxValue;
			// Float values always get two decimal places, whatever the mask or format of
			// Properties, whereas DevExpress's SpinEdit shows and edits the value by its mask.
			Spin.DecimalPlaces = p.IsFloatValue ? 2 : 0;
			Spin.ReadOnly = p.ReadOnly;
			Spin.TextAlign = p.Appearance.Options.UseTextOptions && p.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
			ShowValue(EditValue);
		}
	}

	/// <summary>Check box editor; EditValue is the Checked state.</summary>
	public class CheckEdit : BaseEdit
	{
		private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, AutoEllipsis = true };

		public CheckEdit()
		{
			Host(box);
			box.CheckStateChanged += (s, e) => SetValueFromUser(box.Checked);
			box.CheckedChanged += (s, e) =>
			{
				CheckedChanged?.Invoke(this, EventArgs.Empty);
				Properties.RaiseCheckedChanged(this);
			};
			EditValue = false;
		}

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

		public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

		public event EventHandler CheckedChanged;

		public bool Checked
		{
			get => box.Checked;
			set => EditValue = value;
		}

		public override string Text
		{
			get => Properties.Caption;
			set => Properties.Caption = value;
		}

		internal override void ShowValue(object value)
		{
			// Only a boolean true checks the box; any other value, null included, unchecks it,
			// unlike DevExpress, which compares the value with Properties.ValueChecked and
			// ValueUnchecked and can show a grayed state.
			box.Checked = value is bool b && b;
		}

		internal override void ApplyProperties()
		{
			box.Text = Properties.Caption;
			box.AutoCheck = !Properties.ReadOnly;
			if (Properties.Appearance.Options.UseFont)
				box.Font = Properties.Appearance.Font;
		}
	}

	/// <summary>Text box with a drop button that shows Properties.PopupControl below the editor.</summary>
	public class PopupContainerEdit : ButtonEdit
	{
		private ToolStripDropDown dropDown;

		public PopupContainerEdit()
		{
			Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
			Editor.Click += (s, e) =>
			{
				if (Properties.TextEditStyle != TextEditStyles.Standard)
					ShowPopup();
			};
		}

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();

		public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;

		internal override void OnButtonClick(EditorButton button)
		{
			base.OnButtonClick(button);
			ShowPopup();
		}

		public void ShowPopup()
		{
			var popup = Properties.PopupControl;
			if (popup == null || !Enabled)
				return;
			ClosePopup();
			popup.Width = Properties.PopupFormWidth > 0 ? Properties.PopupFormWidth : Math.Max(popup.Width, Width);
			popup.Visible = true;
			var host = new ToolStripControlHost(popup) { AutoSize = false, Size = popup.Size, Margin = Padding.Empty, Padding = Padding.Empty };
			dropDown = new ToolStripDropDown { Padding = Padding.Empty };
			dropDown.Items.Add(host);
			// Closing only hides the popup control again and raises no event asking for a result
			// value or telling that the popup closed, unlike DevExpress, which raises
			// QueryResultValue and Closed.
			dropDown.Closed += (s, e) =>
			{
				dropDown.Items.Clear();
				popup.Visible = false;
			};
			dropDown.Show(this, new Point(0, Height));
		}

		private void ClosePopup()
		{
			dropDown?.Close();
			dropDown = null;
		}
	}

	/// <summary>Holds the controls that a PopupContainerEdit drops down.</summary>
	public class PopupContainerControl : Panel
	{
		public PopupContainerControl()
		{
			Visible = false;
			BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}
	}

	/// <summary>Picture editor on a PictureBox, used for image cells of a grid.</summary>
	internal class PictureEdit : BaseEdit
	{
		private readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

		public PictureEdit()
		{
			Host(box);
		}

		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();

		internal override void ShowValue(object value)
		{
			box.Image = value as Image;
		}

		internal override void ApplyProperties()
		{
			box.BackColor = Properties.Appearance.Options.UseBackColor ? Properties.Appearance.BackColor : SystemColors.Window;
		}
	}

	/// <summary>Colour editor, used for colour cells of a grid: the button opens a ColorDialog.</summary>
	internal class ColorDialogEdit : ButtonEdit
	{
		internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemColorDialogEdit();

		internal override void ShowValue(object value)
		{
			Editor.BackColor = value is Color c && !c.IsEmpty ? c : SystemColors.Window;
			Editor.Text = value is Color col ? col.Name : "";
		}

		internal override void OnButtonClick(EditorButton button)
		{
			base.OnButtonClick(button);
			var dialog = ((RepositoryItemColorDialogEdit)Properties).ColorDialog;
			if (EditValue is Color c)
				dialog.Color = c;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				SetValueFromUser(dialog.Color);
		}
	}

	public class LabelControl : Label
	{
		public LabelControl()
		{
			AutoSize = true;
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();

		public new BorderStyles BorderStyle
		{
			get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple;
			// Every style other than NoBorder and Default becomes a single line border here,
			// whereas DevExpress draws each style, such as Style3D or HotFlat, in its own way.
			set => base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
		}

		public override Font Font
		{
			get => Appearance.Options.UseFont ? Appearance.Font : base.Font;
			set => base.Font = value;
		}

		public override Color ForeColor
		{
			get => Appearance.Options.UseForeColor ? Appearance.ForeColor : base.ForeColor;
			set => base.ForeColor = value;
		}

		public override Color BackColor
		{
			get => Appearance.Options.UseBackColor ? Appearance.BackColor : base.BackColor;
			set => base.BackColor = value;
		}

		public override ContentAlignment TextAlign
		{
			get
			{
				if (!Appearance.Options.UseTextOptions)
					return base.TextAlign;
				var h = Appearance.TextOptions.HAlignment;
				var v = Appearance.TextOptions.VAlignment;
				int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
				int row = v == VertAlignment.Center ? 1 : 0;
				// Vertical Far and Default both give the top row here, unlike DevExpress, where
				// Far puts the text at the bottom. For example, Center and Center give 1 << (1 * 4
				// + 1) = 32, MiddleCenter, and Far with Near gives 1 << 2 = 4, TopRight.
				return (ContentAlignment)(1 << (row * 4 + col));
			}
			set => base.TextAlign = value;
		}
	}

	public class SimpleButtonImageOptions
	{
		private readonly Button owner;

		internal SimpleButtonImageOptions(Button owner)
		{
			this.owner = owner;
		}

		public ImageLocation Location
		{
			get => owner.ImageAlign == ContentAlignment.MiddleCenter && owner.TextImageRelation == TextImageRelation.Overlay ? ImageLocation.MiddleCenter : ImageLocation.Default;
			set
			{
				owner.ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
				owner.TextImageRelation = value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
			}
		}
	}

	public class SimpleButton : Button
	{
		private ToolTipController toolTipController;

		public SimpleButton()
		{
			ImageOptions = new SimpleButtonImageOptions(this);
			TextImageRelation = TextImageRelation.ImageBeforeText;
		}

		public SimpleButtonImageOptions ImageOptions { get; }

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
	}

	public class ListBoxControl : ListBox, ISupportInitialize
	{
		public void BeginInit() => BeginUpdate();

		public void EndInit() => EndUpdate();
	}

	public class ListBoxDrawItemEventArgs : EventArgs
	{
		internal ListBoxDrawItemEventArgs(AppearanceObject appearance)
		{
			Appearance = appearance;
		}

		public AppearanceObject Appearance { get; }
	}

	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

	/// <summary>List box whose CheckedListBoxItems carry a check box; a click on the box (or anywhere with CheckOnClick) toggles it.</summary>
	public class CheckedListBoxControl : ListBox, ISupportInitialize
	{
		public CheckedListBoxControl()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			ItemHeight = Math.Max(Font.Height, 16) + 2;
			Items = new CheckedListBoxItemCollection(this);
		}

		public new CheckedListBoxItemCollection Items { get; }

		internal ObjectCollection BaseItems => base.Items;

		public bool CheckOnClick { get; set; }

		public new event ListBoxDrawItemEventHandler DrawItem;
		public event Controls.ItemCheckEventHandler ItemCheck;

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			var item = Items[e.Index];
			var appearance = new AppearanceObject();
			bool selected = (e.State & DrawItemState.Selected) != 0;
			appearance.BackColor = selected ? SystemColors.Highlight : BackColor;
			appearance.ForeColor = selected ? SystemColors.HighlightText : ForeColor;
			// The handler can only recolour the item through Appearance before the stub draws it
			// itself, unlike DevExpress, whose event arguments carry the graphics and bounds so
			// the handler can draw the item and set Handled.
			DrawItem?.Invoke(this, new ListBoxDrawItemEventArgs(appearance));
			using (var back = new SolidBrush(appearance.BackColor))
				e.Graphics.FillRectangle(back, e.Bounds);
			var glyph = new Point(e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - 13) / 2);
			var state = item.CheckState == CheckState.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal
				: item.CheckState == CheckState.Indeterminate ? System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
			CheckBoxRenderer.DrawCheckBox(e.Graphics, glyph, state);
			var textBounds = new Rectangle(e.Bounds.X + 17, e.Bounds.Y, e.Bounds.Width - 17, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, item.ToString(), Font, textBounds, appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			int index = IndexFromPoint(e.Location);
			if (index < 0 || index >= Items.Count)
				return;
			var bounds = GetItemRectangle(index);
			if (CheckOnClick || e.X - bounds.X < 17)
				Toggle(index);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.KeyChar == ' ' && SelectedIndex >= 0)
				Toggle(SelectedIndex);
		}

		private void Toggle(int index)
		{
			var item = Items[index];
			item.CheckState = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
			ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(index));
		}

		public void BeginInit() => BeginUpdate();

		public void EndInit() => EndUpdate();
	}
}
