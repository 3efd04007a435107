/*
 * The special events section of the game server: the list of the events that run (their ids, dates
 * and settings) and the calendar of the events by day. The callback gets null when the player has no
 * session yet or the call failed.
 */
using System;

public class SpecialEventsGameServerInterface : BaseGameServerInterface
{
    public SpecialEventsGameServerInterface(GameServerAPI api) : base(api)
    {
    }

    public void GetSpecialEventsCalendar(Action<SpecialEventsCalendarDTO[]> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }

        var request = new GameServerPostRequest<string, SpecialEventsCalendarDTO[]>
        {
            path = ConstantsNetwork.EVENTS_CALENDAR,
            callback = x => OnResponse(x, callback)
        };
        DebugRequest("Get special events calendar", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }

    public void GetSpecialEvents(Action<SpecialEventDTO[]> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }

        var request = new GameServerPostRequest<string, SpecialEventDTO[]>
        {
            path = ConstantsNetwork.EVENTS,
            callback = x => OnResponse(x, callback)
        };
        DebugRequest("Get special events", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }
}
