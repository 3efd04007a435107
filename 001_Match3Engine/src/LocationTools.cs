/*
 * Bulk skin setters for every BuildingGameObject under this object. Each preset applies the first
 * name in its list that the building has among its skins, at once and without a transition;
 * buildings with none of the names are left unchanged. Extra helpers show every skin at once and
 * log sprites on non-default sorting layers.
 */
using Assets.Scripts.Cutscene;
using System;
using UnityEngine;

public class LocationTools : MonoBehaviour
{
    public LocationTools()
    {
    }

    public void SetAllBuildingsToDefault()
    {
        SetAllBuildingToSkin("default");
    }

    public void SetAllBuildingsToRepaired()
    {
        // Var_1 is tried first, so repaired applies only to buildings that have no Var_1 skin.
        SetAllBuildingToSkin("Var_1", "repaired");
    }

    public void SetAllBuildingsToVar_1()
    {
        SetAllBuildingToSkin("Var_1");
    }

    public void SetAllBuildingsToVar_2()
    {
        SetAllBuildingToSkin("Var_2");
    }

    public void SetAllBuildingsToVar_3()
    {
        SetAllBuildingToSkin("Var_3");
    }

    public void SetAllBuildingsToFinal()
    {
        var buildingGameObjects = GetComponentsInChildren<BuildingGameObject>();

        foreach (var item in buildingGameObjects)
        {
            if (item.buildingSkins.Length == 0)
            {
                continue;
            }

            // The last skin in each building's array is taken as final; the repaired pass that
            // follows then reapplies Var_1 or repaired wherever those exist, overriding it.
            TryApplySkin(item, item.buildingSkins[item.buildingSkins.Length - 1].name);
        }

        SetAllBuildingsToRepaired();
    }

    public void SetAllBuildingsToAll()
    {
        var buildingGameObjects = GetComponentsInChildren<BuildingGameObject>();

        foreach (var item in buildingGameObjects)
        {
            for (int i = 0; i < item.buildingSkins.Length; i++)
            {
                // Activates every skin object directly, bypassing UpdateSkin.
                item.buildingSkins[i].gameObject.SetActive(true);
            }
        }
    }

    [ContextMenu("Search")]
    public void Search()
    {
        var renderers = GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].sortingLayerID != 0)
            {
                // Passing the object as context lets the log entry point to it in the editor.
                Debug.LogError(renderers[i].sortingLayerID, renderers[i].gameObject);
            }
        }
    }

    public void SetAllBuildingToSkin(params string[] skinNames)
    {
        var buildingGameObjects = GetComponentsInChildren<BuildingGameObject>();

        for (int i = 0; i < buildingGameObjects.Length; i++)
        {
            for (int j = 0; j < skinNames.Length; j++)
            {
                if (TryApplySkin(buildingGameObjects[i], skinNames[j]))
                {
                    // Stops at the first name the building has, so the order of skinNames sets the
                    // priority.
                    break;
                }
            }
        }
    }

    private bool TryApplySkin(BuildingGameObject b, string skinName)
    {
        for (int i = 0; i < b.buildingSkins.Length; i++)
        {
            if (skinName.Equals(b.buildingSkins[i].name))
            {
                b.UpdateSkin(skinName, BuildingTransitionType.None, null);
                return true;
            }
        }

        return false;
    }
}
