using System;
using System.Linq;
using System.Windows.Forms;
using qualelia.Logging;
using qualelia.Mail.Common;

namespace qualelia.Mail.Forms
{
    /// <summary>
    /// Editor of one e-mail message: account, trigger (a control of the host, SetTriggerSignalTree),
    /// addresses, subject, body and attachments. A field is put in as "[NAME]" at the cursor of the
    /// text last edited, by a double click in a field list or by dragging it onto a text. Send test
    /// asks the host to send the message once (SendTestEmail); the host reports back through
    /// Report and Finished.
    /// </summary>
    public class EmailMsgCtrl : UserControl, IQualeliaLoggerCallback
    {
        private readonly ComboBox cbAccount = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Panel triggerHost = new Panel();
        private readonly TextBox tbTo = new TextBox();
        private readonly TextBox tbCc = new TextBox();
        private readonly TextBox tbBcc = new TextBox();
        private readonly TextBox tbSubject = new TextBox();
        private readonly TextBox tbAttachment = new TextBox();
        private readonly TextBox tbBody = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly ListBox lbFields = new ListBox { Dock = DockStyle.Right, Width = 150, IntegralHeight = false };
        private readonly Button btnTest = new Button { Text = "Send test e-mail", Dock = DockStyle.Left, Width = 110 };
        private readonly TestLogBox tbLog = new TestLogBox();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly TableLayoutPanel fields;
        private Action<string> setTrigger;
        private Func<string> getTrigger;
        private TextBox lastText;
        private bool showFields = true;
        private bool testing;

        public EmailMsgCtrl()
        {
            Dock = DockStyle.Fill;
            fields = MailLayout.Fields(("Account:", cbAccount), ("Trigger:", triggerHost), ("To:", tbTo), ("Cc:", tbCc), ("Bcc:", tbBcc),
                ("Subject:", tbSubject), ("Attachments:", tbAttachment));
            var test = new Panel { Dock = DockStyle.Bottom, Height = 90 };
            test.Controls.Add(tbLog);
            test.Controls.Add(btnTest);
            Controls.Add(tbBody);
            Controls.Add(lbFields);
            Controls.Add(fields);
            Controls.Add(test);
            lastText = tbBody;
            foreach (TextBox box in new[] { tbTo, tbCc, tbBcc, tbSubject, tbAttachment, tbBody })
            {
                box.AllowDrop = true;
                box.Enter += (s, e) => lastText = box;
                box.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(EmailFieldDragObject)) ? DragDropEffects.Copy : DragDropEffects.None;
                box.DragDrop += (s, e) =>
                {
                    lastText = box;
                    InsertField(((EmailFieldDragObject)e.Data.GetData(typeof(EmailFieldDragObject))).Field);
                };
            }
            lbFields.DoubleClick += (s, e) => InsertField(lbFields.SelectedItem as EmailFieldConfig);
            btnTest.Click += OnTestClick;
            Enabled = false;
        }

        /// <summary>
        /// Whether the fields of the configuration are listed beside the body.
        /// </summary>
        public bool ShowFields
        {
            get { return showFields; }
            set { showFields = lbFields.Visible = value; }
        }

        /// <summary>
        /// Set when the user stops the test running: its further reports are not shown.
        /// </summary>
        public bool Abort { get; set; }

        public Action<IQualeliaLoggerCallback> SendTestEmail { get; set; }

        /// <summary>
        /// The message shown, null when none; SaveData writes the editor into it.
        /// </summary>
        public EmailMessageSettings MessageSettings { get; private set; }

        public void SetBodyCue(string cue) => toolTip.SetToolTip(tbBody, cue);

        /// <summary>
        /// The subject that stands for an empty one.
        /// </summary>
        public void SetDefaultSubject(string subject) => toolTip.SetToolTip(tbSubject, subject);

        public void SetSubject(string subject) => tbSubject.Text = subject;

        public void HideAttachment()
        {
            tbAttachment.Visible = false;
            fields.Controls[fields.Controls.IndexOf(tbAttachment) - 1].Visible = false;
        }

        /// <summary>
        /// Shows the host's trigger control in the trigger row; the trigger of a message is read
        /// and set through it.
        /// </summary>
        public void SetTriggerSignalTree(Control trigger, Action<string> set, Func<string> get)
        {
            triggerHost.Height = trigger.Height;
            trigger.Dock = DockStyle.Fill;
            triggerHost.Controls.Add(trigger);
            setTrigger = set;
            getTrigger = get;
        }

        public void SetEmailFieldsTree(IEmailFieldsTreeCtrl tree)
        {
            tree.FieldDoubleClick += (s, e) => InsertField(s as EmailFieldConfig);
        }

        /// <summary>
        /// Shows the message, with the accounts and fields of the configuration. A message without
        /// an account of the list shows the default account.
        /// </summary>
        public void LoadData(IMailDataSource source, EmailMessageSettings message)
        {
            MessageSettings = message;
            cbAccount.Items.Clear();
            cbAccount.Items.AddRange(source.AccountList.ToArray());
            lbFields.Items.Clear();
            lbFields.Items.AddRange(source.Fields.ToArray());
            Enabled = message != null;
            EmailMessageSettings m = message ?? new EmailMessageSettings();
            cbAccount.SelectedItem = source.GetAccountSettings(m.AccountID) ?? source.GetAccountSettings(source.DefaultAccount);
            tbTo.Text = m.ToField;
            tbCc.Text = m.CcField;
            tbBcc.Text = m.BccField;
            tbSubject.Text = m.Subject;
            tbBody.Text = m.Body;
            tbAttachment.Text = m.Attachment;
            if (message != null)
            {
                setTrigger?.Invoke(message.Trigger);
            }
        }

        public void SaveData()
        {
            EmailMessageSettings m = MessageSettings;
            if (m == null)
            {
                return;
            }
            m.AccountID = (cbAccount.SelectedItem as EmailAccountSettings)?.GUID ?? Guid.Empty;
            m.Trigger = getTrigger?.Invoke() ?? m.Trigger;
            m.ToField = tbTo.Text;
            m.CcField = tbCc.Text;
            m.BccField = tbBcc.Text;
            m.Subject = tbSubject.Text;
            m.Body = tbBody.Text;
            m.Attachment = tbAttachment.Text;
        }

        public void Report(Level level, string message, bool sameLine)
        {
            if (testing && !Abort)
            {
                tbLog.Add(level, message, sameLine);
            }
        }

        public void Finished()
        {
            BeginInvoke(new Action<bool>(SetTesting), false);
        }

        private void InsertField(EmailFieldConfig field)
        {
            if (field != null)
            {
                lastText.SelectedText = "[" + field.Name + "]";
                lastText.Focus();
            }
        }

        private void OnTestClick(object sender, EventArgs e)
        {
            if (testing)
            {
                Abort = true;
                SetTesting(false);
                return;
            }
            SaveData();
            tbLog.Clear();
            Abort = false;
            SetTesting(true);
            SendTestEmail?.Invoke(this);
        }

        private void SetTesting(bool on)
        {
            testing = on;
            btnTest.Text = on ? "Abort" : "Send test e-mail";
        }
    }
}
