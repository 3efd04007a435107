/*
 * Analytics event handler for the dogs hotel event. It reports the start, show-up with an integer
 * auto flag, first-time use, level and event progress, and prizes with reward, received and prize
 * id values.
 */
using DogsHotel;

namespace SpecialEvents.Analytics
{
    public interface IDogHotelAnalytics : IEventHandler
    {
        void OnDogsHotelStart(DogsHotelEventItem eventItem);

        void OnDogsHotelShowUp(DogsHotelEventItem eventItem, int isAuto);

        void OnDogsHotelFUE(DogsHotelEventItem eventItem);

        void OnDogsHotelProgress(DogsHotelEventItem eventItem, int levelProgress, int eventProgress);

        void OnDogsHotelPrize(DogsHotelEventItem eventItem, int reward, int received, int prizeId);
    }
}
