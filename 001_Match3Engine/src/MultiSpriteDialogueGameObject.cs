/*
 * Composite character that drives two child characters, a default one and a back one, as a single
 * unit. Actions go to both children, image changes go to only one of them, and the composite
 * counts as busy while either child is animating.
 */
using UnityEngine;

public class MultiSpriteDialogueGameObject : BaseDialogueGameObject
{
    public BaseDialogueGameObject defaultDialougeGameObject;
    public BaseDialogueGameObject backDialogueGameObject;

    /// <summary>
    /// Both children get the same action so they move and tint in step; Show and MakeActive then
    /// make this object the last sibling, so it draws above its sibling objects in the UI
    /// hierarchy.
    /// </summary>
    public override void DoAction(DialogueObjectActionType actionType, string actionValue)
    {
        defaultDialougeGameObject.DoAction(actionType, actionValue);
        backDialogueGameObject.DoAction(actionType, actionValue);

        if (actionType != DialogueObjectActionType.MakeActive && actionType != DialogueObjectActionType.Show) return;
        
        transform.SetAsLastSibling();
    }

    public override void ChangeCharacterImage(DialogueGameObjectSpriteType spriteType, GameObject go)
    {
        var dialogueGameObject = GetDialogueGameObjectByType(spriteType);
        dialogueGameObject.ChangeCharacterImage(spriteType, go);
    }

    public override bool IsActionPlaying()
    {
        return defaultDialougeGameObject.IsActionPlaying() || backDialogueGameObject.IsActionPlaying();
    }

    /// <summary>
    /// BackSprite selects the back child; any other value, including DefaultSprite, falls back to
    /// the default child.
    /// </summary>
    private BaseDialogueGameObject GetDialogueGameObjectByType(DialogueGameObjectSpriteType type)
    {
        if (type == DialogueGameObjectSpriteType.BackSprite)
        {
            return backDialogueGameObject;
        }

        return defaultDialougeGameObject;
    }
}
