/*
 * Declares the trust enums and the public contract of the certificate store manager: lookup and
 * requirement checks, trust evaluation and chain verification, adding, removing, exporting,
 * generating and editing certificates, usage tracking and command dispatch.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace qualelia.CertificateStore.Manager
{
    /// <summary>
    /// In IsTrusted, None and FullChain give Unknown for certificates missing from the store; only
    /// FullParentChain walks issuers for those, and None checks a stored certificate alone.
    /// </summary>
    public enum TrustMode
    {
        None,
        FullChain,
        FullParentChain,
    }
    /// <summary>
    /// Unknown means no verdict, from a missing issuer or an undecidable self-signature, unlike
    /// Untrusted, which comes from an untrusted or expired stored entry.
    /// </summary>
    public enum TrustStatus
    {
        Trusted,
        Unknown,
        Untrusted
    }
    public interface ICertificateManager
    {
        TrustStatus IsTrusted(X509Certificate cert, TrustMode trustMode, bool bIgnoreDates);
        bool VerifyChain(X509Certificate endUserCert, X509Certificate[] chain, out string errorMsg);

        AddCertificateResult AddCertificate(AddCertificateArgs addArgs);
        bool AddCertificate(X509Certificate2 cert, bool bTrust, out string errorMsg);
        bool AddCertificate(X509Certificate cert, bool bTrust, out string errorMsg);
        bool RemoveCertificate(X509Certificate cert);
        bool RemoveCertificate(string thumbprint);

        CertificateExportState ExportCertificate(ExportCertificateArgs expArgs);

        Certificate GenerateCertificate(GenerateCertificateArgs args);

        GenerateCertificateArgs GetDefaultGenerationParameters();

        bool EditCertificate(EditCertificateArgs args);

        CertificateInfoDisplayName[] GetCertificateUsage(CertificateUsageArgs usArgs);
        bool DoCommand(CertificateManagerCommandArgs cmd, out string errorMsg, out object result);

        void TraceCertificates(ICertifiable root, int usageId);
        List<Certificate> GetCertificates();
        Certificate GetCertificate(string thumbprint, CertificateRequirement requirements, out CertificateRequirement missingReqs);
        Certificate GetCertificate(string thumbprint, CertificateRequirement requirements, string certName, out string errorMsg);
        List<Certificate> GetCertificateChain(string thumbprint);
        /// <summary>
        /// Only the overload with the default 30-day threshold is part of the contract.
        /// </summary>
        bool CheckChainExpirationDate(string thumbprint, out string errorMsg);
    }
}
