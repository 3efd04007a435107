/*
 * On Start, switches every renderer in each group to that group's SD material when the asset
 * bundle variant is GraphicsSD; HD and any other variant leave the materials unchanged.
 */
using UnityEngine;

public class GraphicsMaterialSwitcher : MonoBehaviour
{
    public GraphicsGroup[] GraphicsGroups;

    void Start()
    {
        SwitchMaterial();
    }

    public void SwitchMaterial()
    {
        var variant = AppUtils.GetAssetBundleVariant();

        for (int i = 0; i < GraphicsGroups.Length; i++)
        {
            // The variant is read once and applies to every group.
            switch (variant)
            {
                case AssetBundlesVariant.GraphicsHD:
                    break;
                case AssetBundlesVariant.GraphicsSD:
                    for (int j = 0; j < GraphicsGroups[i].Renderers.Length; j++)
                    {
                        GraphicsGroups[i].Renderers[j].material = GraphicsGroups[i].SDMaterial;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
