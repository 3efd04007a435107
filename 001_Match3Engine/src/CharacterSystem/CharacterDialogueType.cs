/*
 * Declares dialogue display types in CharacterSystem. It also declares a sprite name-and-renderer
 * pair and state transition kinds in the global namespace.
 */
using System;
using UnityEngine;

namespace CharacterSystem {
public enum CharacterDialogueType {
    Default,
    AlwaysOnScreen
}
}

[Serializable]
public struct SpriteData {
    public String spriteName;
    public SpriteRenderer spriteRenderer;
}

public enum StateTransitionType
{
    OnStateEnter,
    OnStateExit,
    OnAnimationEnd
}
