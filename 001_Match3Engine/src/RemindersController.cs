/// <summary>
/// Game unit whose reset, start and event handlers all do nothing.
/// </summary>
public class RemindersController : IGameUnit
{
    public void OnGameReset()
    {
    }

    public void OnGameStart()
    {
    }

    public void OnGameEvent(GameEventArgs args)
    {
    }
}
