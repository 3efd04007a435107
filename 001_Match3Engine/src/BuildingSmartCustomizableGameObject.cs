/*
 * Skin switching for customizable buildings. It skips a repeat of the current skin unless the
 * transition is FreeCustomization, finishes any tweens still playing on the transition objects,
 * then selects the skin component whose name matches and deactivates the non-matching ones other
 * than the previous skin. Finally it runs the transition animation and the icon refresh, and
 * remembers the skin name.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingSmartCustomizableGameObject : BuildingSmartGameObject
{
    public string lastSkinName = string.Empty;
    public BuildingSmartCustomizableGameObject()
    {
    }

    public override void UpdateSkin(string skinName, BuildingTransitionType transitionType, string prevSkinName)
    {
        if (lastSkinName == skinName && transitionType != BuildingTransitionType.FreeCustomization)
        {
            return;
        }

        // complete tweens
        for (int i = 0; i < goTransitions.Length; i++)
        {
            var go = goTransitions[i];
            if (!go)
            {
                continue;
            }

            var child = go.GetComponent<BuildingSkinChildItem>();
            if (child && child.tween != null && child.tween.IsPlaying())
            {
                // Completing a running child tween fires its OnComplete, so a half-played
                // animation reaches its final state before the next skin starts.
                child.tween.Complete();
            }
        }

        for (int i = 0; i < buildingSkinComponents.Length; i++)
        {
            var component = buildingSkinComponents[i];
            if (component == null)
            {
                continue;
            }

            var isBuildingSkin = skinName.Equals(component.name);
            component.SetSkin(isBuildingSkin);

            if (isBuildingSkin)
            {
                var an = component.GetComponent<BuildingSkinGameObject>();
                if (an != null)
                {
                    an.UpdateByState(Parent.CurrentState);
                }
            }
            else if (component.name != lastSkinName)
            {
                // The previous skin is not deactivated here; its own SetSkin(false) decides its
                // state.
                component.gameObject.SetActive(isBuildingSkin);
            }
        }

        if (transitionType != BuildingTransitionType.None)
        {
            AnimateBuildingTransition(transitionType, Parent.CurrentState, skinName);
        }

        if (_showIcons)
        {
            UpdateIcon();
        }

        lastSkinName = skinName;
    }
}
