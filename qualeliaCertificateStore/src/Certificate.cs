/*
 * Wraps a BouncyCastle X.509 certificate with an optional private key, trust flag and permissions,
 * and converts it to and from PEM, DER, PKCS#12, JSON and .NET X509Certificate2. Assigning Cert
 * recomputes the thumbprint, URI, IP and DNS properties, so those values follow the certificate.
 * MeetsRequirements checks flags on this certificate and, for chain requirements, walks issuers
 * found through the X509BouncyExtensions helpers. A DummyPrivateKey placeholder marks a key that
 * is declared but has no material, and export, serialization and the key converter each handle it
 * separately.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Text.Json;
using System.Security.Principal;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace qualelia.CertificateStore
{
	/// <summary>
	/// Represents a container to store a X509Certificate including the private key
	/// The key can be used in a SecureIoProvider derived class and allows dynamic serialization and deserialization.
	/// </summary>
	public class Certificate : IComparable<Certificate>
	{
		private X509Certificate _cert;

		/// <summary>
		/// Null means no key. A DummyPrivateKey instance means a key is declared without material,
		/// and HasPrivateKey is still true in that case.
		/// </summary>
		[JsonPropertyName("privKey")]
		[JsonConverter(typeof(AsymmetricKeyParameterConverter))]
		public AsymmetricKeyParameter PrivateKey;
		[JsonPropertyName("trusted")]
		public bool Trusted;
		[JsonPropertyName("permissions")]
		public CertificatePermissions Permissions;
		[JsonIgnore]
		public string Password;

		/// <summary>
		/// Used by System.Text.Json to build instances. Because the Cert assignment runs the
		/// property setter, the derived properties are also filled during deserialization.
		/// </summary>
		[JsonConstructor]
		public Certificate(X509Certificate Cert, AsymmetricKeyParameter PrivateKey, bool Trusted, CertificatePermissions Permissions, string password = null)
		{
			this.Cert = Cert;
			this.PrivateKey = PrivateKey;
			this.Trusted = Trusted;
			this.Permissions = Permissions;
			this.Password = password;
		}

		/// <summary>
		/// When bHasPrivateKey is set, an attached key is read through GetRSAPrivateKey. If the
		/// certificate carries no key, a DummyPrivateKey is stored instead, so HasPrivateKey
		/// reports true either way.
		/// </summary>
		public Certificate(X509Certificate2 cert, bool bHasPrivateKey, bool bTrusted, CertificatePermissions permissions, string password = null)
			: this(DotNetUtilities.FromX509Certificate(cert),
					bHasPrivateKey ? (cert.HasPrivateKey 
										? DotNetUtilities.GetKeyPair(cert.GetRSAPrivateKey())?.Private 
										: new DummyPrivateKey()) 
									: null,
					bTrusted, 
					permissions,
					password)
		{ }

		[JsonPropertyName("cert")]
		[JsonConverter(typeof(X509CertificateConverter))]
		public X509Certificate Cert
		{
			get { return _cert; }
			set
			{
				// Skips recomputation when the same certificate is assigned again. The first
				// assignment always proceeds, because _cert is still null.
				if (_cert != null && _cert.Equals(value)) return;
				_cert = value;
				// Setting null gives a null thumbprint, an empty URI and empty IP and DNS strings.
				Thumbprint = GetThumbprintString(value);
				ApplicationUri = GetApplicationUri();
				ParseExtensions();
			}
		}

		[JsonIgnore]
		public bool HasPrivateKey => PrivateKey != null;
		[JsonIgnore]
		public string UsedBy { get; set; }
		/// <summary>
		/// The thumbprint of the certificate. Always calculated by the Cert member. Do not set directly. 
		/// </summary>
		[JsonIgnore]
		public string Thumbprint { get; protected set; }
		public string ApplicationUri { get; private set; }
		
		[JsonIgnore]
		public string IpAddresses { get; protected set; }
		[JsonIgnore]
		public string DnsNames { get; protected set; }

		/// <summary>
		/// Picks PKCS#12 including the key when a key is present, and otherwise PEM with the
		/// certificate only.
		/// </summary>
		public byte[] Export(string password)
		{
			return Export(password,
						  HasPrivateKey ? CertificateFormat.PKCS12
										: CertificateFormat.PEM,
						  HasPrivateKey);
		}

		public byte[] Export(string password, CertificateFormat format, bool bIncludePrivateKey)
		{
			if (format == CertificateFormat.None) 
				format = HasPrivateKey ? CertificateFormat.PKCS12 : CertificateFormat.PEM;

			if (format == CertificateFormat.DER)
				return Cert.GetEncoded();
			
			if (format == CertificateFormat.PEM)
			{
				using (var strm = new MemoryStream())
				{
					using (var txt = new StreamWriter(strm))
					{
						var pw = new PemWriter(txt);
						pw.WriteObject(Cert);
						// The key is appended as a PKCS#8 block encrypted with SHA-1/3DES under
						// the password, so the password must be non-null on this path.
						if (HasPrivateKey && bIncludePrivateKey)
						{
							var pkgen = new Pkcs8Generator(PrivateKey, Pkcs8Generator.PbeSha1_3DES);
							pkgen.Password = password.ToCharArray();
							pw.WriteObject(pkgen.Generate());
						}
						pw.Writer.Close();
						return strm.ToArray();
					}
				}
			}
			
			if (format == CertificateFormat.PKCS12)
			{
				using (var strm = new MemoryStream())
				{
					var p12 = new Pkcs12StoreBuilder();
					p12.SetUseDerEncoding(true);
					var pk12UnEnc = p12.Build();

					var netX509CertEntry = new X509CertificateEntry(Cert);
					// With a key, one entry holds the key plus a one-element chain of this
					// certificate. Without a key, a plain certificate entry is written.
					if (HasPrivateKey && bIncludePrivateKey)
					{
						pk12UnEnc.SetKeyEntry("privKey", new AsymmetricKeyEntry(PrivateKey), new[] { netX509CertEntry });
					}
					else
					{
						pk12UnEnc.SetCertificateEntry("cert", netX509CertEntry);
					}

					pk12UnEnc.Save(strm, password == null ? null : password.ToCharArray(), new SecureRandom());
					// Re-encodes any indefinite-length BER structures with definite lengths before
					// the bytes are returned.
					return Pkcs12Utilities.ConvertToDefiniteLength(strm.ToArray());
				}
			}

			throw new CertificateStoreException("Unsupported format");
		}

		/// <summary>
		/// Serializes/Exports the certificate and PrivateKey to a Pkcs12-ByteArray
		/// </summary>
		/// <param name="plPass">if set, the Pkcs12 container is protected with this password</param>
		/// <returns></returns>
		public byte[] Serialize(string plPass)
		{
			using (MemoryStream m = new MemoryStream())
			{
				var p12 = new Pkcs12StoreBuilder();
				p12.SetUseDerEncoding(true);
				Pkcs12Store store = p12.Build();
				X509CertificateEntry[] ce = new X509CertificateEntry[1];
				ce[0] = new X509CertificateEntry(Cert);

				// Unlike Export, this never writes a DummyPrivateKey as a key entry; such
				// certificates are stored as plain certificate entries.
				if (PrivateKey != null && !(PrivateKey is DummyPrivateKey))
					store.SetKeyEntry("privKey", new AsymmetricKeyEntry(PrivateKey), ce);
				else
					store.SetCertificateEntry("cert", ce[0]);

				// The password is applied only when HasPrivateKey is true, which includes the
				// placeholder key, and plPass is not null.
				store.Save(m, HasPrivateKey && plPass != null ? plPass.ToCharArray() : null, new SecureRandom());
				return Pkcs12Utilities.ConvertToDefiniteLength(m.ToArray());
			}
		}

		/// <summary>
		/// Deserializes/Imports a certificate and the PrivateKey from the given Pkcs12 container
		/// </summary>
		/// <param name="rawPkcs12"></param>
		/// <param name="plPass"></param>
		public void Deserialize(byte[] rawPkcs12, string plPass)
		{
			Pkcs12Store store = new Pkcs12StoreBuilder().Build();
			using (MemoryStream m = new MemoryStream(rawPkcs12))
			{
				// Parses the container once to check for MAC data. With a MAC a password is
				// required; without one, any given password is dropped before the stream is
				// rewound and loaded.
				Pfx pfx = Pfx.GetInstance(Asn1Object.FromStream(m));
				if (pfx.MacData != null && plPass == null)
					throw new CertificateStoreException("Password is missing");
				else if (pfx.MacData == null)
					plPass = null;
				m.Seek(0, SeekOrigin.Begin);
				store.Load(m, plPass == null ? null : plPass.ToCharArray());

				// Every alias overwrites Cert, and key aliases also overwrite PrivateKey, so with
				// several entries the later ones win. Trusted and Permissions are left unchanged.
				foreach (string q in store.Aliases)
				{
					if (store.IsKeyEntry(q))
					{
						this.PrivateKey = store.GetKey(q).Key;
						this.Cert = store.GetCertificateChain(q)[0].Certificate;
					}
					else if (store.IsCertificateEntry(q))
						this.Cert = store.GetCertificate(q).Certificate;
				}
			}
		}

		public X509Certificate2 GetX509Certificate2()
		{
			// Without real key material, only the DER certificate is loaded. Otherwise the
			// certificate round-trips through a PKCS#12 export with an empty password and is
			// marked exportable.
			if (!HasPrivateKey || PrivateKey is DummyPrivateKey)
				return new X509Certificate2(Cert.GetEncoded());
			return new X509Certificate2(Export(""), "", X509KeyStorageFlags.Exportable);
		}

		/// <summary>
		/// Validates the certificate against the specified requirements. If the requirements match, the method returns true and missingReqs contains CertificateRequirement.None. Else false is returned and missingReqs contains the missing requirements.
		/// </summary>
		/// <param name="requirements">The certificate requirements</param>
		/// <param name="missingReqs">require requirements that the certificate either does not contain or are not set.</param>
		/// <param name="others">a collection of other certificates to compare against. This is required only for chain information.</param>
		/// <returns></returns>
		public bool MeetsRequirements(CertificateRequirement requirements, out CertificateRequirement missingReqs, IEnumerable<Certificate> others)
		{
			// Starts empty. Each failing check ORs its flag in, so several missing requirements
			// are reported at once.
			missingReqs = CertificateRequirement.None;


			// Chain checks run first and add KnownChainTrusted or KnownChainValid through the ref
			// parameter.
			if (requirements.HasFlag(CertificateRequirement.KnownChainTrusted)
			 || requirements.HasFlag(CertificateRequirement.KnownChainValid))
				CheckChainRequirements(requirements, ref missingReqs, others);

			if (requirements.HasFlag(CertificateRequirement.Trusted) && !Trusted)
			{
				missingReqs |= CertificateRequirement.Trusted;
			}

			if (requirements.HasFlag(CertificateRequirement.Valid) && !Cert.IsValidNow)
			{
				missingReqs |= CertificateRequirement.Valid;
			}

			if (requirements.HasFlag(CertificateRequirement.PrivateKey) && !HasPrivateKey)
			{
				missingReqs |= CertificateRequirement.PrivateKey;
			}

			if (requirements.HasFlag(CertificateRequirement.Authentication) && !Permissions.HasFlag(CertificatePermissions.Authentication))
			{
				missingReqs |= CertificateRequirement.Authentication;
			}
			return missingReqs == CertificateRequirement.None;
		}

		// this method must set missingReqs to the requirements that can't be met.
		// Return immediately if a requirement can't be met.
		// bool returns true if all requirements were met.
		private bool CheckChainRequirements(CertificateRequirement requirements, ref CertificateRequirement missingReqs, IEnumerable<Certificate> others)
		{
			// Walks upward from this certificate: for example the leaf, then its issuer found in
			// others, then a self-signed root. An untrusted intermediate sets KnownChainTrusted,
			// and the root is then never checked.
			Certificate myCert = this;
			
			while (myCert != null)
			{
				if (requirements.HasFlag(CertificateRequirement.KnownChainTrusted) && !myCert.Trusted)
					missingReqs |= CertificateRequirement.KnownChainTrusted;
				if (requirements.HasFlag(CertificateRequirement.KnownChainValid) && !myCert.Cert.IsValidNow)
					missingReqs |= CertificateRequirement.KnownChainValid;

				if (missingReqs.HasFlag(CertificateRequirement.KnownChainTrusted)
						 || missingReqs.HasFlag(CertificateRequirement.KnownChainValid))
					return false;

				var isSelfSigned = myCert.Cert.IsSelfSigned();
				// The walk ends as met at a self-signed root, or at a link whose self-signed
				// status cannot be determined.
				if (isSelfSigned == null)
					return true;
				else if (isSelfSigned.Value)
					return true;
				else
					myCert = myCert.Cert.FindIssuer(others);
			}
			// Reached when no issuer is found in others, so an incomplete known chain counts as
			// met.
			return true;
		}

		private string GetApplicationUri()
		{
			// Returns the first URI entry of the subject alternative name extension, or an empty
			// string when there is no such entry.
			Asn1OctetString ext = (Cert as X509Certificate)?.GetExtensionValue(X509Extensions.SubjectAlternativeName);

			if (ext != null)
			{
				Asn1Sequence seq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(ext.GetOctets()));
				if (seq != null)
				{
					foreach (Asn1Encodable enc in seq)
					{
						GeneralName generalName = GeneralName.GetInstance(enc);
						if (generalName.TagNo == GeneralName.UniformResourceIdentifier)
						{
							return ((IAsn1String)generalName.Name).GetString();
						}
					}
				}
			}
			return "";
		}

		private void ParseExtensions()
		{
			var altNames = Cert?.GetSubjectAlternativeNames();

			if (altNames == null)
			{
				IpAddresses = string.Empty;
				DnsNames = string.Empty;
				return;
			}

			var ips = new List<object>();
			var dns = new List<object>();

			// Each alternative name arrives as a tag and a value. Tags 7 and 2 are the iPAddress
			// and dNSName choices of an X.509 GeneralName, and matching values are joined one per
			// line.
			const int ipAddressTag = 7;
			const int dnsTag = 2;

			foreach (IList<object> ext in altNames)
			{
				if (ext.Count != 2) continue;

				int type = (int)ext[0];

				switch (type)
				{
					case ipAddressTag:
						ips.Add(ext[1]);
						break;
					case dnsTag:
						dns.Add(ext[1]);
						break;
				}
			}

			IpAddresses = string.Join(Environment.NewLine, ips);
			DnsNames = string.Join(Environment.NewLine, dns);
		}

		public string GetCertificateString()
		{
			var t = GetThumbprintString(Cert);
			return $"Thumbprint: {t} | " +
					$"Subject: {Cert.SubjectDN} | Issuer: {Cert.IssuerDN} | " +
					$"Validity: {Cert.NotBefore.ToLocalTime()} until {Cert.NotAfter.ToLocalTime()}";
		}

		/// <summary>
		/// Maps each set bit index i to enum value i. For example, bits true,false,true give values
		/// 0 and 2. A certificate without the extension yields an empty list.
		/// </summary>
		public List<CertificateKeyUsage> GetKeyUsage()
		{
			bool[] usages = Cert.GetKeyUsage();

			if (usages == null)
				return new List<CertificateKeyUsage>();

			var ret = new List<CertificateKeyUsage>();

			for (int i = 0; i < usages.Length; i++)
				if (usages[i]) ret.Add((CertificateKeyUsage)i);
			return ret;
		}

		/// <summary>
		/// Writes the key unencrypted in PEM form, and returns null when there is no key.
		/// </summary>
		public string GetPrivateKeyPem()
		{
			if (PrivateKey == null)
				return null;
			using (var sw = new StringWriter())
			{
				var pw = new PemWriter(sw);
				pw.WriteObject(PrivateKey);
				return pw.Writer.ToString();
			}
		}
		public string GetCertificatePem()
		{
			using (var sw = new StringWriter())
			{
				var pw = new PemWriter(sw);
				pw.WriteObject(Cert);
				return pw.Writer.ToString();
			}
		}

		public int CompareTo(Certificate other)
		{
			return string.Compare(Thumbprint, other.Thumbprint);
		}

		/// <summary>
		/// Returns null for a missing subject or value list, and the single value when there is
		/// one. Otherwise values are joined with commas, so A and B give "A, B"; an empty list
		/// yields an empty string.
		/// </summary>
		public static string GetCertificateAttribute(X509Name subject, DerObjectIdentifier attribute)
		{
			if (subject == null) return null;
			var oids = subject.GetValueList(attribute);

			if (oids == null) return null;

			if (oids.Count == 1) return oids[0];

			var sb = new StringBuilder();
			for(int i = 0; i < oids.Count; i++)
			{
				sb.Append(oids[i]);
				if (i < oids.Count - 1)
					sb.Append(", ");
			}
			return sb.ToString();
		}
		/// <summary>
		/// SHA-1 over the DER encoding gives the 20-byte thumbprint.
		/// </summary>
		public static byte[] GetThumbprint(X509Certificate cert)
		{
			if (cert == null) return null;
			byte[] digest = new byte[20];

			byte[] certBytes = cert.GetEncoded();
			Sha1Digest sha1 = new Sha1Digest();
			sha1.BlockUpdate(certBytes, 0, certBytes.Length);
			sha1.DoFinal(digest, 0);
			return digest;
		}

		/// <summary>
		/// Each byte becomes two uppercase hex digits, so 0x0A,0xFF gives "0AFF" and a thumbprint
		/// string has 40 characters.
		/// </summary>
		public static string BytesToHexString(byte[] thumbprintBytes)
		{
			if (thumbprintBytes == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in thumbprintBytes) sb.Append(b.ToString("X2"));
			return sb.ToString();
		}


		public static string GetThumbprintString(X509Certificate cert)
		{
			return BytesToHexString(GetThumbprint(cert));
		}

		/// <summary>
		/// Compares bytes lexicographically as unsigned values. A shorter prefix sorts first, so
		/// {1,2} comes before {1,2,3}, and null sorts before any array.
		/// </summary>
		public static int CompareBytes(byte[] one, byte[] other)
		{
			if (one == null & other == null) return 0;
			if (one == null) return -1;
			if (other == null) return 1;
			var len = Math.Min(one.Length, other.Length);
			for (int i = 0; i < len; i++)
			{
				if (one[i] < other[i]) return -1;
				if (one[i] > other[i]) return 1;
			}
			return one.Length.CompareTo(other.Length);
		}

		/// <summary>
		/// Returns the key identifier bytes, or null when the certificate or the extension is
		/// absent; GetAuthorityKeyId does the same for the issuer's key.
		/// </summary>
		public static byte[] GetSubjectKeyId(X509Certificate cert)
		{
			if (cert == null) return null;

			Asn1OctetString ext = cert.GetExtensionValue(X509Extensions.SubjectKeyIdentifier);
			if (ext == null) return null;
			var sk = SubjectKeyIdentifier.GetInstance(ext.GetOctets());
			if (sk == null) return null;

			return sk.GetKeyIdentifier();
		}

		public static byte[] GetAuthorityKeyId(X509Certificate cert)
		{
			if (cert == null) return null;

			Asn1OctetString ext = cert.GetExtensionValue(X509Extensions.AuthorityKeyIdentifier);
			if (ext == null) return null;
			var ak = AuthorityKeyIdentifier.GetInstance(ext.GetOctets());
			if (ak == null) return null;

			return ak.GetKeyIdentifier();
		}

		#region inner classes
		private class X509CertificateConverter : System.Text.Json.Serialization.JsonConverter<X509Certificate>
		{
			public override X509Certificate Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				return new X509Certificate(reader.GetBytesFromBase64());
			}

			public override void Write(Utf8JsonWriter writer, X509Certificate value, JsonSerializerOptions options)
			{
				writer.WriteBase64StringValue( new ReadOnlySpan<byte>(value.GetEncoded()) );
			}
		}

		/// <summary>
		/// Writes the key as base64 of its PKCS#8 PrivateKeyInfo DER, or the fixed Id marker for a
		/// DummyPrivateKey. On reading, the marker is checked first, so the placeholder is restored
		/// instead of parsed.
		/// </summary>
		private class AsymmetricKeyParameterConverter : System.Text.Json.Serialization.JsonConverter<AsymmetricKeyParameter>
		{
			public override AsymmetricKeyParameter Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				var ret = reader.GetBytesFromBase64();
				if (CompareBytes(ret, DummyPrivateKey.Id) == 0)
				{
					return new DummyPrivateKey();
				}
				return PrivateKeyFactory.CreateKey(ret);
			}

			public override void Write(Utf8JsonWriter writer, AsymmetricKeyParameter value, JsonSerializerOptions options)
			{
				writer.WriteBase64StringValue(new ReadOnlySpan<byte>(value is DummyPrivateKey ? DummyPrivateKey.Id : PrivateKeyInfoFactory.CreatePrivateKeyInfo(value).GetDerEncoded()));
			}
		}

		/// <summary>
		/// The constructor flags the placeholder as private, so it passes as a private key
		/// parameter.
		/// </summary>
		private class DummyPrivateKey : AsymmetricKeyParameter
		{
			public static readonly byte[] Id = { 0x00, 0x00, 0x1b, 0xa0 };
			public DummyPrivateKey() : base(true)
			{ }
		}
		#endregion
	}

	public static class X509BouncyExtensions
	{
		public static bool? IsSelfSigned(this X509Certificate myCert)
		{
			return IsIssuedBy(myCert, myCert);
		}

		/// <summary>
		/// When both key identifiers exist, their comparison alone decides. Otherwise distinguished
		/// names are compared, and the result is null if either name is missing.
		/// </summary>
		public static bool? IsIssuedBy(this X509Certificate myCert, X509Certificate issuer)
		{
			var myAuthorityKeyId = Certificate.GetAuthorityKeyId(myCert);
			if (myAuthorityKeyId != null)
			{
				var theirSubjectKeyId = Certificate.GetSubjectKeyId(issuer);
				if (theirSubjectKeyId != null)
					return Certificate.CompareBytes(theirSubjectKeyId, myAuthorityKeyId) == 0;
			}

			var issuerDn = myCert.IssuerDN;
			var subjectDn = issuer.SubjectDN;

			if (subjectDn != null && issuerDn != null)
				return (subjectDn.Equivalent(issuerDn));

			return null;
		}

		/// <summary>
		/// Returns the first pool entry that matches. When both key ids exist they decide and a
		/// mismatch skips the entry; otherwise the subject name must equal myCert's issuer name. A
		/// null pool or no match gives null.
		/// </summary>
		public static Certificate FindIssuer(this X509Certificate myCert, IEnumerable<Certificate> certPool)
		{
			if (certPool == null) return null;

			var myAuthorityKeyId = Certificate.GetAuthorityKeyId(myCert);
			var issuerDn = myCert.IssuerDN;

			foreach (var cert in certPool)
			{
				var theirSubjectKeyId = Certificate.GetSubjectKeyId(cert.Cert);
				if (myAuthorityKeyId != null && theirSubjectKeyId != null)
				{
					if (Certificate.CompareBytes(myAuthorityKeyId, theirSubjectKeyId) != 0) continue;
					else
						return cert;
				}

				var subjectDn = cert.Cert.SubjectDN;
				if (subjectDn != null && issuerDn != null && subjectDn.Equivalent(issuerDn))
				{
					return cert;
				}
			}
			return null;
		}
	}

}
