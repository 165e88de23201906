using System;
using MimeKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using qualelia.Mail.Common;
using qualelia.Logging;

namespace qualelia.Mail
{
    /// <summary>
    /// Sends queued e-mail messages through their SMTP account. What each "[FIELD]" placeholder
    /// stands for is the application's, so it fills them in TranslateEmailField.
    /// </summary>
    public abstract class EmailManager
    {
        private readonly IXplorerLogger logger;

        protected EmailManager(IXplorerLogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Text put in place of the bracketed placeholder field, e.g. "[TRIG_MSG]", in the given
        /// part of a message enqueued with that trigger time and data.
        /// </summary>
        public abstract string TranslateEmailField(string field, EmailProperty property, long triggerTimestamp, object data);

        /// <summary>
        /// One poll of a message: when a send attempt is due, sends it through the account and
        /// reports it sent. A failed attempt is logged and the message stays queued for its next
        /// retry. Returns true when the message went out.
        /// </summary>
        public bool SendPending(EmailMessage message, EmailAccountSettings account, DateTime currentTime)
        {
            if (!message.TryGetCurrentMessage(currentTime, logger, out MimeMessage mail, out DateTime enqueueTime))
                return false;
            try
            {
                Transmit(mail, account);
            }
            catch (AuthenticationException)
            {
                logger.LogError(this, String.Format(Properties.Resources.EmailErrorAuthenticate, account.SmtpServer));
                return false;
            }
            catch (SmtpCommandException ex)
            {
                logger.LogError(this, Properties.Resources.EmailConnectCommandError + ": " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                logger.LogError(this, String.Format(Properties.Resources.EmailConnectProtocolError, ex.Message));
                return false;
            }
            message.SendComplete(enqueueTime);
            return true;
        }

        /// <summary>
        /// Connects to the account's server (TLS as the port and server offer it), logs in when a
        /// user name is set, and sends; the SMTP dialogue goes to the log with secrets masked.
        /// </summary>
        protected virtual void Transmit(MimeMessage mail, EmailAccountSettings account)
        {
            using (var client = new SmtpClient(new SmtpProtocolLogger(account.Name, logger)))
            {
                client.Connect(account.SmtpServer, account.Port, SecureSocketOptions.Auto);
                if (!String.IsNullOrEmpty(account.UserName))
                    client.Authenticate(account.UserName, account.Password);
                client.Send(mail);
                client.Disconnect(true);
            }
        }
    }
}
