/// <summary>
/// Top-level game phase: initializing, on a location, or in Match3; Init is the default.
/// </summary>
public enum GameState
{
    Init,
    Location,
    Match3
}
