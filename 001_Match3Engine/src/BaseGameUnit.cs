/// <summary>
/// No-op IGameUnit base; only the reset and start hooks are overridable.
/// </summary>
public class BaseGameUnit : IGameUnit
{
    public virtual void OnGameReset() {}
    public virtual void OnGameStart() {}
    
    public void OnGameEvent(GameEventArgs args) {}
}
