/*
 * Asset holding the parameters of the roulette reward animation: sprite index, blow-up scale,
 * spawn and blow-up positions, and the serialized bubble settings, which are exposed as an
 * enumerable.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRouletteAnimationSettings : ScriptableObject
{
    public int spriteIndex;
    public float blowUpScale;
    public Vector2 spawnPosition;
    public Vector2 blowUpPosition;

    [SerializeField]
    BubbleSettings[] _bubbles;

    public IEnumerable<BubbleSettings> GetBubbleSettings()
    {
        return _bubbles;
    }
}
