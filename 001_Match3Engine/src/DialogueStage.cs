using System;

/// <summary>
/// Contain all information about one stage of dialogue
/// </summary>
[Serializable]
public struct DialogueStage
{
    /// <summary>
    /// Sprite that place on the left side from canvas middle.
    /// </summary>
    public UnityEngine.Sprite leftSprite;

    /// <summary>
    /// Sprite that place on the right side from canvas middle.
    /// </summary>
    public UnityEngine.Sprite rightSprite;

    /// <summary>
    /// Name of character who says the phrase, updated according to language
    /// </summary>
    public string characterName;

    /// <summary>
    /// Name of the character's key in localization
    /// </summary>
    public string characterNameKey;

    /// <summary>
    /// Localization key of dialogue text
    /// </summary>
    public string dialogueTextKey;
}
