/*
 * Applies a skin by name to every listed skin component: the one whose GameObject name equals
 * skinName is selected and the rest are deselected. The change is animated through SetSkin when a
 * transition is given, and applied at once through ForceSetSkin when the transition is None.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingSmartGameObject : BuildingGameObject
{
    public BuildingSkinComponent[] buildingSkinComponents;
    public BuildingSmartGameObject()
    {
    }

    public override void UpdateSkin(string skinName, BuildingTransitionType transitionType, string prevSkinName)
    {
        foreach (var component in buildingSkinComponents)
        {
            if (component == null)
            {
                continue;
            }

            var isBuildingSkin = skinName.Equals(component.name);
            if (transitionType != BuildingTransitionType.None)
            {
                component.SetSkin(isBuildingSkin);
            }
            else
            {
                component.ForceSetSkin(isBuildingSkin);
            }

            if (isBuildingSkin)
            {
                // If the selected skin carries a BuildingSkinGameObject, that component is brought
                // up to the parent's current state.
                var an = component.GetComponent<BuildingSkinGameObject>();
                if (an != null)
                {
                    an.UpdateByState(Parent.CurrentState);
                }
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
    }
}
