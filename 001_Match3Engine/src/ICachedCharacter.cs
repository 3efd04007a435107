/*
 * A stored character: name, prefab, skin, idle flag, position, rotation, animation parameter and a
 * settable disabled flag.
 */
using UnityEngine;

public interface ICachedCharacter
{
    bool IsDisabledOnScene { get; set; }

    string GetCharacterName();
    
    string GetPrefabName();

    string GetCurrentCharacterSkin();

    bool IsIdleEnabled();

    Vector3 GetPosition();

    Vector3 GetRotation();

    string GetAnimBoolParam();
}
