/*
 * Event trigger contract: enabled by a selection count, set active, and loaded from or saved to
 * event data.
 */
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IEventTrigger
    {
        void SetEnabled(int selectedEventCount);
        void SetActive(bool active);

        void LoadSignal(LocalEventData localEventData);
        LocalEventData StoreSignal(LocalEventData localEventData);
    }
}
