/*
 * Checks parts of the program that need no server: the email, SNMP, API and OPC settings written
 * to XML and read back, OPC validation errors, the certificate store cryptographer, the PDA signal
 * order, the version text and the list of culture folders. The settings tests share Save, which
 * wraps each writer's output in a Root element so the loaders get one element to read. For the
 * email, SNMP and API settings, saved and loaded with true as the second argument, a secret must
 * be missing from the raw XML yet come back after loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Common.Status.Utils;
using qualelia.Mail.Common;
using Xunit;
using ApiKey = qualelia.HD.Common.Status.ApiKey;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;
using HdTreeMode = qualelia.HD.Common.HdTreeMode;
using SnmpAuthentication = qualelia.HD.Common.Status.SnmpAuthentication;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;
using SnmpEncryption = qualelia.HD.Common.Status.SnmpEncryption;

namespace qualelia.Tests
{
	public class StatusSettingsTests
	{
		/// <summary>
		/// Writes through the writer inside a "Root" element and reads the result back as a document.
		/// </summary>
		private static XmlDocument Save(Action<XmlWriter> save)
		{
			var sb = new StringBuilder();
			// The StringBuilder holds the whole text only once the writer is disposed and flushed,
			// so the document is loaded after the using block.
			using (XmlWriter writer = XmlWriter.Create(sb))
			{
				writer.WriteStartElement("Root");
				save(writer);
				writer.WriteEndElement();
			}
			var doc = new XmlDocument();
			doc.LoadXml(sb.ToString());
			return doc;
		}

		[Fact]
		public void EmailConfigSurvivesXml()
		{
			var config = new HdEmailConfig { Enabled = false };
			var account = new EmailAccountSettings("office") { SmtpServer = "smtp.example.org", UserName = "alerts", Password = "secret" };
			config.AccountList.Add(account);
			config.MessageList.Add(new EmailMessageSettings { AccountID = account.GUID, Subject = "Store full", ToField = "a@example.org;b@example.org" });
			config.DefaultAccount = account.GUID;

			// The password must not appear in the XML as written; loading with the same true flag
			// must still give it back in plain form.
			XmlDocument doc = Save(w => config.SaveToXml(w, true));
			Assert.DoesNotContain("secret", doc.OuterXml);
			HdEmailConfig loaded = HdEmailConfig.LoadFromXml(doc.DocumentElement, true);

			Assert.False(loaded.Enabled);
			EmailAccountSettings back = loaded.GetAccountSettings(account.GUID);
			Assert.Equal("smtp.example.org", back.SmtpServer);
			Assert.Equal("alerts", back.UserName);
			Assert.Equal("secret", back.Password);
			Assert.Equal("a@example.org;b@example.org", loaded.MessageList.Single().ToField);
			Assert.Equal(account.GUID, loaded.DefaultAccount);
			// An unknown GUID gives null, not the default account.
			Assert.Null(loaded.GetAccountSettings(Guid.NewGuid()));
		}

		[Fact]
		public void SnmpConfigSurvivesXml()
		{
			var config = new SnmpConfig { Port = 1700, Enabled = true, Community = "plant" };
			config.User.Name = "snmpuser";
			config.User.Password = "authpass";
			config.User.EncryptKey = "privkey";
			config.User.EncryptMode = SnmpEncryption.Aes128;
			config.User.AuthMode = SnmpAuthentication.Sha;

			XmlDocument doc = Save(w => config.SaveToXml(w, true));
			Assert.DoesNotContain("authpass", doc.OuterXml);

			// One Equals call compares the loaded object with the original instead of checking
			// field by field.
			Assert.True(config.Equals(SnmpConfig.LoadFromXml(doc.DocumentElement, true)));
		}

		[Fact]
		public void ApiConfigSurvivesXml()
		{
			var config = new HdApiConfig { Host = "127.0.0.1", Port = 9010, Enabled = true, Certificate = "AB12" };
			config.ApiKeys.Add(new ApiKey("reader", "k-123"));

			XmlDocument doc = Save(w => config.SaveToXml(w, true));
			Assert.DoesNotContain("k-123", doc.OuterXml);
			HdApiConfig loaded = HdApiConfig.LoadFromXml(doc.DocumentElement, true);

			Assert.Equal("127.0.0.1", loaded.Host);
			Assert.Equal(9010, loaded.Port);
			Assert.True(loaded.Enabled);
			Assert.Equal("AB12", loaded.Certificate);
			Assert.Equal("reader", loaded.ApiKeys.Single().UserName);
			Assert.Equal("k-123", loaded.ApiKeys.Single().Key);
		}

		/// <summary>
		/// Builds one OPC config that passes Validate; the round trip uses it as is and each broken
		/// case below starts from a fresh copy and changes only what that case needs.
		/// </summary>
		private static OpcConfig ValidOpcConfig()
		{
			var config = new OpcConfig { Enabled = true, AuthenticationHdUser = true, Certificate = "CD34", HdNodesSelectionMode = HdTreeMode.DataAccess };
			config.PolicyBasic256Sha256 = new OpcConfig.SecurityPolicy { Enabled = true, Mode = OpcConfig.SecurityPolicy.SecurityMode.SignEncrypt };
			config.Endpoints.Add(new OpcEndpoint());
			config.OpcUsers.Add(new OpcUser { Username = "op", Certificate = "EF56" });
			config.Nodes.Add("MainStorages/Line1");
			config.IntegerPreferences["NodeIdVersion"] = 2;
			return config;
		}

		[Fact]
		public void OpcConfigSurvivesXml()
		{
			OpcConfig config = ValidOpcConfig();

			// Unlike the email, SNMP and API settings, OPC settings are saved and loaded without a
			// flag.
			OpcConfig loaded = OpcConfig.LoadFromXml(Save(w => config.SaveToXml(w)).DocumentElement);

			Assert.True(loaded.Validate());
			Assert.True(loaded.AuthenticationHdUser);
			Assert.Equal("CD34", loaded.Certificate);
			Assert.Equal(HdTreeMode.DataAccess, loaded.HdNodesSelectionMode);
			Assert.Equal(OpcConfig.SecurityPolicy.SecurityMode.SignEncrypt, loaded.PolicyBasic256Sha256.Mode);
			// The endpoint was added with no settings, so 4840 is the port an OpcEndpoint created
			// that way ends up with after the round trip.
			Assert.Equal(4840, loaded.Endpoints.Single().Port);
			Assert.Equal("EF56", loaded.OpcUsers.Single().Certificate);
			Assert.Equal("MainStorages/Line1", loaded.Nodes.Single());
			// The value stored under NodeIdVersion in IntegerPreferences is what
			// GetNodeIdLegacyVersion gives back.
			Assert.Equal(2, loaded.GetNodeIdLegacyVersion());
		}

		[Fact]
		public void OpcConfigValidateRejectsBrokenSettings()
		{
			OpcConfig twoOnOnePort = ValidOpcConfig();
			twoOnOnePort.Endpoints.Add(new OpcEndpoint { Protocol = "HTTPS" });
			// Validate reports a broken config by throwing a plain Exception, so each case is told
			// apart by a word in its message; here the second endpoint differs from the first only
			// in its protocol.
			Assert.Contains("unique", Assert.Throws<Exception>(() => twoOnOnePort.Validate()).Message);

			OpcConfig httpsSignOnly = ValidOpcConfig();
			httpsSignOnly.PolicyBasic256Sha256.Mode = OpcConfig.SecurityPolicy.SecurityMode.Sign;
			httpsSignOnly.Endpoints[0].Protocol = "HTTPS";
			// Sign without encryption, together with an HTTPS endpoint, is refused with a message
			// naming https.
			Assert.Contains("https", Assert.Throws<Exception>(() => httpsSignOnly.Validate()).Message);

			OpcConfig noLogon = ValidOpcConfig();
			noLogon.AuthenticationHdUser = false;
			// Turning off AuthenticationHdUser alone is enough for a refusal about the logon
			// policy.
			Assert.Contains("logon policy", Assert.Throws<Exception>(() => noLogon.Validate()).Message);
		}

		[Fact]
		public void CryptographerDecryptsOwnTextAndRefusesOtherKey()
		{
			CertificateStoreCryptographer crypt = CertificateStoreCryptographer.Instance;
			string cypher = crypt.Encrypt("pfx password");
			Assert.NotEqual("pfx password", cypher);
			// The shared Instance must give a cipher text unlike the input and decrypt it back to
			// the same text.
			Assert.Equal("pfx password", crypt.Decrypt(cypher));

			// same layout (IV, then AES data) made with another key
			byte[] iv = new byte[16];
			byte[] data;
			using (Aes aes = Aes.Create())
			{
				// The key text is 32 ASCII bytes, so AES runs with a 256-bit key; with a 16-byte
				// IV in front, the result has the cryptographer's layout but another key.
				aes.Key = Encoding.ASCII.GetBytes("another key of thirty-two bytes!");
				aes.IV = iv;
				byte[] plain = Encoding.UTF8.GetBytes("pfx password");
				data = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			}
			string foreign = Convert.ToBase64String(iv.Concat(data).ToArray());
			// ThrowsAny also accepts subtypes of CryptographicException, so any such failure
			// passes, while a returned string fails the test.
			Assert.ThrowsAny<CryptographicException>(() => crypt.Decrypt(foreign));
		}

		/// <summary>
		/// The id also serves as the segment text; callers vary only the id and the logical type.
		/// </summary>
		private static TimeReaderSignal Signal(string id, LogicalType type)
		{
			return new TimeReaderSignal(id, type, new HdSegmentText(id), true, true, false, DataTypeX.EquiTime, DataTypeY.RunFloat);
		}

		[Fact]
		public void PdaSignalComparerSortsByTypeThenModuleAndSignal()
		{
			var signals = new List<HdReaderSignal>
			{
				Signal("[1:2]", LogicalType.TimeDigital),
				Signal("[2:1]", LogicalType.TimeAnalog),
				Signal("[1:10]", LogicalType.TimeAnalog),
				Signal("[1:2.1]", LogicalType.TimeText),
			};

			signals.Sort(new PdaSignalComparer());

			// By type the order is text, then analog, then digital; within analog, [1:10] comes
			// before [2:1] because module 1 precedes module 2.
			Assert.Equal(new[] { "[1:2.1]", "[1:10]", "[2:1]", "[1:2]" }, signals.Select(s => s.Id).ToArray());
			// ids without module and signal numbers fall back to text order
			Assert.True(new PdaSignalComparer().Compare(Signal("Speed", LogicalType.TimeAnalog), Signal("Torque", LogicalType.TimeAnalog)) < 0);
		}

		[Fact]
		public void VersionInfoSplitsVersionText()
		{
			// GetVersionInfo splits the text GetVersion gives, so major, minor and build joined by
			// dots plus the suffix must rebuild it exactly.
			HdVersion.GetVersionInfo(out int major, out int minor, out int build, out string suffix);

			Assert.Equal($"{major}.{minor}.{build}{suffix}", HdVersion.GetVersion());
		}

		[Fact]
		public void AvailableCulturesAreFoldersWithSatelliteAssemblies()
		{
			string dir = Path.Combine(Path.GetTempPath(), "cultures-" + Guid.NewGuid().ToString("N"));
			try
			{
				foreach (string name in new[] { "de", "fr", "no-such-culture" })
					Directory.CreateDirectory(Path.Combine(dir, name));
				File.WriteAllText(Path.Combine(dir, "de", "qualelia.resources.dll"), "");
				File.WriteAllText(Path.Combine(dir, "no-such-culture", "qualelia.resources.dll"), "");

				// Only de has both a known culture name and a satellite assembly: fr has no dll
				// and no-such-culture names no culture, so the list is en followed by de. With
				// null for the folder, only en is given.
				Assert.Equal(new[] { "en", "de" }, LanguageHelper.GetAvailableCultures(dir).Select(c => c.Name).ToArray());
				Assert.Equal(new[] { "en" }, LanguageHelper.GetAvailableCultures(null).Select(c => c.Name).ToArray());
			}
			finally
			{
				// Deleting in finally removes the temporary folder even when an assertion fails.
				Directory.Delete(dir, true);
			}
		}
	}
}
