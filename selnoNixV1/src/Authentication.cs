namespace selnoNix.V1
{
    /// <summary>
    /// This set of classes provides authentication support
    /// </summary>
    public static class Authentication
    {
        /// <summary>
        /// Constant which defines the auth header to use. Should be sent as string type.
        /// </summary>
        public const string AuthHeader = "selnonix-apikey";
    }
}
