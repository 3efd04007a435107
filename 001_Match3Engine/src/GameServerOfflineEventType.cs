/*
 * Kinds of events that the game keeps while offline and sends to the game server later: connect,
 * disconnect, a new level, a transaction sent to the store and its result.
 */
public enum GameServerOfflineEventType
{
    Connect,
    Disconnect,
    SetLevel,
    SendTransaction,
    TransactionResult
}
