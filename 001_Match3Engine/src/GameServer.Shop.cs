/*
 * The game server's client: the offers section, the offline session events (sent once a login is
 * answered, kept while the game is paused) and the hooks that take the check's payments, message
 * counts and tournaments (the store's and the mail's).
 */
public partial class GameServer
{
    private SessionTracker _sessionTracker;

    public OffersGameServerInterface Offers { get; private set; }

    partial void OnInit()
    {
        Offers = new OffersGameServerInterface(_api);
        _sessionTracker = new SessionTracker();
        EventManager.Instance.AddHandler(new GSEventHandler());
    }

    partial void OnLoggedIn()
    {
        _sessionTracker.TrackOfflineEvents();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            _sessionTracker.OnAppPause();
            _sessionTracker.SaveSession();
        }
        else
        {
            _sessionTracker.OnAppResume();
        }
    }
}
