/*
 * Carries the JSON-bound input for adding a certificate: a location, an optional password and a
 * flag. The two-argument constructor leaves CleanupOnly false.
 */
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
	public class AddCertificateArgs
	{
		public AddCertificateArgs() { }
		public AddCertificateArgs(string location, string password)
			: this(location, password, false)
		{ }

		public AddCertificateArgs(string location, string password, bool bCleanupOnly)
		{
			Location = location;
			Password = password;
			CleanupOnly = bCleanupOnly;
		}
		[JsonPropertyName("location")]
		public string Location;
		[JsonPropertyName("password")]
		public string Password;
		[JsonPropertyName("cleanupOnly")]
		public bool CleanupOnly;
	}
}
