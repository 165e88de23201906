using System;
using System.Windows.Forms;

namespace qualelia.User.Forms.Controls
{
	/// <summary>
	/// A text box that hides the password typed into it. ReplaceControl puts it in the place of a
	/// placeholder that the designer laid out.
	/// </summary>
	public class PasswordEdit : TextBox
	{
		public event EventHandler PasswordChanged;

		public PasswordEdit()
		{
			UseSystemPasswordChar = true;
		}

		public string Password
		{
			get { return Text; }
			set { Text = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			PasswordChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Takes the placeholder's bounds, docking, tab order and place among its siblings, and
		/// removes the placeholder from its parent.
		/// </summary>
		public static PasswordEdit ReplaceControl(Control placeholder)
		{
			var edit = new PasswordEdit
			{
				Name = placeholder.Name,
				Bounds = placeholder.Bounds,
				Anchor = placeholder.Anchor,
				Dock = placeholder.Dock,
				TabIndex = placeholder.TabIndex,
				Enabled = placeholder.Enabled
			};

			var parent = placeholder.Parent;
			if (parent != null)
			{
				int index = parent.Controls.GetChildIndex(placeholder);
				parent.Controls.Add(edit);
				parent.Controls.SetChildIndex(edit, index);
				parent.Controls.Remove(placeholder);
			}
			return edit;
		}
	}
}
