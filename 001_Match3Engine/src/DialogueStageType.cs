/// <summary>
/// Kind of dialogue stage; None, the default, is neither show nor hide.
/// </summary>
public enum DialogueStageType
{
    None,
    Show,
    Hide
}
