/// <summary>
/// Base for map-attached icons: AttachToBuilding stores a character and targets its transform at
/// its dialogueOffset, and subclasses report an EatState and may handle clicks.
/// </summary>
public abstract class UICharactersIconBase : UIMapAttachedElement
{
    protected CharacterSystem.BaseCharacter _parent;

    protected UICharactersIconBase()
    {
    }

    public void AttachToBuilding(CharacterSystem.BaseCharacter character)
    {
        _parent = character;

        SetTarget(character.transform, character.dialogueOffset);
    }

    public virtual void OnIconClick()
    {
    }

    public abstract Assets.Scripts.Core.Types.EatState GetIconType();
}
