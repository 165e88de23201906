/*
 * Writes the SMTP conversation that MailKit reports to the account's logger as ASCII text, tagged
 * with the account name. Client data is first checked by AuthenticationSecretDetector, when one is
 * assigned, and any secret ranges are replaced with asterisks. Server data and connect events are
 * logged unchanged.
 */
using System;
using System.Text;
using qualelia.Logging;
using MailKit;

namespace qualelia.Mail
{
    internal class SmtpProtocolLogger : IProtocolLogger
    {
        private readonly string accountName;
        private readonly IXplorerLogger emailLogger;

        public SmtpProtocolLogger(string accountName, IXplorerLogger emailLogger)
        {
            this.accountName = accountName;
            this.emailLogger = emailLogger;
        }

        public void LogConnect(Uri uri)
        {
            emailLogger?.Log(null, false, String.Format("{0}: protocol logger - connect uri: {1}", accountName, uri));
        }

        public void LogClient(byte[] buffer, int offset, int count)
        {
            // With no detector or no secrets found, the buffer is logged as it stands.
            var secrets = AuthenticationSecretDetector?.DetectSecrets(buffer, offset, count);
            if (secrets == null || secrets.Count == 0)
            {
                LogMessage("client", buffer, offset, count);
                return;
            }

            var text = new StringBuilder();
            int index = offset;
            int end = offset + count;
            // Copies the text around each secret in the order returned. For example, with offset
            // 0, count 20 and one secret at 10 with length 6, bytes 0–9 are kept, then the mask,
            // then bytes 16–19.
            foreach (var secret in secrets)
            {
                if (secret.StartIndex > index)
                    text.Append(Encoding.ASCII.GetString(buffer, index, secret.StartIndex - index));
                // The mask has a fixed length, so the length of the secret is not shown.
                text.Append("********");
                index = secret.StartIndex + secret.Length;
            }
            if (index < end)
                text.Append(Encoding.ASCII.GetString(buffer, index, end - index));

            emailLogger?.Log(null, false, accountName + ": client protocol logger:\n" + text);
        }

        private void LogMessage(string place, byte[] buffer, int offset, int count)
        {
            string text = System.Text.Encoding.ASCII.GetString(buffer, offset, count);
            emailLogger?.Log(null, false, accountName + ": " + place + " protocol logger:\n" + text);
        }
        
        public void LogServer(byte[] buffer, int offset, int count)
        {
            LogMessage("server", buffer, offset, count);
        }

        /// <summary>
        /// No resources are held; the logger is not owned here.
        /// </summary>
        public void Dispose()
        {
        }

        public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }
    }
}
