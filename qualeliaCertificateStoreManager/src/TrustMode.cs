namespace qualelia.CertificateStore.Manager
{
    /// <summary>
    /// The TrustMode defines what the certificate certificate manager will do when adding or validating certificates.
    /// </summary>
    public enum TrustMode
    {
        /// <summary>
        /// The default trustmode where only the end cert will be added to the trusted root store, and can be validated later.
        /// Chain elements are not validated (just that the end certificate will be trusted down to the parent root), and not added to any store when running AddCertificate.
        /// </summary>
        SingleCert = 0,

        /// <summary>
        /// All ancestor elements are added as trusted , and chains will be validate only down to the last parent root certificate.
        /// This allows non-determinstic servers to validate using both chain scenarios.
        /// </summary>
        /// <remarks>
        /// This trustmode is dangerous, as it lets the server late-validate connections from clients that by-pass the SSL chain.
        /// It is only enabled for very specific circumstances, iPortal for example has chain certificates which will be trusted for the duration of the installation.
        /// The server in this state can serve a "trusted" ssl connection without a full chain.
        /// An attacker can prevent the chain from being sent, and conduct attacks since the certificate can still be validated down to the last parent, regardless of the SSL state.
        /// It is the responsibility of the client to refuse the connection using CertificateAuthenticationMode CertFromUiaServer if this validation is unwanted.
        /// </remarks>
        FullParentChain = 1,

        /// <summary>
        /// Only chains that are known and trusted are allowed.
        /// This can be useful for private root networks, where the entire chain is known and can be added as untrusted/trusted separately
        /// </summary>
        FullChain = 2,
    }
}
