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
        Never
    }
}
