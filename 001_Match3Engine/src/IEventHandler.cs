/*
 * Marks a handler that EventManager keeps and calls: each event interface (analytics, boosters,
 * game server, ...) derives from it, so one manager can hold every kind.
 */
public interface IEventHandler
{
}
