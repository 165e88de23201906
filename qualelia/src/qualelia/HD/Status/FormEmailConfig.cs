/*
 * Edits an email notification setup in a tabbed dialog with a general on/off switch, account
 * settings and a list of messages, each tied to a trigger. SetInformationInGui copies a config
 * into the controls and wraps each message in a grid row item. GetInformationFromGui writes the
 * controls back into that same config object. The message editor always shows one grid row, so tab
 * switches, focus changes and list edits save the editor before loading another message. Test
 * sends and account checks run on the thread pool, and their results return through two handlers
 * on Core's hdstatb event, added in the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.Icons.Gui.All;
using qualelia.Logging;
using qualelia.Mail.Common;
using qualelia.Mail.Forms;
using qualelia.Utility;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
    public partial class FormEmailConfig : Form
    {
        /// <summary>
        /// Set only by SetInformationInGui, so that method must run before GetInformationFromGui or
        /// any test send, which dereference it.
        /// </summary>
        private HdEmailConfig emailConfig;

        /// <summary>
        /// The trigger selector comes from the MainFormElement; each item's value and text are a
        /// trigger string from nc.Triggers.
        /// </summary>
        private readonly ImageComboBoxEdit comboBoxEdit;
        private readonly EmailFields emailFields;
        private readonly MainFormElement form;
        /// <summary>
        /// Null when Core returned no notification settings; OnTestMail replaces it with the
        /// add-trigger dialog's configuration.
        /// </summary>
        private NotificationSettings nc;
        /// <summary>
        /// Grid data source whose items wrap the EmailMessageSettings of emailConfig.MessageList;
        /// gvMessages row handles are used directly as indexes into it.
        /// </summary>
        private BindingList<EmailMessageSettingsItem> messageList;
        /// <summary>
        /// Maps a tab page to its title key for SetTitle; General has no entry and so gets a null
        /// title.
        /// </summary>
        private readonly Dictionary<Control, string> mapping;

        public FormEmailConfig()
        {
            // InitializeSelfComponents must follow InitializeComponent because it sets images on
            // the controls that call creates.
            InitializeComponent();
            InitializeSelfComponents();

            emailMessage.ShowFields = false;
            emailAccounts.BtnOpenLogVisible = false;
            emailMessage.SendTestEmail = MsgSendTestEvent;

            emailAccounts.TestSmtpServerCredentials += emailAccounts_TestSmtpServerCredentials;
            emailAccounts.CancelTestSmtpServerCredentials += emailAccounts_CancelTestSmtpServerCredentials;

            emailMessage.SetBodyCue(Resources.HDStatusConfig_EmailBodyMessage);
            form = new MainFormElement();
            comboBoxEdit = form.CbTrigger;
            // The attached images sit at index 0 (info) and index 1 (warning) of this list.
            ImageList il = new ImageList();
            il.ColorDepth = ColorDepth.Depth32Bit;
            il.TransparentColor = System.Drawing.Color.Transparent;
            il.Images.AddRange(new System.Drawing.Image[]
            {
                qualelia.Icons.Gui.Standard.Images.Info(16),
                qualelia.Icons.Gui.Standard.Images.Warning(16),
            });
            comboBoxEdit.Properties.SmallImages = il;
            // Without notification settings an error box is shown and the trigger combo stays
            // empty, but the dialog is still built.
            nc = Core.GetNotificationSettings();
            if (nc == null)
            {
                MessageBox.Show(this, Resources.HDStatusConfig_Trigger_NotificationMessage,
                    Resources.HDStatusConfig_Trigger_NotificationCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                FillTriggerList();
            }

            // The editor reads and writes each message's trigger through these two callbacks,
            // which act on comboBoxEdit.
            emailMessage.SetTriggerSignalTree(form, DoSetTrigger, DoGetTrigger);
            emailFields = new EmailFields();
            // The trigger message is added as an extra insertable field, and the field list is
            // given this dialog's listBoxFields; Dispose clears that reference again.
            emailFields.AdditionalFields.Add(new EmailFieldConfig(global::emailFields.TriggerMessage,
                Resources.HDStatusConfig_TriggerMessage, string.Empty, string.Empty, true));
            emailFields.listBoxFields = listBoxFields;
            emailMessage.SetEmailFieldsTree(emailFields);

            // Both handlers are attached to the same event, so every result reaches both the
            // message editor and the accounts control.
            Core.hdstatb += Core_EmailTestFinished;
            Core.hdstatb += Core_AccountTestResultArrived;

            comboBoxEdit.SelectedValueChanged += OnTriggerChanged;
            form.btnTestMail.Click += OnTestMail;
            // SetTitle returns early while mapping is null, which covers any tab selection event
            // raised before this assignment.
            mapping = new Dictionary<Control, string>
            {
                { Accounts, "HdSv_EMail_Accounts" },
                { Messages, "HdSv_EMail_Messages" }
            };
            SetTitle(tabControl1.SelectedTab);
        }

        /// <summary>
        /// The handlers attached in the constructor are detached here on every call, whatever the
        /// value of disposing, so Core's event no longer calls this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            form.btnTestMail.Click -= OnTestMail;
            comboBoxEdit.SelectedValueChanged -= OnTriggerChanged;
            comboBoxEdit?.Dispose();
            Core.hdstatb -= Core_EmailTestFinished;
            Core.hdstatb -= Core_AccountTestResultArrived;
            emailFields.listBoxFields = null;
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeSelfComponents()
        {
            btnRemove.Image = Images.CrossRed(16);
            btnAdd.Image = Images.PlusGreen(16);
            btnCopy.Image = Images.Copy(16);
            General.Image = Images.SettingsGearsGray(16);
            Messages.Image = Images.Edit(16);
            Accounts.Image = Images.MailMultiple(16);
            Icon = Ico.Mail();
        }

        private static hdstatby Core
        {
            get { return hdstatcf.hdstatag.hdstataj; }
        }

        /// <summary>
        /// Retrieves an instance of <see cref="HdEmailConfig"/>
        /// from the GUI.
        /// </summary>
        /// <returns><see cref="HdEmailConfig"/> instance that collects the GUI info</returns>
        public virtual HdEmailConfig GetInformationFromGui()
        {
            emailConfig.Enabled = cbEnabled.Checked;

            emailAccounts.SaveDataSource();

            emailMessage.SaveData();

            emailConfig.MessageList = messageList.Select(m => m.Item).ToList();

            return (emailAccounts.AccountSettings as qualelia.HD.Common.Status.HdEmailConfig);
        }

        /// <summary>
        /// Sets the passed information in the GUI controls.
        /// </summary>
        /// <param name="config"><see cref="HdEmailConfig"/> instance with info to show
        /// in the GUI</param>
        public virtual void SetInformationInGui(HdEmailConfig config)
        {
            // The config is kept by reference; later saves write into this same object.
            this.emailConfig = config;

            cbEnabled.Checked = config.Enabled;
            emailAccounts.LoadDataSource(config);
            // No message is loaded yet; a tab switch or a focus change loads one.
            emailMessage.LoadData(config, null);

            // Each item keeps a reference back to this form; the BindingList makes the grid show
            // adds and removals at once.
            messageList = new BindingList<EmailMessageSettingsItem>(config.MessageList.Select(x=>new EmailMessageSettingsItem(x , this)).ToList());
            gcMessages.DataSource = messageList;

            emailMessage.HideAttachment();
        }

       
        /// <summary>
        /// Appends one item per trigger, with image index -1, without clearing first, so a refill
        /// must clear the items beforehand, as OnTestMail does.
        /// </summary>
        private void FillTriggerList()
        {
            foreach (string t in nc.Triggers)
            {
                ImageComboBoxItem item = new ImageComboBoxItem(t, t, -1);
                form.CbTrigger.Properties.Items.Add(item);
            }
        }

        /// <summary>
        /// Account edits are saved and the status text cleared on every tab change. Entering
        /// Messages loads the first message, not the focused one; leaving any tab saves the editor.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, Crownwood.DotNetMagic.Controls.TabPage oldPage, Crownwood.DotNetMagic.Controls.TabPage newPage)
        {
            emailAccounts.SaveDataSource();
            emailAccounts.ClearTbStatus();
            if (newPage == Messages)
            {
                emailMessage.LoadData(emailConfig,
                    messageList != null && messageList.Count > 0 ? messageList[0].Item : null);
            }
            else
                emailMessage.SaveData();

            SetTitle(newPage);
        }

        /// <summary>
        /// A page with no mapping entry gets a null title, which is passed on unchanged.
        /// </summary>
        private void SetTitle(Control newPage)
        {
            if(mapping == null)
            {
                return;
            }
            string title;
            if (!mapping.TryGetValue(newPage, out title))
            {
                title = null;
            }

            hdstatcw.hdstatc(this, title);
        }

        /// <summary>
        /// A new message has the trigger-message field in brackets as its body, the first trigger's
        /// text as its subject, and a DeadTime of 60. Focus then moves to the new last row; with
        /// three messages before, that is row 3.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            EmailMessageSettings messageSettings = new EmailMessageSettings()
            {
                Body = "[" + global::emailFields.TriggerMessage + "]",
                Subject = comboBoxEdit.Properties.Items[0].ToString(),
                DeadTime = 60,
            };
            messageList.Add(new EmailMessageSettingsItem(messageSettings, this));
            gvMessages.FocusedRowHandle = messageList.Count - 1;
        }

        /// <summary>
        /// With no focused row nothing happens. The editor is saved before the subject logic runs;
        /// the default subject follows the trigger, but the real subject is set only when the
        /// message has none, so a typed subject survives a trigger change.
        /// </summary>
        private void OnTriggerChanged(object sender, EventArgs e)
        {
            int index = gvMessages.FocusedRowHandle;
            if (index < 0)
            {
                return;
            }

            EmailMessageSettings curMsgSettings = messageList[index].Item;
            emailMessage.SaveData();
            if (curMsgSettings == null) return;

            string newSubject = (comboBoxEdit.SelectedItem as ImageComboBoxItem)?.ToString();
            emailMessage.SetDefaultSubject(newSubject);
            if (!string.IsNullOrEmpty(newSubject) && string.IsNullOrEmpty(curMsgSettings.Subject))
                emailMessage.SetSubject(newSubject);
        }

        /// <summary>
        /// Opens the add-trigger dialog with the current trigger preselected. On OK, nc becomes the
        /// dialog's configuration, the combo is rebuilt, and the focused message's trigger is
        /// selected again.
        /// </summary>
        private void OnTestMail(object sender, EventArgs e)
        {
            using (FormAddTrigger dlg = new FormAddTrigger())
            {
                dlg.SetNotifications();
                dlg.SelectTrigger((comboBoxEdit.SelectedItem as ImageComboBoxItem)?.Value.ToString());

                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                int index = gvMessages.FocusedRowHandle;
                // With no message in the list, only the trigger list is taken over.
                EmailMessageSettings tmpSettings = index >= 0 ? messageList[index].Item : null;
                emailMessage.SaveData();

                // Emptiness is checked before the rebuild; only an empty subject is replaced by
                // the newly selected trigger's text.
                bool empty = string.IsNullOrEmpty(tmpSettings?.Subject);

                nc = dlg.myConfig;

                form.CbTrigger.Properties.Items.Clear();
                FillTriggerList();
                comboBoxEdit.EditValue = tmpSettings?.Trigger;
               
                emailMessage.SetDefaultSubject((comboBoxEdit.SelectedItem)?.ToString());
                if(empty)
                    emailMessage.SetSubject((comboBoxEdit.SelectedItem)?.ToString());
            }
        }

        /// <summary>
        /// The focused row is removed, and EmailActiveChanged then updates the buttons and reloads
        /// the editor. The debug log records the focused handle before and after the removal.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!messageList.Any())
                return;            

            int index = gvMessages.FocusedRowHandle;
            Logging.qualeliaLogger.Log(Level.Debug, string.Format("Before: {0}", this.gvMessages.FocusedRowHandle));
            messageList.RemoveAt(index);
            Logging.qualeliaLogger.Log(Level.Debug, string.Format("After: {0}", this.gvMessages.FocusedRowHandle));

            EmailActiveChanged();
        }

        /// <summary>
        /// The clone is appended at the end of the list and focus stays on the source row.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (!messageList.Any())
                return;

            int index = gvMessages.FocusedRowHandle;
            EmailMessageSettings settingsToCopy = messageList[index].Item;
            
            messageList.Add(new EmailMessageSettingsItem(settingsToCopy.Clone(), this));
        }

        /// <summary>
        /// The test runs on the thread pool so the dialog stays responsive; results come back
        /// through Core_AccountTestResultArrived.
        /// </summary>
        private void emailAccounts_TestSmtpServerCredentials(object sender, EventArgs e)
        {
            EmailAccountsCtrl ec = sender as EmailAccountsCtrl;
            if (ec == null)
            {
                return;
            }
            
            ThreadPool.QueueUserWorkItem(TestAccounts, ec);
        }

        /// <summary>
        /// The account settings shown in the control are written under a "Root" element with the
        /// encryptor and sent as one XML string. If this fails, the error is reported to the
        /// control and the test is marked finished.
        /// </summary>
        private void TestAccounts(object state)
        {                        
            EmailAccountsCtrl ec = state as EmailAccountsCtrl;
            if (ec == null)
            {
                return;
            }

            try
            {
                XmlDocument xml = new XmlDocument();
                XmlElement root = xml.CreateElement("Root");
                HdMailEncryptor encryptor = new HdMailEncryptor();

                ec.GetConfigFromForm().SaveToXml(root, encryptor);

                xml.AppendChild(root);

                Core.TestSmtpServerCredentials(xml.OuterXml);
            }
            catch (Exception ex)
            {
                ec.Report(Level.Exception, ex.Message, false);
                ec.Finished();
            }
        }

        /// <summary>
        /// The stop request is also queued, so the UI thread does not wait on it.
        /// </summary>
        private void emailAccounts_CancelTestSmtpServerCredentials(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(StopTestSmtpServer, sender);
        }

        private void StopTestSmtpServer(object state)
        {
            Core.StopTestSmtpServerCredentials();
        }

        /// <summary>
        /// The editor calls this to send a test; its callback is used only if the send fails.
        /// </summary>
        private void MsgSendTestEvent(IQualeliaLoggerCallback callback)
        {
            ThreadPool.QueueUserWorkItem(SendTestMessage, callback);
        }

        /// <summary>
        /// Builds two XML documents: a clone of the edited message, whose empty subject is filled
        /// from the selected trigger without touching the original, and the account settings picked
        /// by the message's AccountID.
        /// </summary>
        private void SendTestMessage(object state)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                XmlElement root = xml.CreateElement("Root");
                EmailMessageSettings newMsg = emailMessage.MessageSettings.Clone();
                if (string.IsNullOrEmpty(newMsg.Subject))
                {
                    newMsg.Subject = (comboBoxEdit.SelectedItem as ImageComboBoxItem)?.ToString();
                }
                newMsg.SaveToXml(root);
                xml.AppendChild(root);

                XmlDocument xml2 = new XmlDocument();
                XmlElement root2 = xml2.CreateElement("Root");
                HdMailEncryptor encryptor = new HdMailEncryptor();
                this.emailConfig.GetAccountSettings(emailMessage.MessageSettings.AccountID).SaveToXml(root2, encryptor);
                xml2.AppendChild(root2);

                Core.SendTestMessage(xml2.OuterXml, xml.OuterXml);
            }
            catch (Exception ex)
            {
                // On failure, Abort is reset and the error is reported to the callback, which is
                // then marked finished.
                IQualeliaLoggerCallback cb = state as IQualeliaLoggerCallback;
                emailMessage.Abort = false;
                cb?.Report(Level.Exception, ex.Message, false);
                cb?.Finished();
            }
        }

        /// <summary>
        /// A finished result ends the editor's test; any other result is logged there with its
        /// level.
        /// </summary>
        private void Core_EmailTestFinished(HdEmailTestResult result)
        {
            if (result.Finished)
            {
                emailMessage.Finished();
            }
            else
            {
                emailMessage.Report(result.LogLevel, result.Message, false);
            }
        }

        /// <summary>
        /// A finished result ends the accounts test; any other result is logged there with its
        /// level.
        /// </summary>
        private void Core_AccountTestResultArrived(HdEmailTestResult result)
        {
            if (result.Finished)
            {
                emailAccounts.Finished();
            }
            else
            {
                emailAccounts.Report(result.LogLevel, result.Message, false);
            }
        }

        /// <summary>
        /// Selects the item whose value equals the trigger. An empty trigger selects index 0, and
        /// so does a trigger with no match, because First throws and the exception is logged.
        /// </summary>
        private void DoSetTrigger(string trigger)
        {
            try
            {
                if (!string.IsNullOrEmpty(trigger))
                {
                    comboBoxEdit.SelectedItem =
                        comboBoxEdit.Properties.Items.OfType<ImageComboBoxItem>()
                            .First(a => a.Value.ToString() == trigger);
                }
                else
                {
                    comboBoxEdit.SelectedIndex = 0;
                }
            }
            catch(Exception ex)
            {
                qualeliaLogger.Log(ex);
                comboBoxEdit.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns null when no item is selected.
        /// </summary>
        private string DoGetTrigger()
        {
            ImageComboBoxItem item = this.comboBoxEdit.SelectedItem as ImageComboBoxItem;
            return item?.Value.ToString();
        }

        private void gvMessages_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            EmailActiveChanged();
        }

        /// <summary>
        /// Copy and Remove are enabled only while messages exist. The editor is saved, then loads
        /// the focused row clamped to 0: a handle of -1 loads row 0, and an empty list loads null.
        /// </summary>
        private void EmailActiveChanged()
        {
            bool activeMessagesExists = messageList.Any();
            btnCopy.Enabled = activeMessagesExists;
            btnRemove.Enabled = activeMessagesExists;

            emailMessage.SaveData();
            emailMessage.LoadData(emailConfig, messageList.Count > 0 ? messageList[Math.Max(gvMessages.FocusedRowHandle ,0)].Item : null);
        }

        /// <summary>
        /// Only the subject cells of disabled messages are greyed, and the focused row keeps its
        /// normal colour.
        /// </summary>
        private void gvMessages_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column != this.colSubject)
            {
                return;
            }
            EmailMessageSettingsItem item = this.gvMessages.GetRow(e.RowHandle) as EmailMessageSettingsItem;
            if (item == null)
            {
                return;
            }
            if (!item.Enabled)
            {
                if (e.RowHandle != this.gvMessages.FocusedRowHandle)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                }
            }
        }
    }
}
