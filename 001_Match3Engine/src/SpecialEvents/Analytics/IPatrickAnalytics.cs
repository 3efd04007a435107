/*
 * Analytics callbacks for the event's start and for each prize received.
 */
using Core;

namespace SpecialEvents.Analytics
{
    public interface IPatrickAnalytics : IEventHandler
    {
        void OnEventStarted();
        
        void OnPrizeReceived(string prizeId, int eventLevelId);
    }
}
