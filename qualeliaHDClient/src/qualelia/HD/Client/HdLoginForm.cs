/*
 * A modal login dialog that fills its fields from an HdUserLoginInfo, lets the user edit them, and
 * copies them back only when it closes with OK. The constructor builds the layout and loads the
 * values, and OnFormClosing writes them back.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;

namespace qualelia.HD.Client
{
    /// <summary>
    /// Asks for the user name and password of a server login and writes them to the login info.
    /// </summary>
    internal class HdLoginForm : Form
    {
        /// <summary>
        /// Shared with the caller, which reads the edited values after the dialog closes; Cancel
        /// leaves them untouched.
        /// </summary>
        private readonly HdUserLoginInfo loginInfo;
        private readonly TextBox tbUser = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox tbPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly CheckBox cbWindowsUser = new CheckBox { AutoSize = true, Text = "Use the current Windows user" };
        private readonly CheckBox cbSavePassword = new CheckBox { AutoSize = true, Text = "Save password" };

        public HdLoginForm(HdUserLoginInfo loginInfo, string server)
        {
            this.loginInfo = loginInfo;
            Text = "Login " + server;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = "User", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(tbUser, 1, 0);
            layout.Controls.Add(new Label { Text = "Password", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(tbPassword, 1, 1);
            layout.Controls.Add(cbWindowsUser, 1, 2);
            layout.Controls.Add(cbSavePassword, 1, 3);
            // Setting DialogResult on the buttons closes the dialog with that result, so neither
            // button needs a click handler.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 1, 4);
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // The text boxes fill this fixed 220 pixel column, while the label column sizes to its
            // widest text.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220));
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;

            tbUser.Text = loginInfo.UserName;
            tbPassword.Text = loginInfo.Password;
            cbWindowsUser.Enabled = loginInfo.AllowCurrentWindowsUser;
            // Checked only when the Windows user is allowed, so a stored UseCurrentWindowsUser of
            // true shows unchecked when AllowCurrentWindowsUser is false.
            cbWindowsUser.Checked = loginInfo.AllowCurrentWindowsUser && loginInfo.UseCurrentWindowsUser;
            cbSavePassword.Enabled = loginInfo.AllowSavePassword;
            cbSavePassword.Checked = loginInfo.SavePassword;
            cbWindowsUser.CheckedChanged += (s, e) => tbUser.Enabled = tbPassword.Enabled = !cbWindowsUser.Checked;
            // The handler runs only on later changes, so the initial Checked value from above is
            // applied to the text boxes here once; without this they would stay enabled under a
            // checked box.
            tbUser.Enabled = tbPassword.Enabled = !cbWindowsUser.Checked;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel, Escape or the close box give a result other than OK, and the login info
            // keeps its old values.
            if (DialogResult == DialogResult.OK)
            {
                loginInfo.UserName = tbUser.Text;
                loginInfo.Password = tbPassword.Text;
                // Writes false when the box was disabled, since it then started unchecked and
                // cannot change.
                loginInfo.UseCurrentWindowsUser = cbWindowsUser.Checked;
                loginInfo.SavePassword = cbSavePassword.Checked;
            }
            base.OnFormClosing(e);
        }
    }
}
