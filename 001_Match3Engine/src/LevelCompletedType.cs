/// <summary>
/// How a level ended: failed, completed, quit to menu, or quit the game.
/// </summary>
public enum LevelCompletedType
{
    Failed,
    Completed,
    QuitToMenu,
    QuitGame
}
