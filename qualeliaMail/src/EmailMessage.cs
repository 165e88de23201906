/*
 * Builds outgoing emails from configured templates and holds them until a caller asks for the next
 * one to send. The constructor finds every active bracketed field tag in each template property
 * and records where it sits. Enqueue replaces those tags with values from
 * EmailManager.TranslateEmailField and stores the result as a QueuedEmail. At most two messages
 * are held: the current one and a newer one waiting, with each later enqueue overwriting the
 * waiting slot. TryGetCurrentMessage promotes the waiting message, applies the retry timing,
 * attaches files and builds the body, and SendComplete then clears the current message and raises
 * EmailSent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MimeKit;
using MimeKit.Cryptography;
using MailKit;
using MailKit.Net;
using MailKit.Net.Smtp;
using System.IO;
using qualelia.Mail.Common;
using System.Threading;
using qualelia.Logging;

namespace qualelia.Mail
{
    public class EmailMessage : IDisposable
    {
        #region Internal

        private readonly EmailAccountSettings accSettings;
        /// <summary>
        /// The message currently being tried; nextMsg holds a newer one waiting to replace it. Both
        /// are guarded by msgLock.
        /// </summary>
        private QueuedEmail currMsg;
        private QueuedEmail nextMsg;
        private readonly object msgLock;

        /// <summary>
        /// Retry state for currMsg: bFirstTry stays true until the first TryGetCurrentMessage call
        /// on a message, firstTry starts the TotalRetryTime window, and nextRetry is the earliest
        /// time of the next attempt.
        /// </summary>
        bool bFirstTry;
        DateTime firstTry;
        DateTime nextRetry;
        bool bAttachOk;

        /// <summary>
        /// One list of tag occurrences per template property, indexed by the int value of
        /// EmailProperty and filled by LocateFields.
        /// </summary>
        protected readonly List<EmailField>[] fields;
        
        private readonly MailboxAddress senderAddress;

        public EmailMessage(string msgName, EmailMessageSettings msgSettings, EmailAccountSettings accSettings,
            List<EmailFieldConfig> mailFields, object trigger)
        {
            MessageSettings = msgSettings;
            this.accSettings = accSettings;
            Name = msgName;
            this.Trigger = trigger;
            msgLock = new object();

            if (accSettings != null)
                senderAddress = new MailboxAddress(accSettings.FullName, accSettings.EmailAddress);
            
            // Seven slots, one for each property that GetRawProperty maps for indexes 0 through 6.
            fields = new List<EmailField>[7];
            LocateFields(mailFields);
            bFirstTry = true;
        }

        public void Dispose()
        {
            // Empties both slots so that IsMessagePending reports false afterwards.
            lock (msgLock)
            {
                currMsg = null;
                nextMsg = null;
            }
        }

        #endregion
        
        #region Public

        public event EventHandler<DateTime> EmailSent;
        
        public EmailMessageSettings MessageSettings { get; }

        public object Trigger { get; }

        public string Name { get; }

        public long LastTriggerTime { get; set; }

        /// <summary>
        /// When true, a waiting message that replaces the current one does so without an error
        /// being logged.
        /// </summary>
        public bool IgnoreOverwrites { get; set; }

        public void Enqueue(EmailManager manager, DateTime enqueueTime, long triggerTimestamp, object data = null)
        {
            // A disabled account or message builds and queues nothing and leaves LastTriggerTime
            // unchanged.
            if (!accSettings.Enabled || !MessageSettings.Enabled) return;

            MimeMessage message = new MimeMessage();
            
            message.From.Add(senderAddress);
            string attachPath = null;
            string bodyText = null;
            string bodyHtml = null;
            LastTriggerTime = triggerTimestamp;

            //Fill the mail fields
            for (int ftype = 0; ftype < fields.Length; ftype++)
            {
                EmailProperty eft = (EmailProperty)ftype;
                List<EmailField> efl = fields[ftype];

                // Copies the template, swapping each recorded tag for its translation. For
                // example, with "Hi [USER]!" and the tag at position 3, "Hi " is appended, then
                // the translation, then the cursor moves to 3 + 6 = 9 and "!" is appended after
                // the loop.
                string rawField = GetRawProperty(eft);
                StringBuilder mailField = new StringBuilder(rawField.Length);
                int startPos = 0;
                // The running cursor needs the entries in ascending Position order, or pos -
                // startPos would go negative.
                foreach (var ef in efl)
                {
                    int pos = ef.Position;
                    string field = ef.Field;
                    string translated = manager.TranslateEmailField(field, eft, triggerTimestamp, data);
                    mailField.Append(rawField.Substring(startPos, pos - startPos));
                    mailField.Append(translated);
                    startPos = pos + field.Length;
                }
                mailField.Append(rawField.Substring(startPos));//Copy the rest of the string

                string[] strings;
                switch ((EmailProperty)ftype)
                {
                    case EmailProperty.To:
                        strings = mailField.ToString().Split(';');
                        foreach (string recipient in strings)
                        {
                            if (!String.IsNullOrWhiteSpace(recipient))
                                message.To.Add(MailboxAddress.Parse(recipient));
                        }
                        break;
                    case EmailProperty.Cc:
                        strings = mailField.ToString().Split(';');
                        foreach (string recipient in strings)
                        {
                            if (!String.IsNullOrWhiteSpace(recipient))
                                message.Cc.Add(MailboxAddress.Parse(recipient));
                        }
                        break;
                    case EmailProperty.Bcc:
                        strings = mailField.ToString().Split(';');
                        foreach (string recipient in strings)
                        {
                            if (!String.IsNullOrWhiteSpace(recipient))
                                message.Bcc.Add(MailboxAddress.Parse(recipient));
                        }
                        break;
                    case EmailProperty.Subject:
                        message.Subject = mailField.ToString(); 
                        break;
                    case EmailProperty.Body:
                        bodyText = mailField.ToString();
                        break;
                    case EmailProperty.HtmlBody:
                        bodyHtml = mailField.ToString();
                        break;
                    case EmailProperty.Attachment:
                        attachPath = mailField.ToString();
                        break;
                }
            }

            // The first message fills the current slot. Later ones go to the waiting slot until
            // TryGetCurrentMessage promotes them.
            lock (msgLock)
            {
                if (currMsg == null) 
                {
                    currMsg = new QueuedEmail(message, attachPath, bodyText,
                        bodyHtml, enqueueTime, MessageSettings.MarkDelayed);
                }
                else
                {
                    // Replaces any message already waiting, so only the newest one between sends
                    // is kept.
                    nextMsg = new QueuedEmail(message, attachPath, bodyText,
                        bodyHtml, enqueueTime, MessageSettings.MarkDelayed);
                }
            }   
        }

        public bool IsMessagePending()
        {
            lock (msgLock)
            {
                return currMsg != null || nextMsg != null;
            }
        }

        internal bool TryGetCurrentMessage(DateTime currentTime, IXplorerLogger logger, out MimeMessage message, out DateTime enqueueTime)
        {
            message = null;
            enqueueTime = DateTime.MinValue;

            lock(msgLock)
            {
                // A waiting message supersedes the current one, even one partway through retries.
                if (nextMsg != null)
                {
                    if (!IgnoreOverwrites)
                        logger.LogError(null, String.Format(Properties.Resources.EmailMsgDiscardedOldMsg, Name));
                    // Resetting first gives the promoted message its own first attempt and retry
                    // window.
                    ResetCurrentMessage();
                    currMsg = nextMsg;
                    nextMsg = null;
                }
            }

            if (currMsg == null)
                return false;
            // The first attempt starts the clock and sends at once.
            if (bFirstTry)
            {
                firstTry = currentTime;
                nextRetry = firstTry;
                bFirstTry = false;
            }
            else
            {
                // Once TotalRetryTime has passed since the first attempt, the message is dropped
                // and a discard error is logged.
                if (currentTime > firstTry + MessageSettings.TotalRetryTime)
                {
                    ResetCurrentMessage();
                    logger.LogError(null, String.Format(Properties.Resources.EmailMsgDiscardedTimeout, Name));
                    return false;
                }

                if (currentTime < nextRetry)
                    return false;
                // Only attempts after the first mark the subject as delayed.
                currMsg.MarkDelayed();
                logger.Log(null, false, String.Format(Properties.Resources.EmailRetrySend, currMsg.TriggerTime));
            }

            // Schedules the next attempt. For example, with RetryPeriod 5 min and a first try at
            // t=0, nextRetry becomes 5. A call at t=3 returns false, and a call at t=5 retries and
            // moves nextRetry to 10.
            nextRetry += MessageSettings.RetryPeriod;
            MimeMessage mailMessage = currMsg.Message;
            BodyBuilder builder = new BodyBuilder();

            if (currMsg.Attachments.Length > 0)
            {
                //file attachment
                // The body builder is new on every attempt, so every file is attached again.
                foreach (var attach in currMsg.Attachments)
                    attach.Attached = false;
                bAttachOk = false;

                if (!bAttachOk)
                {
                    bAttachOk = true;
                    foreach (var attach in currMsg.Attachments)
                    {
                        if (!attach.Attached)
                        {
                            // Each file gets up to 30 checks one second apart, so a missing file
                            // blocks this thread for about 30 seconds.
                            int retries = 30;
                            string path = attach.Path.Trim();
                            while (!attach.Attached && retries > 0)
                            {
                                try
                                {
                                    if (!File.Exists(path))
                                    {
                                        retries--;
                                        Thread.Sleep(1000);
                                        continue;
                                    }

                                    builder.Attachments.Add(path);
                                    attach.Attached = true;
                                }
                                catch (Exception)
                                {
                                    retries--;
                                    Thread.Sleep(1000);
                                }
                            }
                            // A file still missing is logged, but the mail is still returned and
                            // sent without it.
                            if (!attach.Attached)
                            {
                                bAttachOk = false;
                                string error = String.Format(Properties.Resources.EmailAttachFailed, Name, attach);
                                logger.LogError(null, error);
                            }
                        }
                    }
                }

                // Replaces the plain body with the original text plus a list of the files that
                // were not attached.
                if (!bAttachOk)
                    currMsg.AddMissingAttachmentsWarning();
            }

            builder.TextBody = currMsg.BodyText;
            // The HTML part is added only when non-empty, so a message without it has just the
            // text body.
            if (!String.IsNullOrEmpty(currMsg.BodyHtml))
                builder.HtmlBody = currMsg.BodyHtml;
            
            // The body is rebuilt on every attempt, so the latest attachments and warning text
            // replace those of an earlier attempt.
            mailMessage.Body = builder.ToMessageBody();
            message = mailMessage;
            // Returns the time given to Enqueue, which the caller can pass back to SendComplete.
            enqueueTime = currMsg.TriggerTime;

            return true;
        }

        /// <summary>
        /// Leaves nextMsg alone, so a message waiting to replace this one stays queued.
        /// </summary>
        private void ResetCurrentMessage()
        {
            currMsg = null;
            bFirstTry = true;
            bAttachOk = false;
        }

        /// <summary>
        /// Clears the current message and its retry state, then notifies subscribers with the
        /// enqueue time of the sent mail.
        /// </summary>
        internal void SendComplete(DateTime enqueueTime)
        {
            ResetCurrentMessage();
            EmailSent?.Invoke(this, enqueueTime);
        }
        #endregion


        protected string GetRawProperty(EmailProperty fieldType)
        {
            // Returns null for any EmailProperty value without a case here.
            switch(fieldType)
            {
                case EmailProperty.To:
                    return MessageSettings.ToField;
                case EmailProperty.Cc:
                    return MessageSettings.CcField;
                case EmailProperty.Bcc:
                    return MessageSettings.BccField;
                case EmailProperty.Subject:
                    return MessageSettings.Subject;
                case EmailProperty.Body:
                    return MessageSettings.Body;
                case EmailProperty.HtmlBody:
                    return MessageSettings.HtmlBody;
                case EmailProperty.Attachment:
                    return MessageSettings.Attachment;
            }
            return null;
        }

        /// <summary>
        /// Finds each active field tag in every template property without regard to case and stores
        /// its position and text.
        /// </summary>
        protected virtual void LocateFields(List<EmailFieldConfig> emailFields)
        {
            for(int ftype = 0; ftype < fields.Length; ftype++)
            {
                List<EmailField> flist = new List<EmailField>();

                // The upper-cased copy is only searched. Enqueue applies the positions found here
                // to the unchanged template.
                string rawField = GetRawProperty((EmailProperty)ftype).ToUpperInvariant();

                foreach (EmailFieldConfig ef in emailFields)
                {
                    if (!ef.Active) continue;

                    int startIndex = 0;
                    // Tags take the form "[NAME]", so the field "Temp" matches "[temp]" or
                    // "[TEMP]" in the template.
                    string field = '[' + ef.Name.ToUpperInvariant() + ']';
                    int fieldLength = field.Length;
                    while (true)
                    {
                        int pos = rawField.IndexOf(field, startIndex);
                        if (pos < 0) break;
                        flist.Add(new EmailField(pos, field));
                        // Searching on after the whole tag records each separate occurrence of the
                        // same tag.
                        startIndex = pos + fieldLength;
                    }
                }

                // Lists from different fields are merged into one, so sorting is what lets Enqueue
                // walk them with a single cursor.
                flist.Sort();

                fields[ftype] = flist;
            }
        }
    }


    /// <summary>
    /// A file path to attach, with a flag that TryGetCurrentMessage sets once the file is in the
    /// body.
    /// </summary>
    public class MailAttachment
    {
        public bool Attached;
        public string Path;

        public MailAttachment(string path)
        {
            Attached = false;
            Path = path;
        }

        public override string ToString()
        {
            return Path;
        }
    }

    /// <summary>
    /// An enqueued email with its parsed attachment list, its unchanged body text and its once-only
    /// delayed marking.
    /// </summary>
    class QueuedEmail
    {
        public string BodyText { get; private set; }

        public string BodyHtml { get; }

        private bool bDelayed;
        private readonly string originalBody;
        private readonly bool bMarkDelayed;

        internal QueuedEmail(MimeMessage mail, string attachPath, string bodyText, string bodyHtml, 
            DateTime enqueueTime, bool bMarkDelayed)
        {
            Message = mail;
            TriggerTime = enqueueTime;
            // Paths are separated by ';', and empty entries are dropped: "a.txt;;b.txt" gives two
            // attachments.
            var tokens = attachPath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            Attachments = new MailAttachment[tokens.Length];
            for (int i = 0; i < Attachments.Length; i++)
                Attachments[i] = new MailAttachment(tokens[i]);

            // The original body is kept so that the missing-attachments warning is always built
            // from it and never stacks on an earlier warning.
            BodyText = originalBody = bodyText;
            BodyHtml = bodyHtml;
            this.bMarkDelayed = bMarkDelayed;
        }

        public MimeMessage Message { get; }
        public DateTime TriggerTime { get; }
        public MailAttachment[] Attachments { get; }


        public void AddMissingAttachmentsWarning()
        {
            // The warning lists only the paths that are still not attached, one per line after the
            // resource text.
            string warning = originalBody + "\r\n\r\n" + Properties.Resources.EmailMissingAttachments;
            foreach (var attach in Attachments)
            {
                if (!attach.Attached)
                    warning += "\r\n" + attach.Path;
            }
            BodyText = warning;
        }

        public void MarkDelayed()
        {
            // The prefix is added at most once and only when MarkDelayed was enabled in the
            // message settings.
            if (!bMarkDelayed) return;
            if (bDelayed) return;
            bDelayed = true;
            // The subject is changed on the stored MimeMessage itself, so the prefix remains on
            // every later attempt.
            Message.Subject = String.Format(Properties.Resources.EmailRetrySubjectPrefix, TriggerTime)
                + " " + Message.Subject;
        }
    }
}
