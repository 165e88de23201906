namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    ///   Login behaviour.
    /// </summary>
    public enum HdUserLoginOptions
    {
        /// <summary>
        ///   Always show the login dialog.
        /// </summary>
        Always,

        /// <summary>
        ///   Show the login dialog when the login fails.
        /// </summary>
        Failure,

        /// <summary>
        ///   Never show the login dialog.
        /// </summary>
        Never,

        /// <summary>
        ///   Show the login dialog (same as Always).
        /// </summary>
        ShowDialog = Always,

        /// <summary>
        ///   Never show the login dialog (same as Never).
        /// </summary>
        NoDialog = Never,

        /// <summary>
        ///   Show no window at all (same as Never).
        /// </summary>
        NoUI = Never
    }
}
