/*
 * Events client contract: it fetches all events, or one event by id, from a chosen DataSource
 * through callbacks, and it increments an event by unsigned steps.
 */
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events {
    public interface IEventsClient {
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
