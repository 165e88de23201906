using System;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Target-side half that pairs with ISignalDragDropHandler.
    /// </summary>
    public interface ISignalDragDropSender
    {
        //These two methods are encapsulated as an EventHandler in the public interface.
        void OnDragoverResponse(object sender, EventArgs drgevent);
        event EventHandler OnDragOverHandler;

        //These two methods are encapsulated as an EventHandler in the public interface.
        void OnDragDropResponse(object sender, EventArgs drgevent);
        event EventHandler OnDragDropHandler;
    }
}
