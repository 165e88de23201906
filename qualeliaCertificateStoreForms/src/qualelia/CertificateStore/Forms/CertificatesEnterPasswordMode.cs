namespace qualelia.CertificateStore.Forms
{
	/// <summary>
	/// What the password prompt asks for. A new password that protects an exported key may not be
	/// empty.
	/// </summary>
	internal enum CertificatesEnterPasswordMode
	{
		ForExportWithNewPassword
	}
}
