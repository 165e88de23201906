using System.Linq;
using qualelia.HD.Common.Status;
using qualelia.HD.Status;

partial class hdstatby
{
    /// <summary>
    /// The triggers the messages of the server's e-mail configuration name; null when it cannot
    /// be read.
    /// </summary>
    public NotificationSettings GetNotificationSettings()
    {
        HdEmailConfig config = GetEmailConfig();
        return config == null ? null : new NotificationSettings(config.MessageList.Select(m => m.Trigger));
    }
}
