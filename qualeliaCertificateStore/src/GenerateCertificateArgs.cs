/*
 * Collects the parameters for generating a certificate, including X.509 extensions that are
 * serialized through CertificateExtensionConverter. It also offers helpers for formatting subject
 * name parts and for building a default application URI.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace qualelia.CertificateStore
{
    public class GenerateCertificateArgs
    {
        [JsonPropertyName("certificateName")]
        public string CertificateName;

        /// <summary>
        /// Holds the password as stored under encryptedPassword; nothing in this class encrypts it.
        /// </summary>
        [JsonPropertyName("encryptedPassword")]
        public string Password { get; set; }

        [JsonPropertyName("appName")]
        public string ApplicationName;

        [JsonPropertyName("appUrl")]
        public string ApplicationUri;

        [JsonPropertyName("lifeTimeMonths")]
        public int Lifetime;

        [JsonPropertyName("hashAlgorithm")]
        public HashAlgorithm Algorithm;

        [JsonPropertyName("keySize")]
        public int KeySize;

        [JsonPropertyName("distName")]
        public string DistinguishedName;

        [JsonPropertyName("extensions")]
        public List<CertificateExtension> Extensions;

        public GenerateCertificateArgs()
        {
            // Extensions starts as an empty list, so the lookup below can search it without a null
            // check.
            Extensions = new List<CertificateExtension>();
        }

        /// <summary>
        /// Returns the first extension whose ID is the subject alternative name OID, matched by ID
        /// rather than by type.
        /// </summary>
        public bool GetSubjectAlternativeNames(out CertificateExtension_SAN subjectAlternativeNames)
        {
            var el = Extensions.Find(el => el.ID == Org.BouncyCastle.Asn1.X509.X509Extensions.SubjectAlternativeName.Id);
            if (el == null)
            {
                subjectAlternativeNames = null;
                return false;
            }

            subjectAlternativeNames = el as CertificateExtension_SAN;
            return true;
        }

        public static string GetDefaultApplicationUri(string hostname, string appName)
        {
            // For hostname host1 and appName App this returns urn:host1:App; neither part is
            // escaped.
            return "urn:" + hostname + ":" + appName;
        }

        /// <summary>
        /// Returns the part unchanged if X509Name accepts it as a CN value, and otherwise wraps it
        /// in double quotes, so x would become "x".
        /// </summary>
        public static string FormatDNPart(string dnPart)
        {
            try
            {
                new X509Name("CN=" + dnPart);
                return dnPart;
            }
            catch { };                 //its not possible to put double capsule in X509Name, so assume it's not needed
            return "\"" + dnPart + "\"";
        }
    }
}
