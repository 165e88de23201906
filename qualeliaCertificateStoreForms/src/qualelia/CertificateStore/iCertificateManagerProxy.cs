/*
 * Contract for reaching a certificate manager: every operation returns success as a bool and
 * passes failure text out through an error message parameter, with any result or path in further
 * out parameters.
 */
namespace qualelia.CertificateStore
{
	public interface ICertificateManagerProxy
	{
		bool IsAvailable { get; }
        string ApplicationName { get; }
        string ManagerHostname { get; }
        CertificateManagerFeature[] GetSupportedFeatures();
        bool DoCommand(CertificateManagerCommandArgs cmdArgs, out string errorMsg, out object result);
        bool UploadFile(string path, out string errorMsg);
        bool DownloadFile(string extension, out string destPath, out string errorMsg);
    }
}
