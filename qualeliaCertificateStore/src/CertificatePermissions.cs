using System;

namespace qualelia.CertificateStore
{
    [Flags]
    public enum CertificatePermissions
    {
        None = 0,
        SecureConnection = 0x0001,
        Authentication = 0x0002,
        // Names the manager (008) and the client grid (005) use: every stored certificate is
        // readable for secure connections, ApplicationCredentials is the authentication toggle.
        Read = SecureConnection,
        ApplicationCredentials = Authentication,
        /// <summary>
        /// Sets all 16 low bits, so it also covers flags not yet defined.
        /// </summary>
        All = 0xFFFF
    }
}
