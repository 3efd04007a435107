/*
 * A listener (through EventManager) of the player's keys (stars): keys added, keys spent (a quest
 * paid with keys) and a quest completed.
 */
public interface IKeysHandler : IEventHandler
{
	void AddKeys(int addValue);

	void SubstractKeys(int keysToSubsctract);

	void OnQuestComplete();
}
