/// <summary>
/// Event arguments naming a match-3 level by type and id, and whether it was completed.
/// </summary>
public class LevelCompletedEventArgs : GameEventArgs
{
	public Match3LevelType type;
	public int id;
	public bool isCompleted;
}
