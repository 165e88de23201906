using Org.BouncyCastle.Asn1.X509;

namespace qualelia.CertificateStore
{
	/// <summary>
	/// Kinds of subject alternative name; the values are the GeneralName tags that CertificateSAN.ID
	/// holds.
	/// </summary>
	public enum CertificateSANType
	{
		DNSName = GeneralName.DnsName,
		IPAddress = GeneralName.IPAddress
	}
}
