/*
 * Manages a list box of additional email fields. Assigning listBoxFields binds the box to
 * AdditionalFields and wires its mouse handlers. A left double-click on an item raises
 * FieldDoubleClick with that EmailFieldConfig as sender. A left-button drag past half the system
 * drag size starts a copy drag carrying the item in an EmailFieldDragObject. dragStartPoint is
 * shared by the two handlers.
 */
using DevExpress.XtraEditors;
using qualelia.Mail.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using EventArgs = System.EventArgs;
using qualelia.Mail.Forms;
using System;
using System.Drawing;

namespace qualelia.Mail.Forms
{
    public class EmailFields : IEmailFieldsTreeCtrl
    {
        #region Fields

        internal ListBoxControl listBoxFields
        {
            get => headerBox;
            set
            {
                // Unhooking the previous box first stops a replaced box from still raising drag or
                // double-click events.
                if (headerBox != null)
                {
                    headerBox.MouseDown -= headerBox_MouseDown;
                    headerBox.MouseMove -= headerBox_MouseMove;
                }
                headerBox = value;
                if (headerBox != null)
                {
                    headerBox.DataSource = AdditionalFields;
                    headerBox.MouseDown += headerBox_MouseDown;
                    headerBox.MouseMove += headerBox_MouseMove;
                }
            }
        }

        public List<EmailFieldConfig> AdditionalFields { get; } = new List<EmailFieldConfig>();

        #endregion Fields

        #region Methods

        private ListBoxControl headerBox;

        private void headerBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                int index = headerBox.IndexFromPoint(e.Location);
                if (index != -1)
                {
                    // The field config itself is passed as the sender, not the list box.
                    FieldDoubleClick?.Invoke(AdditionalFields[index], EventArgs.Empty);
                }
            }
            else
            {
                // A double-click does not move the drag start point.
                dragStartPoint = e.Location;
            }
        }

        private void headerBox_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;
            // A drag starts only when movement exceeds half the drag size on either axis. With a
            // 4x4 drag size, moving 3 px in X starts it even if Y is unchanged.
            if (Math.Abs(e.X - dragStartPoint.X) <= SystemInformation.DragSize.Width / 2)
            {
                if (Math.Abs(e.Y - dragStartPoint.Y) <= SystemInformation.DragSize.Height / 2) return;
            }
            int index = headerBox.IndexFromPoint(dragStartPoint);
            // Later moves are measured from this new point, so a fresh drag needs another full
            // threshold of movement.
            dragStartPoint = e.Location;

            if (index != -1)
            {
                EmailFieldDragObject dragObject = new EmailFieldDragObject(AdditionalFields[index]);
                headerBox.DoDragDrop(dragObject, DragDropEffects.Copy);
            }
        }
        #endregion Methods

        private Point dragStartPoint;

        public event EventHandler FieldDoubleClick;
    }
}
