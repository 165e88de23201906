/*
 * A request to export one certificate by thumbprint in a chosen format, optionally with its
 * private key, or only as a probe. The password is held only in encrypted form. The convenience
 * constructor encrypts a plain password through ICertificateStoreCryptographer, while the JSON
 * constructor takes text that is already encrypted.
 */
using System;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
    public class ExportCertificateArgs
    {
        [JsonPropertyName("thumb")]
        public readonly string Thumbprint; //thumbprint of the certificate to export

        [JsonPropertyName("encryptedPassword")]
        public string EncryptedPassword { get; } //encrypted password

        [JsonPropertyName("format")]
        public CertificateFormat Format; //file format (pkcs12, DER, PEM ...)

        [JsonPropertyName("inclPrivKey")]
        public bool IncludePrivateKey; //include private key in export

        [JsonPropertyName("probe")]
        public bool Probe; //if true, only check if export succeeds

        /// <summary>
        /// The chained constructor runs before this body, so with a null crypto the fields are
        /// first set with a null password and only then is CertificateStoreException thrown; the
        /// plain password is never stored.
        /// </summary>
        public ExportCertificateArgs(string thumbprint, string plainTextPassword, CertificateFormat format,
            bool bIncludePrivKey, bool bProbe, ICertificateStoreCryptographer crypto)
            : this(thumbprint, (crypto != null) ? crypto.Encrypt(plainTextPassword) : null, format, bIncludePrivKey,
                bProbe)
        {
            if (crypto == null)
                throw new CertificateStoreException("Crypto implementation not set", new ArgumentNullException("crypto"));
        }

        [JsonConstructor]
        public ExportCertificateArgs(string Thumbprint, string EncryptedPassword, CertificateFormat Format,
            bool IncludePrivateKey, bool Probe)
        {
            this.Thumbprint = Thumbprint;
            this.EncryptedPassword = EncryptedPassword;
            this.Format = Format;
            this.IncludePrivateKey = IncludePrivateKey;
            this.Probe = Probe;
        }
    }
}
