namespace qualelia.CertificateStore.Manager
{
    /// <summary>
    /// Adapter class that provides methods for receiving a JSON string representation of CertificateManagerCommandArgs,
    /// and returning a JSON string representation of CertificateManagerCommandResult,
    /// </summary>
    public static class CertificateManagerJsonAdapter
    {
        /// <summary>
        /// Does a command based on the serialized command parameters.
        /// </summary>
        /// <param name="certManager">The certificate manager instance.</param>
        /// <param name="input">The serialized command parameters.</param>
        /// <returns>Serialized command result.</returns>
        public static string DoCommand(this CertificateManager certManager, string input)
        {
            // Null and empty input both yield null rather than a serialized failure result, so
            // callers must handle a null reply as well as a result whose success flag is false.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            // Deserialize the string to a CertificateManagerCommandArgs object.
            CertificateManagerCommandArgs commandArgs = CertificateStoreSerializer.Deserialize<CertificateManagerCommandArgs>(input);

            // If deserialization returns null, return null.
            if (commandArgs == null)
            {
                // Invalid JSON that deserializes to null also returns null; no command runs and no
                // result object is built.
                return null;
            }

            // Do the command and retrieve the result, and any return values.
            bool success = certManager.DoCommand(commandArgs, out var message, out var returnValues);

            // Create a command result object, and serialize it to return to the client.
            return CertificateStoreSerializer.ToJson(new CertificateManagerCommandResult(commandArgs.Command, success, message, returnValues));
        }
    }
}
