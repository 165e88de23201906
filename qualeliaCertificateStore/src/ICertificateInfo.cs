/*
 * Describes a certificate reference by thumbprint, its required properties and a display name;
 * ICertificateInfo2 adds a structured display name.
 */
namespace qualelia.CertificateStore
{
    public interface ICertificateInfo
    {
        string Thumbprint { get; set; }
        
        CertificateRequirement CertificateRequirements { get; }
        
        string DisplayName { get; }
    }

    public interface ICertificateInfoDisplayNode
    {
        string DisplayName { get; }
    }

    public interface ICertificateInfo2 : ICertificateInfo
    {
        CertificateInfoDisplayName CertDisplayName { get; }
    }
}
