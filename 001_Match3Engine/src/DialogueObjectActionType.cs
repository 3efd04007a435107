/// <summary>
/// Actions on a dialogue object: show, hide, make active or make passive.
/// </summary>
public enum DialogueObjectActionType
{
    Show,
    Hide,
    MakeActive,
    MakePassive
}
