/*
 * Event data that carries a drag event together with a flag saying whether the dragged signals are
 * numeric.
 */
using System;
using System.Windows.Forms;

namespace qualelia.HD.Client.Interfaces
{
    public class DragDetailsEvent : EventArgs
    {
        public bool numeric;
        public DragEventArgs drgEvent;

        public DragDetailsEvent(bool numeric, DragEventArgs drgEvent)
        {
            this.numeric = numeric;
            this.drgEvent = drgEvent;
        }
    }
}
