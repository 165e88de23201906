/*
 * Keeps a store of certificates in memory, keyed by thumbprint, and mirrors it to an XML settings
 * file in which each certificate is a JSON blob built by CertificateStoreSerializer with the
 * store's cryptographer. Load first moves certificates from legacy folders into the store, then
 * reads the settings file, then merges a pending EventHub PEM file. Format versions 1 and 2 of the
 * settings file are saved again as format 3 and reloaded. Adding, removing, editing and generating
 * change the dictionary first, then call SaveXml, and undo the dictionary change when the file
 * cannot be written. Uploaded files are parsed by importer delegates chosen by extension, and
 * trust is decided by following issuer links among stored certificates, with the BouncyCastle PKIX
 * builder used for supplied chains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Serialization;
using System.Xml;
using Microsoft.Extensions.Logging;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Pkix;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.X509.Store;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using PasswordException = Org.BouncyCastle.Security.PasswordException;

namespace qualelia.CertificateStore.Manager
{
    /// <summary>
    /// Passwords are held in the Certificate objects in encrypted form and are decrypted through
    /// Crypt only while serializing, exporting or comparing them.
    /// </summary>
    public class CertificateManager : ICertificateManager
    {
        /// <summary>
        /// Keys are upper-case extensions without the dot; several keys share one importer, and
        /// AddCertificate drops the repeats with Distinct before trying them.
        /// </summary>
        private readonly Dictionary<string, CertificateImporter> certImporters;
        /// <summary>
        /// Format number written by SaveXml; Load also reads versions 1 and 2 and converts them by
        /// saving again.
        /// </summary>
        private const int SETTINGS_VERSION = 3;
        /// <summary>
        /// Full path of the settings file inside the store folder, fixed at construction.
        /// </summary>
        private readonly string certSettingsFile;
        /// <summary>
        /// Keyed by thumbprint string; loading checks that each key equals the certificate's own
        /// Thumbprint and empties the store when one does not.
        /// </summary>
        private readonly Dictionary<string, Certificate> certificates;
        /// <summary>
        /// One thumbprint-to-display-names map per usage group; the array length is fixed by the
        /// constructor, and TraceCertificates swaps each map out whole.
        /// </summary>
        private readonly Dictionary<string, CertificateInfoDisplayName[]>[] certUsages;
        /// <summary>
        /// Buffer size for the StreamReaders wrapped around import streams, which are opened with
        /// leaveOpen so that the next importer can rewind and reuse the stream.
        /// </summary>
        private const int StreamReaderDefaultBufferSize = 1024;

        /// <summary>
        /// nUsageGroups sets the number of usage groups; with zero, TraceCertificates rejects every
        /// usage id and GetCertificateUsage finds nothing.
        /// </summary>
        public CertificateManager(string certPath, string certSettingsFileName = "Settings.xml", ICertificateStoreCryptographer crypt = null, int nUsageGroups = 2)
        {
            certificates = new Dictionary<string, Certificate>();
            // Extensions are matched against this table after AddCertificate strips the dot and
            // upper-cases them, e.g. ".Pem" becomes "PEM".
            certImporters = new Dictionary<string, CertificateImporter>
            {
                { "PFX", TryImportPKCS12 },
                { "P12", TryImportPKCS12 },
                { "DER", TryImportX509Certificates },
                { "CER", TryImportX509Certificates },
                { "CERT", TryImportX509Certificates },
                { "CRT", TryImportX509Certificates },
                { "PEM", TryImportPemCertificates },
                { "P7B", TryImportPKCS7 },
            };
            certUsages = new Dictionary<string, CertificateInfoDisplayName[]>[nUsageGroups];
            for (int i = 0; i < nUsageGroups; i++)
            {
                certUsages[i] = new Dictionary<string, CertificateInfoDisplayName[]>();
            }
            CertificateStorePath = certPath;
            certSettingsFile = Path.Combine(certPath, certSettingsFileName);
            // An explicit cryptographer wins, then the serializer's shared one; with neither set,
            // the constructor throws before touching the disk.
            Crypt = crypt ?? CertificateStoreSerializer.Crypt ?? throw new ArgumentException("Crypto must be set", nameof(crypt));

            // make sure directory exists
            try
            {
                // A failure here is only logged; later SaveXml calls then fail to write and report
                // that through their return value.
                if (!Directory.Exists(certPath)) { Directory.CreateDirectory(certPath); }
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Failed to create directory for certificates: " + e.Message);
            }

            ApplicationName = "qualelia";
            // ServerAddress feeds the default certificate name and application URI, so a failing
            // host-name lookup falls back to "localhost" instead of aborting construction.
            try { ServerAddress = System.Net.Dns.GetHostName(); } catch { ServerAddress = "localhost"; }
            // LastChangeTime is returned by the GetLastChangeTime command and moves forward on
            // Load and on every SaveXml call, successful or not.
            LastChangeTime = DateTime.UtcNow;
        }

        /// <summary>
        /// May stay null; every log call goes through the null-conditional operator.
        /// </summary>
        public ILogger Logger { get; set; }
        public string ApplicationName { get; set; }
        public string ServerAddress { get; set; }
        public DateTime LastChangeTime { get; private set; }
        private ICertificateStoreCryptographer Crypt { get; }

        public string CertificateStorePath { get; }

        /// <summary>
        /// Reading errors are logged and swallowed, so a broken settings file leaves an empty or
        /// partial store instead of an exception.
        /// </summary>
        public void Load()
        {
            // Legacy folders are imported before the settings file is read. For versions 1 and 2
            // their certificates end up in the resaved file; for version 3, entries from the file
            // override them by thumbprint.
            ImportOldCertificateStore();

            // import certificates from file
            try
            {
                // ImportOldCertificateStore already writes the file when it is absent, so this
                // return is taken only when that write failed; it also skips the EventHub import
                // below.
                if (!File.Exists(certSettingsFile)) { return; }

                // Prohibiting DTDs makes a settings file that contains one throw and be logged as
                // a read error, and dropping whitespace nodes lets child enumeration see only
                // elements.
                using (var reader = new XmlTextReader(certSettingsFile)
                {
                    WhitespaceHandling = WhitespaceHandling.None,
                    DtdProcessing = DtdProcessing.Prohibit
                })
                {
                    var doc = new XmlDocument();
                    doc.Load(reader);

                    var certSettingsRoot = doc["CertificateSettings"];
                    // A root without a Version attribute throws a NullReferenceException here,
                    // which the catch below only logs; a non-numeric version skips loading without
                    // a message.
                    if (certSettingsRoot != null && int.TryParse(certSettingsRoot.Attributes["Version"].Value, out int version))
                    {
                        // Version 1 stores the raw certificate bytes with no password, so they are
                        // loaded with an empty one, and certificates with a key get an encrypted
                        // empty password.
                        if (version == 1)
                        {
                            foreach (XmlNode certElem in certSettingsRoot.SelectNodes("child::Certificate"))
                            {
                                var thumbprint = Utilities.XmlHelperWithoutSignalId.LoadAttributeString(certElem, "Thumbprint", "");
                                if (!string.IsNullOrEmpty(thumbprint))
                                {
                                    bool trusted = Utilities.XmlHelperWithoutSignalId.LoadElementBool(certElem, "Trusted", false);
                                    var perms = (CertificatePermissions)Utilities.XmlHelperWithoutSignalId.LoadElementInt(certElem, "Permissions", (int)CertificatePermissions.None);
                                    // A missing Certificate element yields null and the entry is
                                    // skipped.
                                    var encrCertData = Utilities.XmlHelperWithoutSignalId.LoadElementByteArray(certElem, "Certificate", null);
                                    if (encrCertData != null)
                                    {
                                        var x509Cert = CreateCertificate(encrCertData, "");
                                        certificates[thumbprint] = new Certificate(x509Cert,
                                            x509Cert.HasPrivateKey, trusted, perms, x509Cert.HasPrivateKey ? Crypt.Encrypt("") : null);
                                        x509Cert.Dispose();
                                    }
                                }
                            }
                            reader.Close();
                            // Reload writes the converted data as version 3 and rebuilds the
                            // dictionary from that document, so the in-memory entries match the
                            // document SaveXml built.
                            Reload();
                            // Versions 1 and 2 return here, so ImportEventHubCertificate and the
                            // LastChangeTime update at the end run only for version 3 files.
                            return;
                        }
                        else if (version == 2)
                        {
                            foreach (XmlNode certElem in certSettingsRoot.SelectNodes("child::Certificate"))
                            {
                                var thumbprint = Utilities.XmlHelperWithoutSignalId.LoadAttributeString(certElem, "Thumbprint", "");
                                if (!string.IsNullOrEmpty(thumbprint))
                                {
                                    // Each element's text is a JSON object holding trust flag,
                                    // permissions, certificate bytes and clear password; the using
                                    // block clears those fields once the element is handled.
                                    using (var encryptedCert = CertificateStoreSerializer.Deserialize<EncryptedCertificate>(certElem.InnerText))
                                    {
                                        var x509Cert = CreateCertificate(encryptedCert.Certificate, encryptedCert.Password);
                                        // A thumbprint mismatch empties the whole store and
                                        // throws; the outer catch logs it, so only an EventHub
                                        // certificate can end up in the store afterwards.
                                        if (thumbprint == x509Cert.Thumbprint)
                                        {
                                            Certificate cert;
                                            try
                                            {
                                                // Reading PrivateKey tests whether .NET can use the
                                                // key; when that throws, the entry is rebuilt from
                                                // the serialized bytes by Certificate.Deserialize
                                                // instead.
                                                var pk = x509Cert.PrivateKey;
                                                cert = new Certificate(x509Cert, x509Cert.HasPrivateKey, encryptedCert.Trusted, encryptedCert.Permissions, x509Cert.HasPrivateKey ? Crypt.Encrypt(encryptedCert.Password) : null);
                                            }
                                            catch
                                            {
                                                cert = new Certificate(null, null, encryptedCert.Trusted, encryptedCert.Permissions, Crypt.Encrypt(encryptedCert.Password));
                                                cert.Deserialize(encryptedCert.Certificate, encryptedCert.Password);
                                            }
                                            certificates[thumbprint] = cert;
                                            x509Cert.Dispose();
                                        }
                                        else
                                        {
                                            x509Cert.Dispose();
                                            certificates.Clear();
                                            throw new CertificateStoreException("The thumbprint " + thumbprint + " doesn't match the stored certificate in " + certSettingsFile + ".");
                                        }
                                    }
                                }
                            }
                            reader.Close();
                            Reload();
                            return;
                        }
                        else if (version == 3)
                        {
                            // Version 3 entries are added to the dictionary on top of anything the
                            // legacy import put there.
                            Load(certSettingsRoot);
                        }
                        else
                        {
                            // The message reaches only the debug log, because the catch below
                            // swallows this exception.
                            throw new CertificateStoreException(string.Format("Unable to read certificate settings format version {0}, version 1 and 2 are supported.", version));
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Error reading certificate settings: " + e.Message);
            }

            // Runs after the settings are loaded, so an EventHub certificate replaces any stored
            // entry with the same thumbprint and is saved together with the others.
            ImportEventHubCertificate();

            LastChangeTime = DateTime.UtcNow;
        }

        /// <summary>
        /// SaveXml returns the document even when writing failed, so the reload works from the
        /// in-memory document either way.
        /// </summary>
        private void Reload()
        {
            // Save settings to xml, in the process reserializing the certificates, and clear them.
            // The reserialized certificates are then imported again, resulting in certificates that are in sync with the xml.
            var doc = SaveXml().Doc;
            certificates.Clear();
            Load(doc.DocumentElement);
        }

        /// <summary>
        /// Builds each entry from the serialized certificate bytes and the clear password, keeping
        /// the password re-encrypted. Elements without a Thumbprint attribute are skipped, and one
        /// mismatching thumbprint clears everything loaded so far and throws.
        /// </summary>
        private void Load(XmlNode certSettingsRoot)
        {
            foreach (XmlNode certElem in certSettingsRoot.SelectNodes("child::Certificate"))
            {
                var thumbprint = Utilities.XmlHelperWithoutSignalId.LoadAttributeString(certElem, "Thumbprint", "");
                if (!string.IsNullOrEmpty(thumbprint))
                {
                    using (var encryptedCert = CertificateStoreSerializer.Deserialize<EncryptedCertificate>(certElem.InnerText))
                    {
                        // The store keeps only the encrypted password; the clear one is used just
                        // for Deserialize and is dropped when the using block ends.
                        var cert = new Certificate(null, null, encryptedCert.Trusted, encryptedCert.Permissions, Crypt.Encrypt(encryptedCert.Password));
                        cert.Deserialize(encryptedCert.Certificate, encryptedCert.Password);
                        if (thumbprint == cert.Thumbprint)
                        {
                            certificates[thumbprint] = cert;
                        }
                        else
                        {
                            certificates.Clear();
                            throw new CertificateStoreException("The thumbprint " + thumbprint + " doesn't match the stored certificate in " + certSettingsFile + ".");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discards the success flag; the class's own mutating methods call SaveXml directly so
        /// that they can roll back on failure.
        /// </summary>
        public void Save()
        {
            SaveXml();
        }

        /// <summary>
        /// Rebuilds the whole document from the dictionary on every call, with no partial update,
        /// so a successful write leaves the file holding exactly the current dictionary.
        /// </summary>
        private (XmlDocument Doc, bool Success) SaveXml()
        {
            // Set before writing, so a failed write still advances LastChangeTime.
            LastChangeTime = DateTime.UtcNow;

            var projSettingsDoc = new XmlDocument();
            var projSettingsRoot = projSettingsDoc.CreateElement("CertificateSettings");
            projSettingsRoot.SetAttribute("Version", SETTINGS_VERSION.ToString());
            projSettingsDoc.AppendChild(projSettingsRoot);

            foreach (var cert in certificates)
            {
                // The password is decrypted twice, once to serialize the certificate and once to
                // place it in the JSON object; the using block drops the clear values after the
                // element is built.
                using (var encrCert = new EncryptedCertificate()
                {
                    Trusted = cert.Value.Trusted,
                    Permissions = cert.Value.Permissions,
                    Certificate = cert.Value.Serialize(Crypt.Decrypt(cert.Value.Password)),
                    Password = Crypt.Decrypt(cert.Value.Password)
                })
                {
                    var certElem = projSettingsDoc.CreateElement("Certificate");
                    Utilities.XmlHelperWithoutSignalId.WriteAttribute(certElem, "Thumbprint", cert.Key);
                    // The thumbprint stays readable as an attribute, while the rest goes into the
                    // element text produced by ToJson with the store's cryptographer.
                    certElem.InnerText = CertificateStoreSerializer.ToJson(encrCert, Crypt);
                    projSettingsRoot.AppendChild(certElem);
                }
            }

            bool success = WriteXmlFile(projSettingsDoc);
            return (projSettingsDoc, success);
        }
        /// <summary>
        /// Creates or truncates the settings file and writes an indented UTF-8 document; any
        /// exception is logged at debug level and turned into false.
        /// </summary>
        private bool WriteXmlFile(XmlDocument projSettingsDoc)
        {
            // create settings xml
            try
            {
                var xmlWriter = new XmlTextWriter(certSettingsFile, Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();
                projSettingsDoc.WriteTo(xmlWriter);
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                xmlWriter.Close();
                return true;
            }
            catch (Exception e) { Logger?.LogDebug("Error writing certificate settings: " + e.Message); }
            return false;
        }

        /// <summary>
        /// Fills the CertStringFormat resource with subject, issuer, upper-case hexadecimal serial,
        /// local validity dates and thumbprint. Each comma in a DN gets a following space, e.g.
        /// "CN=a,O=b" becomes "CN=a, O=b"; null gives "".
        /// </summary>
        public static string GetString(X509Certificate cert)
        {
            if (cert == null) return "";

            return string.Format(Properties.Resources.CertStringFormat, cert.SubjectDN.ToString().Replace(",", ", "),
                 cert.IssuerDN.ToString().Replace(",", ", "), cert.SerialNumber.ToString(16).ToUpperInvariant(),
                 cert.NotBefore.ToLocalTime(), cert.NotAfter.ToLocalTime(), Certificate.GetThumbprintString(cert));
        }
        /// <summary>
        /// Same as GetString without the serial number and thumbprint.
        /// </summary>
        public static string GetShortString(X509Certificate cert)
        {
            if (cert == null) return "";

            return string.Format(Properties.Resources.CertShortStringFormat, cert.SubjectDN.ToString().Replace(",", ", "),
                 cert.IssuerDN.ToString().Replace(",", ", "), cert.NotBefore.ToLocalTime(), cert.NotAfter.ToLocalTime());
        }

        /// <summary>
        /// Null counts as not valid; otherwise the certificate's own IsValidNow decides.
        /// </summary>
        private static bool HasValidDate(X509Certificate cert)
        {
            if (cert == null) { return false; }
            return cert.IsValidNow;
        }

        /// <summary>
        /// Decides trust by walking issuers found among stored certificates with FindIssuer. For a
        /// certificate not in the store, only FullParentChain walks: a self-signed start gives
        /// Unknown, a missing issuer Unknown, an untrusted or (unless bIgnoreDates) expired issuer
        /// Untrusted, and reaching a self-signed issuer Trusted. A stored certificate must itself
        /// be trusted and date-valid; None then stops with Trusted, and other modes walk upward the
        /// same way.
        /// </summary>
        public TrustStatus IsTrusted(X509Certificate cert, TrustMode trustMode, bool bIgnoreDates)
        {
            Certificate storeCert = GetCertificate(Certificate.GetThumbprintString(cert), CertificateRequirement.None, out _);

            if (storeCert == null)
            {
                // certificate is not in the store
                // if trust mode is full chain, certificate must be in store
                if (trustMode == TrustMode.None || trustMode == TrustMode.FullChain)
                {
                    return TrustStatus.Unknown;
                }
                else
                {
                    X509Certificate currentCert = cert;

                    while (currentCert != null)
                    {
                        // IsSelfSigned may return null when it cannot decide, which ends the check
                        // with Unknown.
                        bool? isSelfSignedCert = currentCert.IsSelfSigned();

                        if (!isSelfSignedCert.HasValue) return TrustStatus.Unknown;
                        // if certificate is self signed we've reached the end of the trust chain and hence the certificate is trusted.
                        if (isSelfSignedCert.Value)
                        {
                            // first certificate is self signed
                            if (currentCert == cert)
                            {
                                // An unknown self-signed certificate has no stored issuer to vouch
                                // for it, so it stays Unknown; only a self-signed ancestor ends
                                // the walk as Trusted.
                                return TrustStatus.Unknown;
                            }
                            else
                            {
                                return TrustStatus.Trusted;
                            }
                        }
                        // look for issuer
                        var issuer = currentCert.FindIssuer(certificates.Values);
                        if (issuer == null)
                        {
                            return TrustStatus.Unknown;
                        }
                        else if (!issuer.Trusted || (!bIgnoreDates && !HasValidDate(issuer.Cert)))
                        {
                            // The issuer is tested before the walk moves on to it, so a
                            // self-signed root has already passed the trust and date test when the
                            // next iteration returns Trusted.
                            return TrustStatus.Untrusted;
                        }
                        currentCert = issuer.Cert;
                    }
                }
            }
            else
            {
                // the certificate is in the store explicitly.
                // it is trusted if it and all certificates in the chain up to the end are trusted
                if (!storeCert.Trusted || (!bIgnoreDates && !HasValidDate(storeCert.Cert)))
                {
                    return TrustStatus.Untrusted;
                }
                if (trustMode == TrustMode.None)
                {
                    // since this is just a check, storeCert must be trusted explicitly. 
                    return TrustStatus.Trusted;
                }

                // Example: stored trusted A is issued by stored B, which is trusted but expired,
                // with FullChain and bIgnoreDates false. A is not self-signed, FindIssuer returns
                // B, the loop condition fails on B's date and the result is Untrusted.
                Certificate currentCert = storeCert;
                do
                {
                    bool? isSelfSignedCert = currentCert.Cert.IsSelfSigned();
                    if (!isSelfSignedCert.HasValue) return TrustStatus.Unknown;
                    // if certificate is self signed we've reached the end of the trust chain and hence the certificate is trusted.
                    if (isSelfSignedCert.Value)
                    {
                        return TrustStatus.Trusted;
                    }
                    // look for issuer
                    currentCert = currentCert.Cert.FindIssuer(certificates.Values);
                    // The loop condition tests each issuer's trust and date before the next
                    // self-signed check, so the start certificate is tested only by the check
                    // above the loop.
                    if (currentCert == null)
                    {
                        return TrustStatus.Unknown;
                    }
                }
                while (currentCert.Trusted && (bIgnoreDates || HasValidDate(currentCert.Cert)));
                return TrustStatus.Untrusted;
            }

            return TrustStatus.Unknown;
        }

        /// <summary>
        /// Returns false with a resource message in errorMsg on any failure. A missing or
        /// one-element chain falls back to IsTrusted with FullParentChain. A longer chain must
        /// start with endUserCert, and its last element becomes the only trust anchor for a PKIX
        /// path build without revocation checks. The built path is then checked one certificate at
        /// a time, and the first Trusted or Untrusted verdict decides.
        /// </summary>
        public bool VerifyChain(X509Certificate endUserCert, X509Certificate[] chain, out string errorMsg)
        {
            errorMsg = "";
            if (endUserCert == null)
            {
                errorMsg = Properties.Resources.InvalidCertificate;
                return false;
            }

            try
            {
                int chainLength = chain != null ? chain.Length : 0;
                // The chain is expected leaf-first; a chain given root-first fails here.
                if (chainLength > 0 && !endUserCert.Equals(chain[0]))
                {
                    errorMsg = Properties.Resources.FirstChainElementInvalid;
                    return false;
                }
                if (chainLength <= 1)
                {
                    bool trusted = IsTrusted(endUserCert, TrustMode.FullParentChain, false) == TrustStatus.Trusted;
                    if (!trusted)
                        errorMsg = Properties.Resources.ChainNotTrusted;
                    return trusted;
                }

                // The last element is treated as the root and becomes the sole trust anchor,
                // whether or not the store holds it.
                var rootCert = chain[chain.Length - 1];
                var trustAnchors = new HashSet<TrustAnchor>
                {
                    new TrustAnchor(rootCert, null)
                };

                X509CertStoreSelector target = new X509CertStoreSelector();
                target.Certificate = endUserCert;

                var pkixChainBuilder = new PkixCertPathBuilder();
                var pkixBuilderParams = new PkixBuilderParameters(trustAnchors, target)
                {
                    IsRevocationEnabled = false,
                };
                // Lets certificates with a critical extended key usage extension pass path
                // building, see ExtKeyUsageRemover.
                pkixBuilderParams.AddCertPathChecker(new ExtKeyUsageRemover());
                // Reverse then Skip(1) drops only the anchor, so the builder's store holds the
                // end-user certificate and all intermediates, e.g. [leaf, mid, root] gives {mid,
                // leaf}.
                pkixBuilderParams.AddStoreCert(CollectionUtilities.CreateStore(chain.AsEnumerable().Reverse().Skip(1)));

                // Build throws when no valid path exists, which the catch below turns into an
                // InvalidCertChain message.
                var result = pkixChainBuilder.Build(pkixBuilderParams);

                if (result.CertPath?.Certificates == null)
                {
                    errorMsg = Properties.Resources.InvalidCertChain;
                    return false;
                }

                // The built path runs from the end-user certificate toward the anchor, which it
                // excludes. An Unknown verdict moves on to the next certificate, and if every
                // certificate is Unknown the chain is reported as not trusted.
                foreach (X509Certificate cert in result.CertPath.Certificates)
                {
                    var isTrusted = IsTrusted(cert, TrustMode.FullParentChain, false);
                    if (isTrusted == TrustStatus.Trusted) return true;
                    if (isTrusted == TrustStatus.Untrusted)
                    {
                        errorMsg = Properties.Resources.ChainNotTrusted;
                        return false;
                    }
                }
                errorMsg = Properties.Resources.ChainNotTrusted;
                return false;
            }
            catch (Exception e)
            {
                errorMsg = Properties.Resources.InvalidCertChain + ": " + e.Message;
            }
            return false;
        }

        /// <summary>
        /// Imports an uploaded file from the store's Temp folder. The extension picks the first
        /// importer to try, and the others follow; a password problem stops the search with
        /// IncorrectPass or PasswordRequired, and otherwise the first importer that yields
        /// certificates decides. Parsed certificates are merged by thumbprint and saved, and the
        /// merge is undone when the save fails. The temp file is deleted afterwards unless a
        /// password is still needed, so a second call with the password can read it again.
        /// </summary>
        public AddCertificateResult AddCertificate(AddCertificateArgs addArgs)
        {
            // A null argument is reported with the FileDoesNotExist message filled with the
            // InvalidInputArguments text.
            if (addArgs == null) { return new AddCertificateResult(false, string.Format(Properties.Resources.FileDoesNotExist, Properties.Resources.InvalidInputArguments)); }

            var fileName = addArgs.Location;
            var pass = addArgs.Password;
            if (string.IsNullOrEmpty(fileName))
                return new AddCertificateResult(false, string.Format(Properties.Resources.FileDoesNotExist, fileName));

            var filePath = fileName;
            bool bDelete = true;
            string ex;
            // Only the bare file name is kept, so the file is always looked up under the store's
            // Temp folder, e.g. "x\cert.pfx" becomes Temp\cert.pfx inside CertificateStorePath.
            try { fileName = Path.GetFileName(fileName); }
            catch (Exception e) { return new AddCertificateResult(false, string.Format(Properties.Resources.ErrorParsingFilename, fileName, e.Message)); }
            filePath = Path.Combine(CertificateStorePath, "Temp", fileName);
            if (!File.Exists(filePath)) { return new AddCertificateResult(false, string.Format(Properties.Resources.FileDoesNotExist, fileName)); }
            // CleanupOnly lets a caller discard an uploaded file without importing it; success is
            // reported even when the deletion fails.
            if (addArgs.CleanupOnly)
            {
                // try to delete certificate in temp folder
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                    Logger?.LogWarning("Certificate file " + filePath + " couldn't be deleted.");
                }
                return new AddCertificateResult(true, null);
            }

            // ".pfx" becomes "PFX"; a file without an extension gives "", which matches no key, so
            // every importer is tried in table order.
            ex = Path.GetExtension(filePath).ToUpperInvariant();
            if (ex.StartsWith(".") && ex.Length > 1) ex = ex.Substring(1);

            List<Certificate> parsedCertificates = new List<Certificate>();
            try
            {
                using (var rawData = new FileStream(filePath, FileMode.Open))
                {
                    IEnumerable<CertificateImporter> tryImporters;
                    // Prepend puts the matching importer first, and Distinct drops its later copy
                    // as well as the repeats in the table, e.g. for "CRT" the X.509 importer runs
                    // first and then each other importer once.
                    if (certImporters.TryGetValue(ex, out var importerForEx)) tryImporters = certImporters.Values.Prepend(importerForEx).Distinct(); // try to start with the matching importer by extension
                    else tryImporters = certImporters.Values.Distinct();

                    foreach (var importer in tryImporters)
                    {
                        // Each importer reads from the current position, and a failed attempt
                        // leaves the position wherever it stopped.
                        rawData.Seek(0, SeekOrigin.Begin); // set steam back to start
                        if (!importer(rawData, pass, out bool requiresPassword, out string errMsg, parsedCertificates))
                        {
                            // TryImportPemCertificates sets this text when decryption of a PEM key
                            // fails, so a wrong PEM password is reported at once instead of asking
                            // for it again.
                            if (!string.IsNullOrEmpty(errMsg) && errMsg.Contains("wrong password")) // ugly, but works
                            {
                                return new AddCertificateResult(false, Properties.Resources.IncorrectPass); // prevent request for password from being sent again
                            }
                            else if (requiresPassword)
                            {
                                // An empty error message with PasswordRequired set tells the
                                // caller to ask for a password and call again with the same file
                                // name.
                                var aCres = new AddCertificateResult(false, "") { PasswordRequired = true };
                                bDelete = false;
                                return aCres;
                            }
                            else
                            {
                                // A failure with no password issue means only that the format did
                                // not match; the next importer is tried.
                                continue;
                            }
                        }
                        else if (parsedCertificates.Count > 0)
                        {
                            // An importer that succeeds but yields no certificates falls through
                            // to the next importer as well; parsedCertificates is shared across
                            // all attempts.
                            AddCertificateResult aCres = new AddCertificateResult(true, null);
                            HashSet<string> dThumbprints = new HashSet<string>(); // duplicate thumbprints
                            HashSet<string> addThumbprints = new HashSet<string>(); // added thumbprints
                            Dictionary<string, Certificate> replacedCerts = new Dictionary<string, Certificate>(); // replaced entries
                            foreach (var cert in parsedCertificates)
                            {
                                // Example: the store holds X with a key and the file holds X twice
                                // without one; both copies are skipped, X is listed as a duplicate
                                // and nothing changes. If the stored X has no key, the first copy
                                // records it in replacedCerts and the second does not overwrite
                                // that record.
                                if (certificates.TryGetValue(cert.Thumbprint, out var currentCert))
                                {
                                    dThumbprints.Add(cert.Thumbprint);
                                    if (currentCert.HasPrivateKey && !cert.HasPrivateKey) continue; // Dont add certificates without private key if we already have one with private key
                                    if (!addThumbprints.Contains(cert.Thumbprint)) replacedCerts[cert.Thumbprint] = currentCert;
                                }
                                // A thumbprint that is already present is overwritten unless the
                                // existing entry has a private key and the new one does not.
                                // Replaced entries are kept in replacedCerts and restored if the
                                // save fails.
                                certificates[cert.Thumbprint] = cert;
                                addThumbprints.Add(cert.Thumbprint);
                            }
                            // Lists every parsed certificate, including skipped duplicates and
                            // repeats within the file.
                            aCres.Thumbprints = parsedCertificates.Select(el => el.Thumbprint).ToList();
                            aCres.DuplicateThumbprints = dThumbprints.ToList();
                            // The rollback removes every added thumbprint first and then restores
                            // the replaced entries; replaced thumbprints are also in
                            // addThumbprints, so the reverse order would delete the restored
                            // originals.
                            if (!SaveXml().Success)
                            {
                                aCres.Success = false;
                                aCres.ErrorMsg = string.Format(Properties.Resources.ErrorAddingCertificate, fileName);
                                foreach (string thumbprint in addThumbprints)
                                {
                                    certificates.Remove(thumbprint);
                                }
                                foreach (var replaced in replacedCerts)
                                {
                                    certificates[replaced.Key] = replaced.Value;
                                }
                                Logger?.LogWarning("The welrofen may be in an invalid state, because the settings file is not writable");
                            }
                            return aCres;
                        }
                    }
                    // Reached when no importer produced a certificate and none asked for a
                    // password.
                    return new AddCertificateResult(false, Properties.Resources.CertParse_UnsupportedFormat);
                }
            }
            catch (Exception e)
            {
                // An exception from opening the file, or one an importer does not catch itself,
                // ends up here; the finally block still deletes the file.
                return new AddCertificateResult(false, string.Format(Properties.Resources.ErrorParsingCertificate, fileName, e.Message));
            }
            finally
            {
                // bDelete is cleared only on the password-required path, which keeps the file for
                // the retry.
                if (bDelete)
                {
                    // try to delete certificate in temp folder
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch
                    {
                        Logger?.LogWarning("Certificate file " + filePath + " couldn't be deleted");
                    }
                }
            }
        }

        /// <summary>
        /// Stores the certificate as trusted or untrusted with Read permission and an encrypted
        /// empty password. A failed save removes the entry, restores any earlier entry under the
        /// same thumbprint, and returns false with a message.
        /// </summary>
        public bool AddCertificate(X509Certificate2 cert, bool bTrust, out string errorMsg)
        {
            if (cert == null)
            {
                errorMsg = Properties.Resources.InvalidCertificate;
                return false;
            }
            // previousCert stays null when the thumbprint is new, so the rollback below then only
            // removes the entry.
            certificates.TryGetValue(cert.Thumbprint, out var previousCert);
            certificates[cert.Thumbprint] = new Certificate(cert, cert.HasPrivateKey, bTrust, CertificatePermissions.Read, null)
            {
                Password = Crypt.Encrypt("")
            };
            if (!SaveXml().Success)
            {
                certificates.Remove(cert.Thumbprint);
                if (previousCert != null) certificates[cert.Thumbprint] = previousCert;
                errorMsg = string.Format(Properties.Resources.ErrorAddingCertificate, cert.Thumbprint);
                return false;
            }
            errorMsg = null;
            return true;
        }

        /// <summary>
        /// BouncyCastle counterpart of the overload above: the entry has no private key, Read
        /// permission and an encrypted empty password. A failed save restores any earlier entry
        /// under the same thumbprint.
        /// </summary>
        public bool AddCertificate(X509Certificate cert, bool bTrust, out string errorMsg)
        {
            if (cert == null)
            {
                errorMsg = Properties.Resources.InvalidCertificate;
                return false;
            }
            var newCert = new Certificate(cert, null, bTrust, CertificatePermissions.Read, null) { Password = Crypt.Encrypt("") };
            string thumbprint = newCert.Thumbprint; // Compute the thumbprint before adding the certificate (in bouncy thumbprint computation is already costly and done with a lock)
            certificates.TryGetValue(thumbprint, out var previousCert);
            certificates[thumbprint] = newCert;
            if (!SaveXml().Success)
            {
                certificates.Remove(thumbprint);
                if (previousCert != null) certificates[thumbprint] = previousCert;
                errorMsg = string.Format(Properties.Resources.ErrorAddingCertificate, thumbprint);
                return false;
            }
            errorMsg = null;
            return true;
        }

        /// <summary>
        /// Used for DER, CER, CERT and CRT files; the password is ignored, and bNeedPass is never
        /// set. A readable stream with no certificates still returns true with nothing added, which
        /// AddCertificate treats as a non-match.
        /// </summary>
        private bool TryImportX509Certificates(Stream stream, string password, out bool bNeedPass, out string errorMsg, List<Certificate> parsedCerts)
        {
            bNeedPass = false;
            errorMsg = "";

            try
            {
                var certParser = new X509CertificateParser();
                var certs = certParser.ReadCertificates(stream);
                foreach (X509Certificate c in certs)
                {
                    // Imported certificates are trusted with Read permission and carry no key or
                    // password; AddCertificate keeps an existing keyed entry instead of such a
                    // copy.
                    parsedCerts.Add(new Certificate(c, null, true, CertificatePermissions.Read, null));
                }
                return true;
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }
            return false;
        }
        /// <summary>
        /// Accepts PEM-armoured PKCS#7 content only: each ContentInfo object read is re-encoded and
        /// its certificates extracted, and other PEM objects are ignored. The password is not used.
        /// </summary>
        private bool TryImportPKCS7(Stream stream, string password, out bool bNeedPass, out string errorMsg, List<Certificate> parsedCerts)
        {
            bNeedPass = false;
            errorMsg = "";

            try
            {
                // IPasswordFinder = null - dont support p7b with private keys.
                IPasswordFinder pswFinder = null;
                // leaveOpen is true, so disposing the reader does not close the FileStream that
                // AddCertificate rewinds for the next importer.
                using (TextReader fileReader = new StreamReader(stream, Encoding.UTF8, true, StreamReaderDefaultBufferSize, true)) // dont close stream
                {
                    var pemReader = new PemReader(fileReader, pswFinder);
                    object readObj;
                    while ((readObj = pemReader.ReadObject()) != null)
                    {
                        if (readObj is ContentInfo certContainer)
                        {
                            var certParser = new X509CertificateParser();
                            var certs = certParser.ReadCertificates(certContainer.GetEncoded());
                            foreach (X509Certificate c in certs)
                            {
                                parsedCerts.Add(new Certificate(c, null, true, CertificatePermissions.Read, null));
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }
            return false;
        }
        /// <summary>
        /// Reads a PEM file that may mix certificates, RSA private keys and PKCS#7 containers. Keys
        /// are paired with certificates by equal RSA modulus only after the whole file is read, so
        /// their order in the file does not matter. Password problems are reported through
        /// bNeedPass or through the "wrong password" text that AddCertificate checks for.
        /// </summary>
        private bool TryImportPemCertificates(Stream stream, string password, out bool bNeedPass, out string errorMsg, List<Certificate> parsedCerts)
        {
            // Starts true whenever a password was supplied and is otherwise set only by the
            // PasswordException handler.
            bNeedPass = password != null;
            errorMsg = "";

            try
            {
                // The finder hands the password to PemReader when it meets an encrypted object.
                IPasswordFinder pswFinder = new PasswordFinderImpl(password);
                using (TextReader fileReader = new StreamReader(stream, Encoding.UTF8, true, StreamReaderDefaultBufferSize, true)) // dont close stream
                {
                    var pemReader = new PemReader(fileReader, pswFinder);
                    List<Certificate> candidateParsedCerts = new List<Certificate>();
                    // A second key with the same modulus makes Add throw, which ends the import
                    // through the generic catch.
                    Dictionary<BigInteger, AsymmetricKeyParameter> pKeys = new Dictionary<BigInteger, AsymmetricKeyParameter>();
                    object readObj;
                    while ((readObj = pemReader.ReadObject()) != null)
                    {
                        if (readObj is X509Certificate cert)
                        {
                            candidateParsedCerts.Add(new Certificate(cert, null, true, CertificatePermissions.Read, null));
                        }
                        else if (readObj is RsaPrivateCrtKeyParameters privKey)
                        {
                            pKeys.Add(privKey.Modulus, privKey);
                        }
                        else if (readObj is ContentInfo certContainer)
                        {
                            var certParser = new X509CertificateParser();
                            var certs = certParser.ReadCertificates(certContainer.GetEncoded());
                            foreach (X509Certificate c in certs)
                            {
                                // Certificates from a PKCS#7 container go straight to the result
                                // and are never paired with a key.
                                parsedCerts.Add(new Certificate(c, null, true, CertificatePermissions.Read, null));
                            }
                        }
                    }
                    foreach (var cert in candidateParsedCerts)
                    {
                        // Only RSA certificates can receive a key; a certificate whose modulus has
                        // no key in the file is added without one.
                        if (cert.Cert.GetPublicKey() is RsaKeyParameters rsaParams && pKeys.TryGetValue(rsaParams.Modulus, out var privKey))
                        {
                            cert.PrivateKey = privKey;
                            // The supplied password is kept encrypted with the certificate,
                            // because SaveXml and ExportCertificate later decrypt it to protect
                            // the key.
                            cert.Password = Crypt.Encrypt(password);
                        }
                        parsedCerts.Add(cert);
                    }
                    return true;
                }
            }
            catch (PasswordException)
            {
                // PemReader throws this when it needs a password the finder cannot supply;
                // AddCertificate answers with PasswordRequired.
                bNeedPass = true;
            }
            catch (PemException e) when (e.Message.Contains("InvalidCipherTextException")) // For some reason Pkcs7 password exceptions are not caught - its super ugly but works
            {
                errorMsg = "wrong password";
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }
            return false;
        }
        /// <summary>
        /// Reads PFX and P12 files in two passes over the same stream. A structural parse detects a
        /// MAC, which means a password is needed, and Pkcs12Store.Load then reads the entries and
        /// fails on a wrong password. Each key entry adds its first chain certificate with the key
        /// and the encrypted password, and the rest of its chain without keys; plain certificate
        /// entries are added without keys.
        /// </summary>
        private bool TryImportPKCS12(Stream stream, string password, out bool bNeedPass, out string errorMsg, List<Certificate> parsedCerts)
        {
            bNeedPass = false;
            errorMsg = "";

            try
            {
                // try to predict that a password will be required. This is the easy part according to bouncycastle library readme. The hard part is to handle wrond passwords with pkcs12 generically
                Pkcs12Store certStore = new Pkcs12StoreBuilder().Build();
                stream.Seek(0, SeekOrigin.Begin); // make sure begin of stream
                var asn1_data = Asn1Object.FromStream(stream);
                var pfx = Pfx.GetInstance(asn1_data);
                // A MAC with no password returns early with bNeedPass, so the caller is asked for
                // a password before any load is tried; an empty string counts as a supplied
                // password and goes on to Load.
                if (pfx.MacData != null && password == null)
                {
                    bNeedPass = true;
                    return false;
                }

                // this operation will also test (hard way) if password is wrong
                stream.Seek(0, SeekOrigin.Begin); // make sure begin of stream and reuse same stream - Certificate(byte[]) overload throws
                // A null password passes a null char array; a wrong one makes Load throw, and its
                // message is returned in errorMsg.
                certStore.Load(stream, password?.ToCharArray());

                foreach (var alias in certStore.Aliases)
                {
                    if (certStore.IsKeyEntry(alias))
                    {
                        AsymmetricKeyEntry certKey = certStore.GetKey(alias);
                        X509CertificateEntry[] certChain = certStore.GetCertificateChain(alias);
                        // A key entry without its key or chain aborts the import of the whole file
                        // with a resource message.
                        if (certKey == null) { errorMsg = Properties.Resources.Pkcs12Parse_PrivKeyError; return false; }
                        if (certChain == null) { errorMsg = Properties.Resources.Pkcs12Parse_CertChainError; return false; }

                        // Certificates shared by several chains are added once per chain;
                        // AddCertificate merges them by thumbprint.
                        parsedCerts.Add(new Certificate(certChain[0].Certificate, certKey.Key, true, CertificatePermissions.Read, Crypt.Encrypt(password)));
                        for (int i = 1; i < certChain.Length; i++)
                        {
                            parsedCerts.Add(new Certificate(certChain[i].Certificate, null, true, CertificatePermissions.Read, null));
                        }
                    }
                    else if (certStore.IsCertificateEntry(alias))
                    {
                        X509CertificateEntry cert = certStore.GetCertificate(alias);
                        if (cert == null) { errorMsg = Properties.Resources.Pkcs12Parse_CertError; return false; }
                        parsedCerts.Add(new Certificate(cert.Certificate, null, true, CertificatePermissions.Read, null));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Looks the certificate up by the thumbprint string Certificate computes for BouncyCastle
        /// certificates and removes it through the string overload.
        /// </summary>
        public bool RemoveCertificate(X509Certificate cert)
        {
            if (cert == null) { return false; }
            return RemoveCertificate(Certificate.GetThumbprintString(cert));
        }

        /// <summary>
        /// Returns false for an unknown thumbprint or a failed save; after a failed save the
        /// removed entry is put back, so memory and file stay in step.
        /// </summary>
        public bool RemoveCertificate(string thumbprint)
        {
            if (certificates.TryGetValue(thumbprint, out var cert))
            {
                // try to remove certificate
                if (!certificates.Remove(thumbprint))
                {
                    Logger?.LogDebug("Error trying to remove certificate from store: certificate not found");
                    return false;
                }

                bool success = SaveXml().Success;

                // if saving failed is not possible to re-add the trusted certificate...
                if (!success)
                {
                    // re-add the trusted certificate
                    certificates[thumbprint] = cert;
                    Logger?.LogWarning("Certificate couldn't be removed, because writing to the settings file failed");
                }

                return success;
            }
            return false;
        }

        /// <summary>
        /// Works in stages. The thumbprint must be in the store; a private-key export needs a
        /// stored password and a supplied one; Probe stops before any export; and the supplied
        /// password must equal the stored one. The export is then written to Temp\Export.pfx or
        /// Temp\Export.cer, replacing an earlier export, and the returned state tells the caller
        /// which step comes next.
        /// </summary>
        public CertificateExportState ExportCertificate(ExportCertificateArgs expArgs)
        {
            if (expArgs == null)
            {
                return CertificateExportState.GenericError;
            }

            string thumbprint = expArgs.Thumbprint;

            // try to find this thumbprint in the store
            if (!certificates.TryGetValue(thumbprint, out var cert))
            {
                Logger?.LogDebug("Error exporting certificate: certificate not in store");
                return CertificateExportState.ThumbprintNotInStore;
            }

            // if we want to export private key and certificate has encrypted password -> checkpassword()
            bool bHasPassword = !string.IsNullOrEmpty(Crypt.Decrypt(cert.Password));
            // The password checks apply only when a key is both present and requested; exporting a
            // keyed certificate without its key needs no password.
            if (cert.HasPrivateKey && expArgs.IncludePrivateKey)
            {
                // A keyed certificate stored with an empty password cannot be exported with its
                // key and is reported as StoreInvalidState.
                if (!bHasPassword) { return CertificateExportState.StoreInvalidState; }
                else
                {
                    if (bHasPassword && string.IsNullOrEmpty(Crypt.Decrypt(expArgs.EncryptedPassword)))
                        return CertificateExportState.NeedPassword;
                }
            }
            // Probe reports CanExportWithoutPass once the checks above pass; the supplied password
            // is compared with the stored one only further down.
            if (expArgs.Probe) return CertificateExportState.CanExportWithoutPass;

            byte[] exportedCert = null;
            try
            {
                if (expArgs.IncludePrivateKey)
                {
                    if (CheckCertificatePassword(expArgs.Thumbprint, expArgs.EncryptedPassword))
                    {
                        // Format None defaults to PKCS#12 with a key and to DER without one.
                        exportedCert = cert.Export(Crypt.Decrypt(expArgs.EncryptedPassword), expArgs.Format == CertificateFormat.None ? CertificateFormat.Pkcs12 : expArgs.Format, true);
                    }
                    else
                    {
                        return CertificateExportState.InvalidPassword;
                    }
                }
                else
                {
                    exportedCert = cert.Export(null, expArgs.Format == CertificateFormat.None ? CertificateFormat.DER : expArgs.Format, false);
                }
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Error trying to export certificate: " + e.Message);
            }
            // Export exceptions are only logged; a null result becomes ExportFailed.
            if (exportedCert == null) return CertificateExportState.ExportFailed;

            // The fixed file name means each export overwrites the previous one of the same kind.
            var certTempPath = Path.Combine(CertificateStorePath, "Temp", "Export." + (expArgs.IncludePrivateKey ? "pfx" : "cer"));
            try
            {
                // make sure path exists
                var dir = Path.GetDirectoryName(certTempPath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // delete possibly existing certificate in temp folder
                if (File.Exists(certTempPath))
                {
                    File.Delete(certTempPath);
                }

                // store temporary certificate on disk
                File.WriteAllBytes(certTempPath, exportedCert);
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Error writing certificate to file: " + e.Message);
                return CertificateExportState.ThumbprintNotInStore;
            }

            // The caller then fetches the written file: key exports return Exporting, and
            // certificate-only exports return CanExportWithoutPass.
            if (!expArgs.IncludePrivateKey)
            {
                //only certificate file transfer
                return CertificateExportState.CanExportWithoutPass;
            }
            else
            {
                return CertificateExportState.Exporting;
            }
        }

        /// <summary>
        /// Compares the decrypted supplied password with the decrypted stored one using ordinal
        /// string equality. Example: an empty stored Password field with a supplied encryption of
        /// "" gives true, while stored "abc" against supplied "ABC" gives false. The thumbprint
        /// must be in the store, since the indexer throws otherwise.
        /// </summary>
        private bool CheckCertificatePassword(string thumbprint, string encrPass)
        {
            string clearPass = Crypt.Decrypt(encrPass);
            if (string.IsNullOrEmpty(certificates[thumbprint].Password))
                return string.IsNullOrEmpty(clearPass); // certificate has no password, so encrPass can't be valid, except if it's empty as well
            return Crypt.Decrypt(certificates[thumbprint].Password).Equals(clearPass);
        }

        /// <summary>
        /// Returns the new certificate, or null when the password, the URI or generation fails. A
        /// missing application name or URI takes the manager's defaults, the lifetime is at least
        /// one month, and unusable key sizes fall back to 2048. The new entry is trusted, with Read
        /// permission and the given password encrypted; when saving fails it is removed again but
        /// still returned.
        /// </summary>
        public Certificate GenerateCertificate(GenerateCertificateArgs args)
        {
            var applicationName = args.ApplicationName;
            var applicationUri = args.ApplicationUri;
            int lifeTimeMonths = args.Lifetime;
            int keySize = args.KeySize;

            // The password arrives encrypted and is decrypted with DecryptWithTime and a 30-second
            // span; an empty result stops generation.
            string password = Crypt.DecryptWithTime(args.Password, TimeSpan.FromSeconds(30));
            if (string.IsNullOrEmpty(password))
            {
                Logger?.LogInformation("A password is required to generate a certificate");
                return null;
            }

            if (string.IsNullOrEmpty(applicationName))
                applicationName = ApplicationName;

            if (string.IsNullOrEmpty(applicationUri))
                applicationUri = GenerateCertificateArgs.GetDefaultApplicationUri(ServerAddress, applicationName);

            if (!Uri.TryCreate(applicationUri, UriKind.Absolute, out _))
            {
                Logger?.LogInformation("Invalid URL: " + applicationUri + ". Use a valid URL for the certificate, or leave empty to automatically generate one.");
                return null;
            }

            // Example: a lifetime of 0 or -5 becomes 1 month, while 120 stays 120.
            if (lifeTimeMonths <= 0) { lifeTimeMonths = 1; }
            // A size that is neither a power of two nor a multiple of 1024 bits takes the default of 2048.
            if (keySize <= 0 || ((keySize & (keySize - 1)) != 0 && keySize % 1024 != 0))
            {
                // Examples: 3072 is kept as a multiple of 1024, 512 is kept as a power of two, and
                // 1000 and 0 become 2048.
                keySize = 2048;
            }

            try
            {
                // Exceptions from generation, such as an unsupported hash algorithm or a failing
                // host lookup for the default SANs, are logged below and give null.
                var newCert = CreateNewCertificate(args, applicationName, applicationUri, lifeTimeMonths, keySize);
                if (newCert == null)
                {
                    Logger?.LogDebug("Failed to generate certificate");
                    return null;
                }
                newCert.Trusted = true;
                newCert.Permissions = CertificatePermissions.Read;
                newCert.Password = Crypt.Encrypt(password);

                // add generated certificate
                certificates[newCert.Thumbprint] = newCert;

                if (!SaveXml().Success)
                {
                    certificates.Remove(newCert.Thumbprint);
                    Logger?.LogDebug("Failed to add new certificate to the settings file");
                }

                return newCert;
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Error trying to generate certificate: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Builds a self-signed RSA certificate: subject and issuer are the same name, and the new
        /// key signs it. The SAN, key usage, basic constraints (CA) and server/client extended key
        /// usage extensions are added to args.Extensions, so the call changes the args object. The
        /// result carries the private key but is untrusted and has no permissions until the caller
        /// sets them.
        /// </summary>
        private static Certificate CreateNewCertificate(GenerateCertificateArgs args, string appName, string appUri, int lifeTimeMonths, int keySize)
        {
            var certGen = new X509V3CertificateGenerator();

            // make cert not valid before today because of commissioning
            certGen.SetNotBefore(DateTime.UtcNow);
            // Example: 120 months from now gives a ten-year certificate.
            certGen.SetNotAfter(DateTime.UtcNow.AddMonths(lifeTimeMonths));

            // name
            var certName = appName;
            // The requested name is used only if it is non-empty and free of commas; otherwise the
            // application name becomes the CN.
            if (IsCertificateNameValid(args.CertificateName)) certName = args.CertificateName;

            var dn = args.DistinguishedName;
            // When args carries no SAN extension, the default one is created and added to
            // args.Extensions, so the URI appended below goes into it as well.
            if (!args.GetSubjectAlternativeNames(out var sanExtension))
            {
                // default SAN: localhost and local ip's
                sanExtension = GetDefaultSANExtension();
                args.Extensions.Add(sanExtension);
            }

            // An explicit DistinguishedName wins over the name chosen above; the same X509Name
            // serves as subject and issuer.
            if (dn == null)
                dn = "CN=" + GenerateCertificateArgs.FormatDNPart(certName);
            var certificateName = new X509Name(dn);
            certGen.SetSubjectDN(certificateName);
            certGen.SetIssuerDN(certificateName);

            // set app/client URI in SAN
            if (!string.IsNullOrEmpty(appUri) && Uri.TryCreate(appUri, UriKind.Absolute, out var uri))
            {
                sanExtension.SANs.Add(new CertificateSAN(GeneralName.UniformResourceIdentifier, uri.ToString()));
            }

            // required extensions
            args.Extensions.Add(new CertificateExtension_KeyUsage() { Usage = KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment | KeyUsage.DataEncipherment | KeyUsage.KeyCertSign });
            args.Extensions.Add(new CertificateExtension_BasicConstraint() { IsCA = true });
            var kpUsage = new CertificateExtension_ExtendedKeyUsage();
            kpUsage.Purposes.AddRange(new KeyPurposeID[] { KeyPurposeID.id_kp_serverAuth, KeyPurposeID.id_kp_clientAuth });
            args.Extensions.Add(kpUsage);

            // add extensions
            foreach (var extension in args.Extensions)
            {
                // Every extension in args, including any the caller put there, is written with its
                // own OID, criticality and encoded value.
                certGen.AddExtension(extension.ID, extension.IsCritical, extension.GetASN1Value());
            }

            // key pair
            var random = new SecureRandom(new CryptoApiRandomGenerator());

            // keySize is the RSA modulus length in bits, e.g. 2048.
            var keyGenerationParameters = new KeyGenerationParameters(random, keySize);
            var generator = GeneratorUtilities.GetKeyPairGenerator("RSA");
            generator.Init(keyGenerationParameters);
            var subjectKeyPair = generator.GenerateKeyPair();

            // determine signing algorithm
            string signingAlgorithm;
            switch (args.Algorithm)
            {
                case HashAlgorithm.SHA256: signingAlgorithm = "SHA256WITHRSA"; break;
                case HashAlgorithm.SHA384: signingAlgorithm = "SHA384WITHRSA"; break;
                case HashAlgorithm.SHA512: signingAlgorithm = "SHA512WITHRSA"; break;
                default:
                    // Any other hash algorithm throws; GenerateCertificate catches it and returns
                    // null.
                    throw new CertificateStoreException(string.Format(Properties.Resources.UnsupportedHashAlgorithm, args.Algorithm.ToString()));
            }
            ISignatureFactory signatureFactory = new Asn1SignatureFactory(signingAlgorithm, subjectKeyPair.Private, random);

            certGen.SetPublicKey(subjectKeyPair.Public);
            // The serial is a random non-negative number of up to keySize bits, e.g. up to 2048
            // bits for the default key.
            var sNumber = new BigInteger(keySize, random);
            certGen.SetSerialNumber(sNumber);

            // add identifiers
            var pkInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(subjectKeyPair.Public);
            certGen.AddExtension(X509Extensions.SubjectKeyIdentifier.Id, false, X509ExtensionUtilities.CreateSubjectKeyIdentifier(pkInfo));
            // The authority key identifier points at the certificate's own key, name and serial,
            // as fits a self-issued certificate.
            certGen.AddExtension(X509Extensions.AuthorityKeyIdentifier.Id, false, X509ExtensionUtilities.CreateAuthorityKeyIdentifier(pkInfo, new GeneralNames(new GeneralName(certificateName)), new DerInteger(sNumber)));

            var x509Cert = certGen.Generate(signatureFactory);
            // Untrusted and without permissions; GenerateCertificate sets trust, permissions and
            // password afterwards.
            return new Certificate(x509Cert, subjectKeyPair.Private, false, CertificatePermissions.None, null);
        }

        /// <summary>
        /// Rejects null, empty and comma-containing names, because the name is placed after "CN="
        /// in a distinguished-name string.
        /// </summary>
        private static bool IsCertificateNameValid(string certName)
        {
            if (string.IsNullOrEmpty(certName)) { return false; }
            if (certName.Contains(',')) { return false; }
            return true;
        }

        /// <summary>
        /// Lists the IPv4 and IPv6 loopback addresses, every IPv4 and every non-link-local IPv6
        /// address of the host, "localhost", the fully qualified host name, and the machine name
        /// when it differs from that name ignoring case. DNS lookup failures are not caught here.
        /// </summary>
        private static CertificateExtension_SAN GetDefaultSANExtension()
        {
            var candidates = new List<CertificateSAN>();
            var sanExtension = new CertificateExtension_SAN(candidates);
            candidates.Add(new CertificateSAN(GeneralName.IPAddress, IPAddress.Loopback.ToString()));
            candidates.Add(new CertificateSAN(GeneralName.IPAddress, IPAddress.IPv6Loopback.ToString()));
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork || (ip.AddressFamily == AddressFamily.InterNetworkV6 && !ip.IsIPv6LinkLocal))
                {
                    candidates.Add(new CertificateSAN(GeneralName.IPAddress, ip.ToString()));
                }
            }

            candidates.Add(new CertificateSAN(GeneralName.DnsName, "localhost"));
            var ipHostName = Dns.GetHostEntry("").HostName; //Gets fqdn
            candidates.Add(new CertificateSAN(GeneralName.DnsName, ipHostName));
            if (!Environment.MachineName.Equals(ipHostName, StringComparison.OrdinalIgnoreCase))
            {
                candidates.Add(new CertificateSAN(GeneralName.DnsName, Environment.MachineName));
            }
            return sanExtension;
        }

        /// <summary>
        /// Gets the default parameters for generation forms.
        /// </summary>
        /// <returns></returns>
        public GenerateCertificateArgs GetDefaultGenerationParameters()
        {
            // Example: ApplicationName "a,b" and ServerAddress "host1" give the name "a_b@host1"
            // and the DN "CN=a_b@host1".
            var defaultCertificateName = ApplicationName.Replace(',', '_') + "@" + ServerAddress; //Clean certificate name from incorrect distinguished name characters
            var defaultApplicationUri = GenerateCertificateArgs.GetDefaultApplicationUri(ServerAddress, ApplicationName);

            // The defaults are a ten-year lifetime (120 months), SHA-256, 2048-bit keys and a SAN
            // built from the host's current addresses.
            return new GenerateCertificateArgs()
            {
                CertificateName = defaultCertificateName,
                ApplicationName = ApplicationName,
                ApplicationUri = defaultApplicationUri,
                Lifetime = 120,
                Algorithm = HashAlgorithm.SHA256,
                KeySize = 2048,
                DistinguishedName = "CN=" + defaultCertificateName,
                Extensions = { GetDefaultSANExtension() }
            };
        }

        /// <summary>
        /// Changes only the parts selected by the EditMode flags, in place on the stored
        /// Certificate object; when the save fails, both trust and permissions are set back to
        /// their earlier values. Returns false for null arguments and for empty or unknown
        /// thumbprints.
        /// </summary>
        public bool EditCertificate(EditCertificateArgs args)
        {
            if (args == null) return false;
            if (string.IsNullOrEmpty(args.Thumbprint)) return false;

            if (!certificates.TryGetValue(args.Thumbprint, out var cert))
            {
                Logger?.LogDebug("Error trying to set certificate trust state: certificate not found");
                return false;
            }

            bool trustSaveValue = cert.Trusted;
            CertificatePermissions permsSaveValue = cert.Permissions;
            if (args.EditMode.HasFlag(EditCertificateMode.Trust))
                cert.Trusted = args.Trust;

            if (args.EditMode.HasFlag(EditCertificateMode.Permissions))
                cert.Permissions = args.Permissions;

            // save to file. If saving failed set certificate to old state
            if (!SaveXml().Success)
            {
                cert.Trusted = trustSaveValue;
                cert.Permissions = permsSaveValue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Concatenates the display names recorded for the thumbprint in each requested usage
        /// group, keeping duplicates; indices at or beyond the group count are skipped. Example:
        /// groups 0 and 1 holding two names and one name give three entries.
        /// </summary>
        public CertificateInfoDisplayName[] GetCertificateUsage(CertificateUsageArgs usArgs)
        {
            var thumbprint = usArgs.Thumbprint;
            var usageCategories = usArgs.UsageCategories;

            if (string.IsNullOrEmpty(thumbprint)) { return Array.Empty<CertificateInfoDisplayName>(); }

            IEnumerable<CertificateInfoDisplayName> usages = Enumerable.Empty<CertificateInfoDisplayName>();
            if (usageCategories == null) { return usages.ToArray(); }
            foreach (int c in usageCategories)
            {
                if (c < certUsages.Length && certUsages[c].TryGetValue(thumbprint, out var cUsages))
                {
                    usages = usages.Concat(cUsages);
                }
            }
            return usages.ToArray();
        }

        /// <summary>
        /// Rebuilds one usage group from the certifiable root. Entries with a null or empty
        /// thumbprint are dropped, and the rest are grouped by thumbprint, so a thumbprint used
        /// twice maps to two display names. Thumbprints no longer referenced drop out of that
        /// group.
        /// </summary>
        public void TraceCertificates(ICertifiable root, int usageId)
        {
            if (usageId >= certUsages.Length)
                throw new ArgumentException("Invalid usage category ID; cannot be greater than " + certUsages.Length, nameof(usageId));
            var newUsage = root.GetAllCertInfos()
                .Where(ci => !string.IsNullOrEmpty(ci?.Thumbprint))
                .GroupBy(ci => ci.Thumbprint)
                .ToDictionary(g => g.Key, g => g.Select(gci => gci is ICertificateInfo2 withDN ? withDN.CertDisplayName : new CertificateInfoDisplayName(gci.DisplayName, false)).ToArray());

            // only once - to avoid the "collection has changed" error.
            certUsages[usageId] = newUsage;
        }

        /// <summary>
        /// Dispatches a command to the matching method and boxes its result. The return value only
        /// says whether a result exists: a bool false from RemoveCertificate or any
        /// ExportCertificate state is still non-null, so true is returned. errorMsg stays null.
        /// </summary>
        public bool DoCommand(CertificateManagerCommandArgs cmd, out string errorMsg, out object result)
        {
            errorMsg = null;
            result = null;
            if (cmd == null) { return false; }
            result = cmd.Command switch
            {
                CertificateManagerCommand.GetCertificates => GetCertificates(),
                CertificateManagerCommand.AddCertificate => AddCertificate(cmd.Args as AddCertificateArgs),
                CertificateManagerCommand.RemoveCertificate => RemoveCertificate((string)cmd.Args),
                CertificateManagerCommand.GenerateCertificate => GenerateCertificate(cmd.Args as GenerateCertificateArgs),
                CertificateManagerCommand.EditCertificate => EditCertificate(cmd.Args as EditCertificateArgs),
                CertificateManagerCommand.ExportCertificate => ExportCertificate(cmd.Args as ExportCertificateArgs),
                CertificateManagerCommand.GetCertificateUsage => GetCertificateUsage(cmd.Args as CertificateUsageArgs),
                CertificateManagerCommand.GetLastChangeTime => LastChangeTime,
                CertificateManagerCommand.GetDefaultGenerationParams => GetDefaultGenerationParameters(),
                _ => null,
            };
            // False comes only from a null command, an unknown command or a GenerateCertificate
            // call that returned null.
            return result != null;
        }

        /// <summary>
        /// A new list of the same Certificate objects: later adds and removals do not change it,
        /// but edits to an entry show through it.
        /// </summary>
        public List<Certificate> GetCertificates()
        {
            return new List<Certificate>(certificates.Values);
        }

        /// <summary>
        /// Returns null for an empty or unknown thumbprint, with missingReqs left at None, or when
        /// MeetsRequirements reports unmet requirements through missingReqs; chain requirements are
        /// checked against all stored certificates.
        /// </summary>
        public Certificate GetCertificate(string thumbprint, CertificateRequirement requirements, out CertificateRequirement missingReqs)
        {
            missingReqs = CertificateRequirement.None;
            if (string.IsNullOrEmpty(thumbprint))
            {
                return null;
            }
            if (!certificates.TryGetValue(thumbprint, out var cert))
            {
                return null;
            }
            if (!cert.MeetsRequirements(requirements, out missingReqs, certificates.Values))
            {
                return null;
            }
            return cert;
        }

        /// <summary>
        /// Same lookup, but a refusal is explained with one resource message in errorMsg, checked
        /// in a fixed order: trust, valid chain, authentication use, permissions, private key,
        /// date. Self-signed certificates get the plain not-trusted or expired text, and others get
        /// the chain variant. An empty thumbprint returns null with an empty message.
        /// </summary>
        public Certificate GetCertificate(string thumbprint, CertificateRequirement requirements, string certName, out string errorMsg)
        {
            errorMsg = "";
            if (string.IsNullOrEmpty(thumbprint))
            {
                return null;
            }
            if (!certificates.TryGetValue(thumbprint, out var cert))
            {
                errorMsg = string.Format(Properties.Resources.CertificateNotFound, certName);
                return null;
            }
            var bIsSelfSigned = cert.Cert.IsSelfSigned().GetValueOrDefault();
            CertificateRequirement missingRequirements = default;
            if (cert.MeetsRequirements(requirements, out missingRequirements, certificates.Values))
            {
                return cert;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.Trusted))
            {
                errorMsg = string.Format(bIsSelfSigned ? Properties.Resources.CertificateNotTrusted : Properties.Resources.CertificateKnownChainNotTrusted, certName);
                return null;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.ValidChain))
            {
                errorMsg = string.Format(bIsSelfSigned ? Properties.Resources.CertificateExpired : Properties.Resources.CertificateKnownChainExpired, certName);
                return null;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.CanBeUsedForAuthentication))
            {
                errorMsg = string.Format(Properties.Resources.CertificateNotForAuthentication, certName);
                return null;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.HasPermissions))
            {
                // Missing permissions are reported with the same not-trusted text as a trust
                // failure.
                errorMsg = string.Format(Properties.Resources.CertificateNotTrusted, certName);
                return null;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.HasPrivateKey))
            {
                errorMsg = string.Format(Properties.Resources.CertificateNoPrivateKey, certName);
                return null;
            }
            if (missingRequirements.HasFlag(CertificateRequirement.ValidDate))
            {
                errorMsg = string.Format(Properties.Resources.CertificateExpired, certName);
                return null;
            }
            errorMsg = string.Format(Properties.Resources.CertificateNotFound, certName);
            return null;
        }

        /// <summary>
        /// Returns the chain root first, e.g. [root, intermediate, leaf], by walking FindIssuer
        /// among stored certificates from the given one. The walk stops at a self-signed
        /// certificate or where no issuer is stored, so the list can start below the real root; an
        /// unknown thumbprint gives null.
        /// </summary>
        public List<Certificate> GetCertificateChain(string thumbprint)
        {
            var currentCert = GetCertificate(thumbprint, CertificateRequirement.None, out _);
            if (currentCert == null)
            {
                return null;
            }
            var chainCerts = new List<Certificate>();
            while (currentCert != null)
            {
                chainCerts.Insert(0, currentCert);
                // An undecidable IsSelfSigned counts as not self-signed, so the walk goes on
                // looking for an issuer.
                if (currentCert.Cert.IsSelfSigned().GetValueOrDefault())
                {
                    break;
                }
                currentCert = currentCert.Cert.FindIssuer(certificates.Values);
            }
            return chainCerts;
        }

        /// <summary>
        /// Checks every certificate of the stored chain against now and against now plus threshold.
        /// Expired ones are reported by subject DN, and ones expiring within the threshold by CN
        /// and whole days left, e.g. with a 30-day threshold and 10.7 days left it reports 10.
        /// Returns true only when no message was collected.
        /// </summary>
        public bool CheckChainExpirationDate(string thumbprint, TimeSpan threshold, out string errorMsg)
        {
            errorMsg = "";
            var certs = GetCertificateChain(thumbprint);
            if (certs == null)
            {
                errorMsg = string.Format(Properties.Resources.CertificateNotFound, thumbprint);
                return false;
            }
            var now = DateTime.UtcNow;
            var sb = new StringBuilder();
            foreach (var cert in certs.Select(c => c.Cert))
            {
                if (cert.NotAfter < now)
                {
                    sb.AppendLine(string.Format(Properties.Resources.CertificateExpired, cert.SubjectDN));
                }
                else if (cert.NotAfter < now + threshold)
                {
                    sb.AppendLine(string.Format(Properties.Resources.CertificateWillExpire, Certificate.GetCertificateAttribute(cert.SubjectDN, X509Name.CN), (int)(cert.NotAfter - now).TotalDays));
                }
            }
            errorMsg = sb.ToString();
            return string.IsNullOrEmpty(errorMsg);
        }

        /// <summary>
        /// Uses a 30-day warning threshold.
        /// </summary>
        public bool CheckChainExpirationDate(string thumbprint, out string errorMsg)
        {
            return CheckChainExpirationDate(thumbprint, TimeSpan.FromDays(30), out errorMsg);
        }

        /// <summary>
        /// Loads the certificate with an ephemeral key set first, to see whether it has a private
        /// key, and reloads it without EphemeralKeySet only in that case; both loads are
        /// Exportable, so the key can be serialized again later.
        /// </summary>
        private static X509Certificate2 CreateCertificate(byte[] rawData, string password)
        {
            var cert = new X509Certificate2(rawData, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet);
            if (cert.HasPrivateKey)
            {
                cert = new X509Certificate2(rawData, password, X509KeyStorageFlags.Exportable);
            }
            return cert;
        }

        private static X509Certificate2 CreateCertificate(string fileName, string password)
        {
            var cert = new X509Certificate2(fileName, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet);
            if (cert.HasPrivateKey)
            {
                cert = new X509Certificate2(fileName, password, X509KeyStorageFlags.Exportable);
            }
            return cert;
        }

        /// <summary>
        /// Moves certificates from three legacy folders into the store. trusted and rejected hold
        /// .cer and .der files, imported as trusted or untrusted; private holds .pfx files,
        /// imported with keys, trusted and with an encrypted empty password. The settings file is
        /// then written if it does not exist yet, so that Load has a file to read.
        /// </summary>
        private void ImportOldCertificateStore()
        {
            ImportOldCertificates("trusted", false, true, ".cer", ".der");
            ImportOldCertificates("rejected", false, false, ".cer", ".der");
            ImportOldCertificates("private", true, true, ".pfx");

            if (!File.Exists(certSettingsFile))
            {
                SaveXml();
            }
        }

        /// <summary>
        /// Imports matching files with an empty password and deletes each one after its entry is
        /// added; the folder itself is removed only when every file matched. The first failure
        /// stops the folder's loop and is only logged, so the remaining files stay for the next
        /// Load. Extensions compare case-insensitively, e.g. "A.CER" matches ".cer".
        /// </summary>
        private void ImportOldCertificates(string dirName, bool bPrivate, bool bTrusted, params string[] extensions)
        {
            var dirPath = Path.Combine(CertificateStorePath, dirName);
            try
            {
                if (!Directory.Exists(dirPath)) { return; }

                bool bAllImported = true;
                foreach (var file in Directory.GetFiles(dirPath))
                {
                    var fileExt = Path.GetExtension(file);
                    if (extensions.Any(allowed => string.Equals(fileExt, allowed, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        var x509Cert = CreateCertificate(file, "");
                        certificates[x509Cert.Thumbprint] = new Certificate(x509Cert, bPrivate, bTrusted, CertificatePermissions.Read, bPrivate ? Crypt.Encrypt("") : null);
                        x509Cert.Dispose();
                        File.Delete(file);
                    }
                    else
                    {
                        bAllImported = false;
                    }
                }
                // remove the old directory once all its certificates are imported
                if (bAllImported) { Directory.Delete(dirPath); }
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Failed to load " + dirName + " certificates: " + e.Message);
            }
        }

        /// <summary>
        /// Merges certificates from EventHub.pem in the store folder as trusted with Read
        /// permission, overwriting stored entries with the same thumbprint. A parse failure leaves
        /// the file in place for the next Load. After parsing, the file is deleted before saving,
        /// and a failed save puts back replaced entries and removes new ones in memory.
        /// </summary>
        private void ImportEventHubCertificate()
        {
            var eventHubCertFile = Path.Combine(CertificateStorePath, "EventHub.pem");
            if (!File.Exists(eventHubCertFile)) { return; }

            var replacedCerts = new Dictionary<string, Certificate>();
            var addedThumbprints = new HashSet<string>();
            try
            {
                using (var certStream = new FileStream(eventHubCertFile, FileMode.Open))
                {
                    var certParser = new X509CertificateParser();
                    foreach (X509Certificate c in certParser.ReadCertificates(certStream))
                    {
                        var cert = new Certificate(c, null, true, CertificatePermissions.Read, null);
                        if (certificates.TryGetValue(cert.Thumbprint, out var existingCert))
                        {
                            replacedCerts[cert.Thumbprint] = existingCert;
                        }
                        else
                        {
                            addedThumbprints.Add(cert.Thumbprint);
                        }
                        certificates[cert.Thumbprint] = cert;
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.LogDebug("Failed to import Event hub certificate: " + e.Message);
                return;
            }

            File.Delete(eventHubCertFile);
            if (!SaveXml().Success)
            {
                Logger?.LogWarning("The event hub certificate couldn't be imported");
                // restore previous state
                foreach (var replaced in replacedCerts)
                {
                    certificates[replaced.Key] = replaced.Value;
                }
                foreach (string thumbprint in addedThumbprints)
                {
                    certificates.Remove(thumbprint);
                }
            }
        }

        /// <summary>
        /// true means the format was read, though the list may stay empty. false means failure, and
        /// bNeedPass or errorMsg tells AddCertificate whether to ask for a password, report a wrong
        /// one or try the next importer.
        /// </summary>
        private delegate bool CertificateImporter(Stream stream, string password, out bool bNeedPass, out string errorMsg, List<Certificate> parsedCerts);
        
        /// <summary>
        /// Shape of the JSON stored in each Certificate element; the JsonPropertyName attributes
        /// keep the stored keys fixed even if the properties are renamed. Dispose clears both
        /// references once the element has been built or read.
        /// </summary>
        private sealed class EncryptedCertificate : IDisposable
        {
            [JsonPropertyName("Trusted")]
            public bool Trusted { get; set; }
            [JsonPropertyName("Permissions")]
            public CertificatePermissions Permissions { get; set; }
            [JsonPropertyName("Certificate")]
            public byte[] Certificate { get; set; }
            [JsonPropertyName("Password")]
            public string Password { get; set; }

            public void Dispose()
            {
                Certificate = null;
                Password = null;
            }
        }

        /// <summary>
        /// PKIX checker that claims the extended key usage extension and removes it from the
        /// unresolved critical set, so a critical EKU on a chain certificate does not make the path
        /// build fail.
        /// </summary>
        private class ExtKeyUsageRemover : PkixCertPathChecker
        {
            public override void Check(X509Certificate cert, ISet<string> unresolvedCritExts)
            {
                unresolvedCritExts.Remove(X509Extensions.ExtendedKeyUsage.Id); // this extension supports any key usage
            }

            public override ISet<string> GetSupportedExtensions() => new HashSet<string>()
            {
                X509Extensions.ExtendedKeyUsage.Id
            };

            /// <summary>
            /// Keeps no state, so neither direction needs setup.
            /// </summary>
            public override void Init(bool forward)
            {
            }

            public override bool IsForwardCheckingSupported()
            {
                return true;
            }
        }

        /// <summary>
        /// Hands the stored password to PemReader; a null password yields a null array.
        /// </summary>
        private class PasswordFinderImpl : IPasswordFinder
        {
            private readonly string password;
            internal PasswordFinderImpl(string password)
            {
                this.password = password;
            }
            public char[] GetPassword()
            {
                return password?.ToCharArray();
            }
        }
    }
}
