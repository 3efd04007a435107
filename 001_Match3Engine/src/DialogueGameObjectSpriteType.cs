/// <summary>
/// Chooses between a dialogue object's default sprite and its back sprite.
/// </summary>
public enum DialogueGameObjectSpriteType
{
    Default,
    BackSprite
}
