/*
 * Shows a read-only summary of one store (name, size, time, directory, signal count) above a
 * CtrlDetails control that is given the handler, reader and store. The designer enables a timer
 * with a 2000 ms interval when the form is built. On each tick the form re-reads the store list
 * and refreshes the size, time and signal labels for the entry whose UncPath equals the shown
 * store's. The form re-raises Navigate requests from CtrlDetails, and Escape closes it.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    internal partial class FormStoreDetails : Form
    {
        private HdDataHandler handler;

        public event EventHandler Navigate;

        public FormStoreDetails()
        {
            InitializeComponent();
        }

        public FormStoreDetails(
            HdDataHandler handler,
            HdStoreInfo store,
            Client.Interfaces.IHdReader reader)
            : this()
        {
            // Both handler and store are required; reader is passed to CtrlDetails unchecked and
            // may be null.
            if (handler == null || store == null)
                throw new ArgumentNullException();

            this.handler = handler;
            this.lblName.Text = store.Name;
            this.lblSize.Text = store.SizeText;
            this.lblTime.Text = store.TimeText;
            this.lblPath.Text = store.UncPath.Dir;
            this.lblSignals.Text = store.SignalCount.ToString() ?? "";

            // The tool tips show the full text, which the labels may cut off because AutoEllipsis
            // is on; they are set once here and keep these first values.
            toolTip.SetToolTip(this.lblName, this.lblName.Text);
            toolTip.SetToolTip(this.lblPath, this.lblPath.Text);
            toolTip.SetToolTip(this.lblSize, this.lblSize.Text);
            toolTip.SetToolTip(this.lblTime, this.lblTime.Text);
            toolTip.SetToolTip(this.lblSignals, this.lblSignals.Text);

            this.ctrlDetails.Handler = handler;
            this.ctrlDetails.Reader = reader;
            this.ctrlDetails.Store = store;
            // Diagnostic mode is on only if Shift alone is held while the form is built; Shift
            // together with Ctrl or Alt does not match.
            this.ctrlDetails.DiagnosticMode = Control.ModifierKeys == Keys.Shift;
            this.ctrlDetails.Navigate += CtrlDetails_Navigate;
        }

        private void CtrlDetails_Navigate(object sender, EventArgs e)
        {
            // The event is re-raised with the original sender, so listeners see the CtrlDetails
            // instance rather than this form.
            this.Navigate?.Invoke(sender, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so Escape reaches this handler even when a child
            // control has focus.
            if(e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
            base.OnKeyDown(e);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the fetch or the lookup is swallowed and the labels keep
                // their last values; when the parameterless constructor was used, handler is null
                // and every tick ends in that catch.
                var list = handler.GetStores(true, false, false);
                if (list != null)
                {
                    var rec = list.Find(Match);
                    if (rec != null)
                    {
                        this.lblSize.Text = rec.SizeText;
                        this.lblTime.Text = rec.TimeText;
                        this.lblSignals.Text = rec.SignalCount.ToString() ?? "";
                    }
                }
            }
            catch { }
        }

        private bool Match(HdStoreInfo info)
        {
            // A store is identified by its UncPath, compared with that type's == operator; if
            // CtrlDetails.Store is null, the resulting exception is swallowed by the caller's
            // catch.
            return info.UncPath == this.ctrlDetails.Store.UncPath;
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooked before disposal so the child control no longer holds a reference back to
            // this form.
            this.ctrlDetails.Navigate -= CtrlDetails_Navigate;

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
