namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Drag payload holding the ids; DragImage is typed object so the image is not bound to one UI
    /// toolkit.
    /// </summary>
    public interface IDragObject
    {
        string[] IDs { get; set; }
        // do not extend the system namespace, this was the only possibility to abstract a dragimage to WinForms and WPF
        object DragImage { get; set; }
    }
}
