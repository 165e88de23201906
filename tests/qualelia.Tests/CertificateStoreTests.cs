using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using qualelia.CertificateStore;
using qualelia.CertificateStore.Manager;
using Xunit;

namespace qualelia.Tests
{
	// the status window's certificates tab sets the serializer's cryptographer too
	[Collection("forms")]
	public class CertificateStoreTests : IDisposable
	{
		/// <summary>
		/// Reversible stand-in for the product's cryptographer: Base64 of the UTF-8 text.
		/// </summary>
		private sealed class Base64Crypt : ICertificateStoreCryptographer
		{
			public string Encrypt(string plain) => plain == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
			public string Decrypt(string cypher) => cypher == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(cypher));
			public string EncryptWithTime(string plain) => Encrypt(plain);
			public string DecryptWithTime(string cypher, TimeSpan timeSpan) => Decrypt(cypher);
		}

		private readonly Base64Crypt crypt = new Base64Crypt();
		private readonly string dir = Path.Combine(Path.GetTempPath(), "certstore-" + Guid.NewGuid().ToString("N"));

		public CertificateStoreTests()
		{
			CertificateStoreSerializer.Crypt = crypt;
		}

		public void Dispose()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		private static Certificate MakeCertificate()
		{
			var keys = GeneratorUtilities.GetKeyPairGenerator("RSA");
			keys.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
			var pair = keys.GenerateKeyPair();
			var gen = new X509V3CertificateGenerator();
			gen.SetSubjectDN(new X509Name("CN=test"));
			gen.SetIssuerDN(new X509Name("CN=test"));
			gen.SetSerialNumber(BigInteger.One);
			gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
			gen.SetNotAfter(DateTime.UtcNow.AddDays(1));
			gen.SetPublicKey(pair.Public);
			return new Certificate(gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private)), pair.Private, true, CertificatePermissions.Read);
		}

		private string Command(CertificateManager manager, CertificateManagerCommand cmd, object args, out object result)
		{
			var reply = manager.DoCommand(new CertificateManagerCommandArgs(cmd, args).ToJson()).Deserialize<CertificateManagerCommandResult>();
			Assert.True(reply.IsSuccess);
			result = reply.Result;
			return reply.ErrorMsg;
		}

		[Fact]
		public void StoreSurvivesEncryptedJson()
		{
			var cert = MakeCertificate();
			var json = new List<Certificate> { cert }.ToJson(crypt);
			Assert.DoesNotContain("privKey", json);
			var read = json.Deserialize<List<Certificate>>(crypt);
			Assert.Equal(cert.Thumbprint, read[0].Thumbprint);
			Assert.True(read[0].HasPrivateKey && read[0].Trusted);
		}

		[Fact]
		public void CertificateExportsAsPemAndDer()
		{
			var cert = MakeCertificate();
			var pem = Encoding.ASCII.GetString(cert.Export("pw", CertificateFormat.PEM, true));
			Assert.Contains("-----BEGIN CERTIFICATE-----", pem);
			Assert.Contains("-----BEGIN ENCRYPTED PRIVATE KEY-----", pem);
			var der = cert.Export(null, CertificateFormat.DER, false);
			Assert.Equal(cert.Thumbprint, Certificate.GetThumbprintString(new X509CertificateParser().ReadCertificate(der)));
		}

		[Fact]
		public void Pkcs12WithoutPasswordIsRefused()
		{
			var pfx = MakeCertificate().Export("pw");
			var read = new Certificate((X509Certificate)null, null, false, CertificatePermissions.None);
			Assert.Throws<CertificateStoreException>(() => read.Deserialize(pfx, null));
		}

		[Fact]
		public void ManagerGeneratesExportsAndReloadsCertificate()
		{
			var manager = new CertificateManager(dir);
			var args = new GenerateCertificateArgs { CertificateName = "test", Password = crypt.EncryptWithTime("secret"), KeySize = 3072, Lifetime = 12, Algorithm = HashAlgorithm.SHA256 };
			Command(manager, CertificateManagerCommand.GenerateCertificate, args, out var generated);
			var cert = (Certificate)generated;
			Assert.Equal(3072, ((RsaKeyParameters)cert.Cert.GetPublicKey()).Modulus.BitLength);
			Assert.Equal(TrustStatus.Trusted, manager.IsTrusted(cert.Cert, TrustMode.None, false));

			Command(manager, CertificateManagerCommand.ExportCertificate, new ExportCertificateArgs(cert.Thumbprint, "secret", CertificateFormat.Pkcs12, true, false, crypt), out var state);
			Assert.Equal(CertificateExportState.Exporting, (CertificateExportState)state);
			var exported = new Certificate((X509Certificate)null, null, false, CertificatePermissions.None);
			exported.Deserialize(File.ReadAllBytes(Path.Combine(dir, "Temp", "Export.pfx")), "secret");
			Assert.Equal(cert.Thumbprint, exported.Thumbprint);

			var reloaded = new CertificateManager(dir);
			reloaded.Load();
			var stored = reloaded.GetCertificate(cert.Thumbprint, CertificateRequirement.Trusted | CertificateRequirement.PrivateKey, out _);
			Assert.NotNull(stored);
		}

		[Fact]
		public void ImportWithWrongPasswordAddsNothing()
		{
			var manager = new CertificateManager(dir);
			Directory.CreateDirectory(Path.Combine(dir, "Temp"));
			File.WriteAllBytes(Path.Combine(dir, "Temp", "in.pfx"), MakeCertificate().Export("right"));
			Command(manager, CertificateManagerCommand.AddCertificate, new AddCertificateArgs("in.pfx", "wrong"), out var added);
			Assert.False(((AddCertificateResult)added).Success);
			Assert.Empty(manager.GetCertificates());
		}

		[Fact]
		public void ImportThatCannotBeSavedKeepsTheEarlierEntry()
		{
			var manager = new CertificateManager(dir);
			var pfx = MakeCertificate().Export("right");
			Directory.CreateDirectory(Path.Combine(dir, "Temp"));
			File.WriteAllBytes(Path.Combine(dir, "Temp", "in.pfx"), pfx);
			Command(manager, CertificateManagerCommand.AddCertificate, new AddCertificateArgs("in.pfx", "right"), out var added);
			Assert.True(((AddCertificateResult)added).Success);
			// the settings file can no longer be written
			File.Delete(Path.Combine(dir, "Settings.xml"));
			Directory.CreateDirectory(Path.Combine(dir, "Settings.xml"));
			File.WriteAllBytes(Path.Combine(dir, "Temp", "in.pfx"), pfx);
			Command(manager, CertificateManagerCommand.AddCertificate, new AddCertificateArgs("in.pfx", "right"), out added);
			Assert.False(((AddCertificateResult)added).Success);
			Assert.Single(manager.GetCertificates());
		}
	}
}
