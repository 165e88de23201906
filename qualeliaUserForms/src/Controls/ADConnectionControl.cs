/*
 * Edits an Active Directory connection config in a property pane. LoadDataSource copies the config
 * object's fields into the controls, and any later edit marks the pane modified. SaveDataSource
 * writes the controls back into that same object and passes it to the provider only when something
 * changed. The test button also writes the controls into the object before asking the provider to
 * test it, so the object holds unsaved edits afterwards.
 */
using System;
using System.Windows.Forms;
using qualelia.User;
using qualelia.User.Forms.Properties;

namespace qualelia.User.Forms.Controls
{
    public partial class ADConnectionControl : UserControl, IUserPropertyPane
    {
         IUserProvider provider;
         qualelia.User.IADConnectionConfig config;
         /// <summary>
         /// Password editor that takes the place of the designer's placeholder text box. Its
         /// PasswordChanged event feeds the same change handler as the other fields.
         /// </summary>
         PasswordEdit tbPass;

         bool bModified = false;
         /// <summary>
         /// While true, OnSettingChanged does nothing. Filling the controls from the config
         /// therefore neither marks the pane modified nor forces the other-domain radio on.
         /// </summary>
         bool bIgnore;
         public ADConnectionControl(IUserProvider provider)
        {
            InitializeComponent();
            tbPass = PasswordEdit.ReplaceControl(tbPassDummy);
            tbPass.PasswordChanged += OnSettingChanged;
            this.provider = provider;
        }


        public void LoadDataSource(object dataSource)
        {
            // The data source must implement IADConnectionConfig; otherwise config is null and the
            // reads that follow throw.
            config = dataSource as IADConnectionConfig;
            bIgnore = true;
            rbConnectedDomain.Checked = config.UseConnectedDomain;
            rbOtherDomain.Checked = !config.UseConnectedDomain;
            tbDomain.Text = config.Domain;
            tbUser.Text = config.User;
            tbPass.Password = config.Password;
            ckGlobalCatalog.Checked = config.UseGlobalCatalog;
            bIgnore = false;
            // Reset last, after bIgnore is cleared, so a freshly loaded pane starts unmodified.
            bModified = false;
        }

        
        public void SaveDataSource()
        {
            // Nothing has been loaded, so there is nothing to write back.
            if (config == null)
                return;
            SaveSettings();
            // If the provider call throws, bModified stays true, so the next save tries again.
            if (bModified)
            {
                try
                {
                    provider.SetADConnectionConfig(config);
                    bModified = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, this.groupBox1.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        void SaveSettings()
        {
            config.UseConnectedDomain = rbConnectedDomain.Checked;
            config.Domain = tbDomain.Text;
            config.User = tbUser.Text;
            config.Password = tbPass.Password;
            config.UseGlobalCatalog = ckGlobalCatalog.Checked;
        }

        public void SetReadOnly(bool bReadOnly)
        {
            groupBox1.Enabled = !bReadOnly;
        }

        private void btTestConn_Click(object sender, EventArgs e)
        {
            SaveSettings();

            // The other-domain choice needs a domain name; the connected domain needs none.
            if (!config.UseConnectedDomain && string.IsNullOrEmpty(config.Domain))
            {
                MessageBox.Show(this, Resources.Conn_NoDomainConfigured, btTestConn.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                using (new WaitCursor())
                {
                    bool bRet;
                    string error;
                    bRet = (provider.TestADConnection(config, out error));
                    // The provider's error text is shown on success too; only the icon tells the
                    // outcome.
                    MessageBox.Show(this, error, btTestConn.Text, MessageBoxButtons.OK, bRet ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Connecting to domain failed with error: " + ex.Message,
                    btTestConn.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnSettingChanged(object sender, EventArgs e)
        {
            if (bIgnore)
                return;
            bModified = true;
            // Typing a domain, user or password selects the other-domain radio, since those fields
            // only apply to that choice.
            if (sender == tbDomain || sender == tbUser || sender == tbPass)
                rbOtherDomain.Checked = true;
        }
    }
}
