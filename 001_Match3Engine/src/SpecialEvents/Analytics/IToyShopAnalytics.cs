/*
 * Analytics event handler for the toy shop event. It reports the start, show-up with an integer
 * auto flag, level and event progress, and rewards with reward and received values.
 */
using ToyShopEvent;

namespace SpecialEvents.Analytics
{
    public interface IToyShopAnalytics : IEventHandler
    {
        void OnToyShopStart(ToyShopEventItem eventItem);

        void OnToyShopShowUp(ToyShopEventItem eventItem, int isAuto);

        void OnToyShopProgress(ToyShopEventItem eventItem, int levelProgress, int eventProgress);

        void OnToyShopReward(ToyShopEventItem eventItem, int reward, int received);
    }
}
