/*
 * Holds the JSON-bound outcome of adding a certificate: a success flag, error text, the added
 * thumbprints and those already present. The parameterless and two-argument constructors leave
 * both lists null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
	public class AddCertificateResult
	{
		public AddCertificateResult() : this(false, null, null, null)
		{ }

		public AddCertificateResult(bool bSuccess, string errorMsg)
			: this(bSuccess, errorMsg, null, null)
		{}

		public AddCertificateResult(bool bSuccess, string errorMsg, List<string> thumbprints, List<string> duplThumbprints)
		{
			this.Success = bSuccess;
			this.ErrorMsg = errorMsg;
			this.Thumbprints = thumbprints;
			this.DuplicateThumbprints = duplThumbprints;
		}
		[JsonPropertyName("ok")]
		public bool Success;
		[JsonPropertyName("error")]
		public string ErrorMsg;
		/// <summary>
		/// No constructor sets this, so it stays false unless it is assigned after construction.
		/// </summary>
		[JsonPropertyName("passwordRequired")]
		public bool PasswordRequired;
		[JsonPropertyName("thumbprints")]
		public List<string> Thumbprints;
		[JsonPropertyName("duplThumbprints")]
		public List<string> DuplicateThumbprints;
	}
}
