/// <summary>
/// A unit that is told of game start, game reset and each game event.
/// </summary>
public interface IGameUnit
{
	void OnGameStart();
	void OnGameReset();
	void OnGameEvent(GameEventArgs args);
}
