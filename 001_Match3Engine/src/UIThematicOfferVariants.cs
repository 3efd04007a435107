/*
 * Serializable list of skin-specific offer prefabs. It returns the one whose name matches the
 * current thematic skin from the game settings.
 */
using System;
using UnityEngine;
using Match3Engine;

[Serializable] 
public class UIThematicOfferVariants
{
    public UIThematicOfferVariant[] variants;

    public UINewBankOfferElement GetThematicPrefab()
    {
        if(variants == null) {
            return null;
        }
        else {
            string currentThematicName = ResourceManager.GetGameSettings().GetCurrentTematicSkinName();
            for(int i = 0; i < variants.Length; i++) {
                // The match is ordinal and case-sensitive, and the first match wins. No match, or
                // a null array, yields null.
                if(currentThematicName.Equals(variants[i].name)) {
                    return variants[i].element;
                }
            }

            return null;
        }
    }
}
