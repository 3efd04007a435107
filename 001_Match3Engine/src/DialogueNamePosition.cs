/// <summary>
/// Places the speaker name on the left or right; Left is the default.
/// </summary>
public enum DialogueNamePosition
{
    Left,
    Right
}
