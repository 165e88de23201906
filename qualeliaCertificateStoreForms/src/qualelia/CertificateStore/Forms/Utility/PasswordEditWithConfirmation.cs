using System;
using System.Drawing;
using System.Windows.Forms;

namespace qualelia.CertificateStore.Forms.Utility
{
	/// <summary>
	/// Shows a password hidden; its button (or Edit) opens a dialog where the new password is typed
	/// twice. The dialog closes only when both agree and ValidatePasswordEvent accepts the password.
	/// </summary>
	internal class PasswordEditWithConfirmation : UserControl
	{
		private readonly TextBox tbShown = new TextBox { ReadOnly = true, UseSystemPasswordChar = true, Dock = DockStyle.Fill };
		private readonly Button btEdit = new Button { Text = "...", Width = 28, Dock = DockStyle.Right };
		private readonly ToolTip toolTip = new ToolTip();
		private string password = "";
		private string tooltip;

		public event ValidatePasswordDelegate ValidatePasswordEvent;

		public PasswordEditWithConfirmation()
		{
			Height = tbShown.Height;
			Controls.Add(tbShown);
			Controls.Add(btEdit);
			btEdit.Click += (s, e) => Edit();
		}

		public string Password
		{
			get { return password; }
			set
			{
				password = value ?? "";
				tbShown.Text = password;
			}
		}

		public bool ReadOnly
		{
			get { return !btEdit.Enabled; }
			set { btEdit.Enabled = !value; }
		}

		public string Tooltip
		{
			get { return tooltip; }
			set
			{
				tooltip = value;
				toolTip.SetToolTip(tbShown, value);
			}
		}

		/// <summary>
		/// Asks for a new password; Cancel keeps the old one.
		/// </summary>
		public void Edit()
		{
			if (ReadOnly)
				return;

			using (var dlg = new Form { Text = Tooltip ?? "Password", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
			{
				var tbNew = new TextBox { UseSystemPasswordChar = true, Width = 200 };
				var tbConfirm = new TextBox { UseSystemPasswordChar = true, Width = 200 };
				var btOk = new Button { Text = "OK" };
				var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
				table.Controls.Add(new Label { Text = "Password:", AutoSize = true });
				table.Controls.Add(tbNew);
				table.Controls.Add(new Label { Text = "Confirm password:", AutoSize = true });
				table.Controls.Add(tbConfirm);
				table.Controls.Add(btOk);
				table.Controls.Add(btCancel);
				dlg.Controls.Add(table);
				dlg.AcceptButton = btOk;
				dlg.CancelButton = btCancel;
				btOk.Click += (s, e) =>
				{
					if (Accept(tbNew.Text, tbConfirm.Text, out string error))
						dlg.DialogResult = DialogResult.OK;
					else
						MessageBox.Show(dlg, error, dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				};

				if (dlg.ShowDialog(this) == DialogResult.OK)
					Password = tbNew.Text;
			}
		}

		/// <summary>
		/// A password is taken when it equals its confirmation and the validator, if any, accepts it.
		/// </summary>
		internal bool Accept(string newPassword, string confirmation, out string error)
		{
			if (newPassword != confirmation)
			{
				error = "The password and its confirmation differ.";
				return false;
			}

			error = null;
			return ValidatePasswordEvent == null || ValidatePasswordEvent(this, newPassword, out error);
		}
	}
}
