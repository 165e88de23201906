/*
 * Follows an e-mail from the queue to SMTP. A message built from settings is enqueued with a
 * trigger value, and SendPending then builds a MimeMessage, fills its placeholders through
 * TranslateEmailField and passes it to Transmit. The Manager subclass either keeps that
 * MimeMessage for inspection or lets the base class send it, and it can throw once to simulate a
 * lost connection. ErrorLog collects logged lines and errors for the checks. The last test runs a
 * minimal SMTP server on loopback to inspect the logged dialogue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MimeKit;
using qualelia.Logging;
using qualelia.Mail;
using qualelia.Mail.Common;
using Xunit;

namespace qualelia.Tests
{
    public class MailTests
    {
        private class ErrorLog : IXplorerLogger
        {
            public readonly List<string> Errors = new List<string>();
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Lines receives every Log call, including the SMTP transcript checked in the last
            /// test.
            /// </summary>
            public void Log(object sender, bool important, string message) { lock (Lines) Lines.Add(message); }
            public void LogError(object sender, string message) { Errors.Add(message); }
        }

        private class Manager : EmailManager
        {
            private readonly bool capture;
            public MimeMessage Sent;
            public bool FailOnce;
            public Manager(IXplorerLogger log, bool capture) : base(log) { this.capture = capture; }
            /// <summary>
            /// Only the exact text "[TRIG_MSG]" is replaced by data, which is the value passed to
            /// Enqueue. The body's lowercase placeholder still turns into P3, so the base class
            /// must pass the field in this form whatever its case in the template.
            /// </summary>
            public override string TranslateEmailField(string field, EmailProperty property, long ts, object data)
            {
                return field == "[TRIG_MSG]" ? (string)data : field;
            }
            protected override void Transmit(MimeMessage mail, EmailAccountSettings account)
            {
                // The flag resets before the throw, so only the first attempt fails.
                if (FailOnce) { FailOnce = false; throw new IOException("connection lost"); }
                if (capture) Sent = mail; else base.Transmit(mail, account);
            }
        }

        private static EmailMessage Message(EmailAccountSettings account, string attachment)
        {
            // The To field ends in a separator. The first test shows that exactly two recipients
            // result, with no empty entry.
            var settings = new EmailMessageSettings
            {
                ToField = "ops@example.com; b@example.com;",
                CcField = "c@example.com",
                Subject = "Alarm: [TRIG_MSG]",
                Body = "Pump [trig_msg] stopped",
                Attachment = attachment,
            };
            var fields = new List<EmailFieldConfig> { new EmailFieldConfig("TRIG_MSG", "Trigger message", "", "", true) };
            return new EmailMessage("alarm", settings, account, fields, null);
        }

        [Fact]
        public void EnqueuedMessageIsBuiltWithRecipientsFieldsAndAttachment()
        {
            // GetTempFileName creates an empty file, so the attachment exists on disk.
            string file = Path.GetTempFileName();
            var account = new EmailAccountSettings("main") { EmailAddress = "hd@example.com" };
            var manager = new Manager(new ErrorLog(), true);
            EmailMessage msg = Message(account, file);
            msg.Enqueue(manager, DateTime.Now, 0, "P3");

            // A successful send returns true and removes the message from the pending queue.
            Assert.True(manager.SendPending(msg, account, DateTime.Now));
            MimeMessage sent = manager.Sent;
            Assert.Equal(new[] { "ops@example.com", "b@example.com" }, sent.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("c@example.com", sent.Cc.Mailboxes.Single().Address);
            Assert.Equal("Alarm: P3", sent.Subject);
            Assert.Equal("Pump P3 stopped", sent.TextBody);
            Assert.Equal(Path.GetFileName(file), sent.Attachments.Single().ContentDisposition.FileName);
            Assert.False(msg.IsMessagePending());
        }

        [Fact]
        public void RetriedMessageStillCarriesItsAttachment()
        {
            string file = Path.GetTempFileName();
            var account = new EmailAccountSettings("main") { EmailAddress = "hd@example.com" };
            var manager = new Manager(new ErrorLog(), true) { FailOnce = true };
            EmailMessage msg = Message(account, file);
            DateTime start = DateTime.Now;
            msg.Enqueue(manager, start, 0, "P3");
            Assert.False(manager.SendPending(msg, account, start));
            // The time passed is six minutes later, so the retry is due. The MimeMessage built for
            // it must still carry the file.
            Assert.True(manager.SendPending(msg, account, start.AddMinutes(6)));
            Assert.Equal(Path.GetFileName(file), manager.Sent.Attachments.Single().ContentDisposition.FileName);
        }

        [Fact]
        public void SendToClosedPortIsLoggedAndMessageStaysQueued()
        {
            // Binding port 0 yields a free port. Stopping the listener at once leaves nothing
            // listening there, so the connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var account = new EmailAccountSettings("main") { EmailAddress = "hd@example.com", SmtpServer = "127.0.0.1", Port = port };
            var log = new ErrorLog();
            var manager = new Manager(log, false);
            EmailMessage msg = Message(account, "");
            msg.Enqueue(manager, DateTime.Now, 0, "P3");

            Assert.False(manager.SendPending(msg, account, DateTime.Now));
            Assert.StartsWith("Email error: '", log.Errors.Single());
            Assert.True(msg.IsMessagePending());
        }

        [Fact]
        public void SendingLogsTheSmtpDialogueWithTheLoginMasked()
        {
            // a plain SMTP server on loopback that takes AUTH PLAIN and the message
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Answers just enough of the SMTP dialogue for one message. DATA consumes lines up to
            // the lone "." line, and QUIT ends the loop.
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 test ESMTP");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        // Two reply lines go in one write. The "250-" prefix marks the first as
                        // continued, and AUTH PLAIN in the last line makes the client log in.
                        if (verb == "EHLO") writer.WriteLine("250-test\r\n250 AUTH PLAIN");
                        else if (verb == "AUTH") writer.WriteLine("235 accepted");
                        else if (verb == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            while (reader.ReadLine() != ".") { }
                            writer.WriteLine("250 queued");
                        }
                        else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            });
            var account = new EmailAccountSettings("main") { EmailAddress = "hd@example.com", SmtpServer = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, UserName = "hd", Password = "s3cret" };
            var log = new ErrorLog();
            EmailMessage msg = Message(account, "");
            var manager = new Manager(log, false);
            msg.Enqueue(manager, DateTime.Now, 0, "P3");
            try
            {
                // The logged errors become the assert message if the send fails.
                Assert.True(manager.SendPending(msg, account, DateTime.Now), string.Join("; ", log.Errors));
                server.Wait(10000);
            }
            finally
            {
                // The listener stops even when the send fails, so the port is released.
                listener.Stop();
            }
            // The PLAIN credential the client sends: an empty authorization name, the user and the
            // password, separated by zero bytes and Base64-encoded.
            string secret = Convert.ToBase64String(Encoding.ASCII.GetBytes("\0hd\0s3cret"));
            // Exactly one logged line must hold the AUTH PLAIN command. It must show asterisks in
            // place of the encoded credential.
            string auth = Assert.Single(log.Lines, l => l.Contains("client protocol logger:\nAUTH PLAIN"));
            Assert.Contains("********", auth);
            Assert.DoesNotContain(secret, auth);
            Assert.Contains(log.Lines, l => l.Contains("RCPT TO:<ops@example.com>"));
        }
    }
}
