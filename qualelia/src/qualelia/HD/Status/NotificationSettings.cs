using System.Collections.Generic;
using System.Linq;

namespace qualelia.HD.Status
{
    /// <summary>
    /// The triggers e-mail messages can be sent on, each named by its tag (EmailMessageSettings.Trigger).
    /// The server keeps no list of them: they are those its messages name and those added in
    /// FormAddTrigger. The first is the empty trigger, which a new message has until one is chosen.
    /// </summary>
    public class NotificationSettings
    {
        public NotificationSettings(IEnumerable<string> triggers)
        {
            Triggers = new[] { string.Empty }.Concat(triggers.Where(t => t != null)).Distinct().ToList();
        }

        public List<string> Triggers { get; }
    }
}
