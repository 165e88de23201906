using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
    /// <summary>
    /// The triggers e-mail messages can be sent on, where new ones are added. SetNotifications
    /// shows those of the server's configuration; on OK myConfig holds the list shown.
    /// </summary>
    public class FormAddTrigger : Form
    {
        private readonly ListBox lbTriggers = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox tbTrigger = new TextBox { Dock = DockStyle.Fill };

        public NotificationSettings myConfig;

        public FormAddTrigger()
        {
            Text = "Trigger";
            Size = new Size(320, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var btnAdd = new Button { Text = "Add", Dock = DockStyle.Right };
            var add = new Panel { Dock = DockStyle.Top, Height = btnAdd.Height };
            add.Controls.Add(tbTrigger);
            add.Controls.Add(btnAdd);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(lbTriggers);
            Controls.Add(add);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            btnAdd.Click += (s, e) => { SelectTrigger(tbTrigger.Text.Trim()); tbTrigger.Clear(); };
            btnOk.Click += (s, e) => myConfig = new NotificationSettings(lbTriggers.Items.Cast<string>());
        }

        /// <summary>
        /// Shows the triggers of the server's e-mail configuration; none when it cannot be read.
        /// </summary>
        public void SetNotifications()
        {
            NotificationSettings settings = hdstatcf.hdstatag.hdstataj.GetNotificationSettings();
            lbTriggers.Items.Clear();
            if (settings != null)
            {
                lbTriggers.Items.AddRange(settings.Triggers.ToArray());
            }
        }

        /// <summary>
        /// Selects the trigger of that tag, adding it when the list lacks it.
        /// </summary>
        public void SelectTrigger(string tag)
        {
            if (tag == null)
            {
                return;
            }
            if (!lbTriggers.Items.Contains(tag))
            {
                lbTriggers.Items.Add(tag);
            }
            lbTriggers.SelectedItem = tag;
        }
    }
}
