/*
 * The editor holds one account at a time. The field account points at the shown entry, and each
 * switch (list selection, add, leaving the name box, test) first calls SaveDataSource to write the
 * fields back before another entry is shown. FillList rebuilds the list from source.AccountList
 * and then calls ShowAccount, which loads the fields and sets account. The testing flag turns the
 * Test button into Cancel and decides whether Report shows messages. LoadDataSource must run
 * before the list or buttons are used, since they all read source.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using qualelia.Logging;
using qualelia.Logging.Loggers;
using qualelia.Mail.Common;

namespace qualelia.Mail.Forms
{
    /// <summary>
    /// Editor of the SMTP accounts of an e-mail configuration: the list, the settings of the
    /// selected account and whether it is the default one. Test asks the host to try the selected
    /// account's server and login (TestSmtpServerCredentials, then CancelTestSmtpServerCredentials
    /// to stop); the host reports back through Report and Finished.
    /// </summary>
    public class EmailAccountsCtrl : UserControl, IQualeliaLoggerCallback
    {
        private readonly ListBox lbAccounts = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbFullName = new TextBox();
        private readonly TextBox tbAddress = new TextBox();
        private readonly TextBox tbServer = new TextBox();
        private readonly NumericUpDown numPort = new NumericUpDown { Minimum = 1, Maximum = 65535 };
        private readonly TextBox tbUser = new TextBox();
        private readonly TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox cbEnabled = new CheckBox { Text = "Enabled", AutoSize = true };
        private readonly CheckBox cbDefault = new CheckBox { Text = "Default account", AutoSize = true };
        private readonly Button btnTest = new Button { Text = "Test", Dock = DockStyle.Left };
        private readonly Button btnOpenLog = new Button { Text = "Open log", Dock = DockStyle.Right };
        private readonly TestLogBox tbStatus = new TestLogBox();
        private readonly Panel editor = new Panel { Dock = DockStyle.Fill };
        private IMailDataSource source;
        private EmailAccountSettings account;
        private bool openLogVisible = true;
        /// <summary>
        /// Set while FillList rebuilds the list, so the selection changes that this causes neither
        /// save nor reload fields.
        /// </summary>
        private bool filling;
        /// <summary>
        /// True from a started test until Finished runs; Report drops messages while it is false.
        /// </summary>
        private bool testing;

        public EmailAccountsCtrl()
        {
            Dock = DockStyle.Fill;
            var btnAdd = new Button { Text = "Add" };
            var btnRemove = new Button { Text = "Remove" };
            var listButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            listButtons.Controls.AddRange(new Control[] { btnAdd, btnRemove });
            var list = new Panel { Dock = DockStyle.Left, Width = 170 };
            list.Controls.Add(lbAccounts);
            list.Controls.Add(listButtons);
            var test = new Panel { Dock = DockStyle.Fill };
            test.Controls.AddRange(new Control[] { tbStatus, btnTest, btnOpenLog });
            editor.Controls.Add(test);
            editor.Controls.Add(MailLayout.Fields(("Name:", tbName), ("Sender name:", tbFullName), ("E-mail address:", tbAddress),
                ("SMTP server:", tbServer), ("Port:", numPort), ("User name:", tbUser), ("Password:", tbPassword), ("", cbEnabled), ("", cbDefault)));
            Controls.Add(editor);
            Controls.Add(list);
            lbAccounts.SelectedIndexChanged += (s, e) =>
            {
                if (!filling)
                {
                    SaveDataSource();
                    ShowAccount(lbAccounts.SelectedItem as EmailAccountSettings);
                }
            };
            // The name is saved and the list rebuilt so its entries are recreated after a name
            // edit; passing account keeps the same entry selected.
            tbName.Leave += (s, e) => { SaveDataSource(); FillList(account); };
            btnAdd.Click += (s, e) =>
            {
                SaveDataSource();
                // The default name counts the existing accounts: with 2 accounts the new one is
                // named "Account 3".
                var added = new EmailAccountSettings("Account " + (source.AccountList.Count + 1));
                source.AccountList.Add(added);
                FillList(added);
            };
            btnRemove.Click += (s, e) =>
            {
                // Nothing is saved here because the shown account is dropped. The first remaining
                // account is shown next, or a blank, disabled editor when none is left.
                source.AccountList.Remove(account);
                account = null;
                FillList(source.AccountList.FirstOrDefault());
            };
            btnTest.Click += OnTestClick;
            btnOpenLog.Click += (s, e) =>
            {
                // Only a file logger has a file to open; with any other logger the button does
                // nothing.
                if (qualeliaLogger.Logger is FileLogger file)
                {
                    Process.Start(file.FileName);
                }
            };
        }

        /// <summary>
        /// Whether the button that opens the program's log file is shown.
        /// </summary>
        public bool BtnOpenLogVisible
        {
            get { return openLogVisible; }
            set { openLogVisible = btnOpenLog.Visible = value; }
        }

        /// <summary>
        /// The configuration edited, as given to LoadDataSource; SaveDataSource writes the shown
        /// account into it.
        /// </summary>
        public IMailDataSource AccountSettings => source;

        public event EventHandler TestSmtpServerCredentials;

        public event EventHandler CancelTestSmtpServerCredentials;

        public void LoadDataSource(IMailDataSource dataSource)
        {
            source = dataSource;
            account = null;
            FillList(source.AccountList.FirstOrDefault());
        }

        public void SaveDataSource()
        {
            // With no account shown (an empty list, or right after LoadDataSource) nothing is
            // written.
            if (account == null)
            {
                return;
            }
            account.Name = tbName.Text;
            account.FullName = tbFullName.Text;
            account.EmailAddress = tbAddress.Text;
            account.SmtpServer = tbServer.Text;
            account.Port = (int)numPort.Value;
            account.UserName = tbUser.Text;
            account.Password = tbPassword.Text;
            account.Enabled = cbEnabled.Checked;
            // The default is kept on the source as an account GUID. Checking the box makes this
            // account the default. Unchecking it clears the default only when it was this account,
            // so another account's default stays.
            if (cbDefault.Checked)
            {
                source.DefaultAccount = account.GUID;
            }
            else if (source.DefaultAccount == account.GUID)
            {
                source.DefaultAccount = Guid.Empty;
            }
        }

        /// <summary>
        /// The account shown, as it stood when its test was started.
        /// </summary>
        public EmailAccountSettings GetConfigFromForm() => account;

        public void ClearTbStatus() => tbStatus.Clear();

        public void Report(Level level, string message, bool sameLine)
        {
            if (testing)
            {
                tbStatus.Add(level, message, sameLine);
            }
        }

        public void Finished()
        {
            // BeginInvoke posts SetTesting(false) to the control's UI thread, so Finished can be
            // called from any thread.
            BeginInvoke(new Action<bool>(SetTesting), false);
        }

        private void FillList(EmailAccountSettings select)
        {
            filling = true;
            lbAccounts.Items.Clear();
            lbAccounts.Items.AddRange(source.AccountList.ToArray());
            // Setting SelectedItem raises SelectedIndexChanged, which filling suppresses.
            // ShowAccount then runs explicitly, also when select is null and nothing is selected.
            lbAccounts.SelectedItem = select;
            filling = false;
            ShowAccount(select);
        }

        private void ShowAccount(EmailAccountSettings shown)
        {
            account = shown;
            editor.Enabled = shown != null;
            // For null, a blank settings object fills the fields and the editor is disabled; with
            // account null, SaveDataSource writes none of these values back.
            EmailAccountSettings a = shown ?? new EmailAccountSettings(string.Empty);
            tbName.Text = a.Name;
            tbFullName.Text = a.FullName;
            tbAddress.Text = a.EmailAddress;
            tbServer.Text = a.SmtpServer;
            // Clamps the stored port into 1..65535, because NumericUpDown throws on an
            // out-of-range Value; for example, a port of 0 shows as 1.
            numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, a.Port));
            tbUser.Text = a.UserName;
            tbPassword.Text = a.Password;
            cbEnabled.Checked = a.Enabled;
            // Checking shown != null keeps the box unchecked for the blank editor, whatever GUID
            // the blank settings carry.
            cbDefault.Checked = shown != null && source.DefaultAccount == a.GUID;
        }

        private void OnTestClick(object sender, EventArgs e)
        {
            // Only Finished resets testing, so the button stays as Cancel until the host calls it,
            // also after a cancel.
            if (testing)
            {
                CancelTestSmtpServerCredentials?.Invoke(this, EventArgs.Empty);
                return;
            }
            // Saving first means GetConfigFromForm returns the values now in the fields. The
            // status box is cleared and testing is set before the event is raised, so Report
            // accepts the messages sent during the test.
            SaveDataSource();
            tbStatus.Clear();
            SetTesting(true);
            TestSmtpServerCredentials?.Invoke(this, EventArgs.Empty);
        }

        private void SetTesting(bool on)
        {
            testing = on;
            btnTest.Text = on ? "Cancel" : "Test";
        }
    }
}
