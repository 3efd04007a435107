/*
 * Abstract base for dialogue characters: callers run actions on it, swap its image by sprite type,
 * and poll whether an action still plays.
 */
using UnityEngine;

public abstract class BaseDialogueGameObject : MonoBehaviour
{
    public abstract void DoAction(DialogueObjectActionType actionType, string actionValue);

    public abstract void ChangeCharacterImage(DialogueGameObjectSpriteType spriteType, GameObject go);

    public abstract bool IsActionPlaying();

    public bool IsDisabled { get; set; }
}

public enum DialogueGameObjectSpriteType
{
    DefaultSprite,
    BackSprite
}
