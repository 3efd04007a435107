/*
 * Replaces the shared material of child sprite renderers whose material is named "Sprites-Default"
 * with material. It logs each changed object's name and then the total count.
 */
using UnityEngine;


public class ReplaceMaterial : MonoBehaviour {

    public Material material;

    [ContextMenu("R")]
    void SetMaterial()
    {
        SpriteRenderer[] spRend = GetComponentsInChildren<SpriteRenderer>(true);
        int i = 0;
        for(int j = 0; j < spRend.Length; j++)
        {
            if (spRend[j].sharedMaterial.name == "Sprites-Default")
            {
                spRend[j].sharedMaterial = material;
                i++;
                print(spRend[j].gameObject.name);
            }
        }
        print(i);
    }
}
