namespace qualelia.CertificateStore.Manager
{
    /// <summary>
    /// Trust status indicates if a certificate root is already in the store or if it's uncertain if it's able to be validated.
    /// This is used for validating chains, where a chain is set to unknown if there was not enough information to determine if it is trusted or not.
    /// For example, in a private root network, the index certificates are untrusted but can be could be determined to either when specified by a trust status.
    /// </summary>
    public enum TrustStatus
    {
        /// <summary>
        /// Trusted status is always trusted
        /// </summary>
        Trusted = 0,
        /// <summary>
        /// Untrusted status is always untrusted
        /// </summary>
        Untrusted = 1,
        /// <summary>
        /// Unknown trust status determines a chain to trusted or untrusted based on if it could find the root certificate anywhere into the stores
        /// </summary>
        Unknown = 2
    }
}
