/*
 * Wraps an X509 certificate with flags for private key presence and trust, a permission set, and a
 * password that binary serialization leaves out. It reads the application URI from the
 * certificate's subject alternative name, orders certificates by thumbprint, and pulls single
 * attributes out of subject strings. A separate argument class carries the name, URI, lifetime and
 * encrypted password used for generating a certificate, with defaults.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using qualelia.CertificateStore;
using System.Reflection;

namespace qualelia.HD.Common
{
	[Serializable]
	[Obfuscation]
	public class HdCertificate : IComparable<HdCertificate>
	{
		public X509Certificate2 Certificate;
		public bool HasPrivateKey;
		public bool Trusted;
		/// <summary>
		/// Skipped by binary serialization, so a deserialized instance has a null Password.
		/// </summary>
		[NonSerialized]
		public string Password;
		public CertificatePermissions Permissions;

		/// <summary>
		/// Derives HasPrivateKey from the certificate itself, false when it is null, and grants
		/// only SecureConnection.
		/// </summary>
		public HdCertificate(X509Certificate2 cert, bool bTrusted)
			: this(cert, cert != null && cert.HasPrivateKey, bTrusted, CertificatePermissions.SecureConnection)
		{ }

		public HdCertificate(X509Certificate2 cert, bool bHasPrivateKey, bool bTrusted, CertificatePermissions permissions)
			: this(cert, bHasPrivateKey, bTrusted)
		{
			Permissions = permissions;
		}

		/// <summary>
		/// Leaves Permissions at its default value, unlike the other two constructors.
		/// </summary>
		public HdCertificate(X509Certificate2 cert, bool bHasPrivateKey, bool bTrusted)
		{
			Certificate = cert;
			HasPrivateKey = bHasPrivateKey;
			Trusted = bTrusted;
		}

		public string GetApplicationUri()
		{
			if (Certificate == null)
				return "";
			Oid altName = new Oid("2.5.29.17");
			X509ExtensionEnumerator ext = Certificate.Extensions.GetEnumerator();
			while (ext.MoveNext())
			{
				X509Extension ex = ext.Current;
				if (ex.Oid.Value == altName.Value)
				{
					string formatted = new AsnEncodedData(ex.Oid, ex.RawData).Format(true);
					if (formatted != null)
					{
						string[] lines = formatted.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
						foreach (string item in lines)
						{
							if (item.StartsWith("URL="))
							{
								return item.Substring(4);
							}
						}
					}
				}
			}
			return "";
		}

		#region IComparable<HdCertificate> Members

		public int CompareTo(HdCertificate other)
		{
			// Culture-aware string comparison of thumbprints; both this and other must hold a
			// non-null Certificate.
			return string.Compare(Certificate.Thumbprint, other.Certificate.Thumbprint);
		}

		#endregion

		/// <summary>
		/// Returns the text after the first occurrence of attribute up to the next comma: for
		/// "CN=Host, O=Org", "CN=" gives "Host" and "O=" gives "Org". A value that itself contains
		/// a comma is cut at that comma, and "" is returned when the attribute is absent.
		/// </summary>
		public static string GetCertificateAttribute(string subject, string attribute)
		{
			int len = attribute.Length;
			int start, end;
			start = subject.IndexOf(attribute);
			if (start == -1)
				return "";
			end = subject.IndexOf(',', start);
			if (end != -1)
				return subject.Substring(start + len, end - start - len);
			return subject.Substring(start + len);
		}
	}

	[Serializable]
	[Obfuscation]
	public class GenerateCertificateArgs
	{
		public string ApplicationName;
		public string ApplicationUri;
		public int Lifetime; //months
		public string EncryptedPassword;

		public GenerateCertificateArgs()
		{
			ApplicationName = "qualeliaHD";
			ApplicationUri = "";
			// 120 months is ten years.
			Lifetime = 120;
			EncryptedPassword = "";
		}

		public GenerateCertificateArgs(string appName, string appUri, int lifeTimeMonths, string encryptedPassword)
		{
			ApplicationName = appName;
			ApplicationUri = appUri;
			Lifetime = lifeTimeMonths;
			EncryptedPassword = encryptedPassword;
		}
	}
}
