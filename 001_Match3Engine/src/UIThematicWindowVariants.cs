/*
 * Picks the window prefab whose variant name equals the current thematic skin name from the game
 * settings. The first match in array order wins. Returns null when variants is null or no name
 * matches.
 */
using System;
using UnityEngine;

[Serializable]
public class UIThematicWindowVariants
{
    public UIThematicWindowVariant[] variants;

    public UIThematicWindowVariants()
    {
    }

    public UIBaseWindow GetThematicPrefab()
    {
        if (variants == null)
        {
            return null;
        }
        var currentSkin = ResourceManager.GetGameSettings().GetCurrentTematicSkinName();
        
        for (var i = 0; i < variants.Length; i++)
        {
            if (currentSkin.Equals(variants[i].name))
            {
                return variants[i].window;
            }
        }

        return null;
    }
}
