/*
 * Drag-over and drop handlers for signals, each paired with a response event, plus the tree
 * control involved.
 */
using System;
using System.Windows.Forms;

namespace qualelia.HD.Client.Interfaces
{
    public interface ISignalDragDropHandler
    {
        void OnDragOverHandle(object sender, EventArgs drgevent);
        event EventHandler OnDragOverChannelResponse;

        void OnDragDropHandle(object sender, EventArgs drgevent);
        event EventHandler OnDragDropChannelResponse;

        Control TreeControl { get; }
    }
}
