/// <summary>
/// Game event arguments carrying whether the connection is now online.
/// </summary>
internal class ConnectionStatusChangedGameEventArgs : GameEventArgs 
{
    public bool isOnline;
}
