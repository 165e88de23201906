using System;
using System.Windows.Forms;

namespace qualelia.User.Forms.Controls
{
	/// <summary>
	/// A dialog that takes a user name and a password typed twice. OK is refused while the two
	/// passwords differ; an exception from the apply step keeps the dialog open.
	/// </summary>
	internal class PasswordForm : Form
	{
		private readonly TextBox tbName = new TextBox { Width = 200 };
		private readonly PasswordEdit tbPassword = new PasswordEdit { Width = 200 };
		private readonly PasswordEdit tbConfirm = new PasswordEdit { Width = 200 };
		private readonly Action<string> apply;

		/// <param name="userName">The user whose password is set, or null to type a new user's name.</param>
		/// <param name="apply">Takes the password when OK is pressed; null when the caller takes it afterwards.</param>
		protected PasswordForm(string title, string userName, Action<string> apply)
		{
			this.apply = apply;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			table.Controls.Add(new Label { Text = "User name:", AutoSize = true });
			table.Controls.Add(tbName);
			table.Controls.Add(new Label { Text = "Password:", AutoSize = true });
			table.Controls.Add(tbPassword);
			table.Controls.Add(new Label { Text = "Confirm password:", AutoSize = true });
			table.Controls.Add(tbConfirm);

			var btOK = new Button { Text = "OK", Enabled = userName != null };
			var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			btOK.Click += btOK_Click;
			table.Controls.Add(btOK);
			table.Controls.Add(btCancel);
			Controls.Add(table);
			AcceptButton = btOK;
			CancelButton = btCancel;

			tbName.Text = userName;
			tbName.ReadOnly = userName != null;
			tbName.TextChanged += (s, e) => btOK.Enabled = UserName.Length > 0;
		}

		public string UserName => tbName.Text.Trim();

		public string Password => tbPassword.Password;

		private void btOK_Click(object sender, EventArgs e)
		{
			if (tbPassword.Password != tbConfirm.Password)
			{
				MessageBox.Show(this, "The password and its confirmation differ.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				apply?.Invoke(Password);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Asks for a new local user's name and password; the caller adds the user.
	/// </summary>
	internal class AddUserForm : PasswordForm
	{
		public AddUserForm() : base("Add user", null, null)
		{
		}
	}

	/// <summary>
	/// Sets a new password for a user through its provider.
	/// </summary>
	internal class ChangePasswordForm : PasswordForm
	{
		public ChangePasswordForm(IUser user, IUserProvider provider)
			: base("Change password", user.Name, password => provider.ChangeUserPassword(user, password))
		{
		}
	}
}
