using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
	/// <summary>
	/// Usage categories are sent as plain integers under "srvUsages".
	/// </summary>
	public class CertificateUsageArgs
	{
		public CertificateUsageArgs() { }
		public CertificateUsageArgs(string thumbprint, List<int> serverUsages)
		{
			Thumbprint = thumbprint;
			UsageCategories = serverUsages;
		}
		[JsonPropertyName("thumbprint")]
		public string Thumbprint;
		[JsonPropertyName("srvUsages")]
		public List<int> UsageCategories; // List so that it can be serialized into a JSON array.
	}
}
