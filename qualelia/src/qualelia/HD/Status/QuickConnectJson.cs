namespace qualelia.HD.Status
{
    /// <summary>
    /// What a client needs to connect to the HD API, copied as JSON to the clipboard: server,
    /// port, user with API key, the server's TLS certificate (PEM) and the API version.
    /// </summary>
    public class QuickConnectJson
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string ApiKey { get; set; }
        public string TlsServerCertificate { get; set; }
        public string ServerApiVersion { get; set; }
    }
}
