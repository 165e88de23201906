/*
 * Event data for the answer to a drag query: the drag event, a numeric flag, whether the drop is
 * allowed, and the signals involved as pairs of strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace qualelia.HD.Client.Interfaces
{
    public class DragDetailsResponseEvent : EventArgs
    {
        public List<Tuple<string, string>> signals;
        public bool allowed, numeric;
        public DragEventArgs drgEvent;

        public DragDetailsResponseEvent(List<Tuple<string, string>> signals, bool numeric, bool allowed, DragEventArgs drgEvent)
        {
            this.signals = signals;
            this.numeric = numeric;
            this.allowed = allowed;
            this.drgEvent = drgEvent;
        }
    }
}
