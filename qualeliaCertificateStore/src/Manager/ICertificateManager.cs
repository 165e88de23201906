/*
 * Finds a certificate by thumbprint, reports unmet requirements through missingReqs, and checks a
 * BouncyCastle certificate against a chain.
 */
using Org.BouncyCastle.X509;

namespace qualelia.CertificateStore.Manager
{
    public interface ICertificateManager
    {
        Certificate GetCertificate(string thumbprint, CertificateRequirement requirements, out CertificateRequirement missingReqs);
        bool VerifyChain(X509Certificate endUserCert, X509Certificate[] chain, out string errorMsg);
    }
}
