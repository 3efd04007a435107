/*
 * Where a kept offline event stands: waiting to be sent (the default), or sent and waiting for the
 * server's answer.
 */
public enum GameServerOfflineEventStatus
{
    Waiting,
    Sent
}
