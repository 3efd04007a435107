/*
 * Collects every SpriteRenderer under this object and keeps the first renderer found for each
 * distinct sprite name in sps, giving one representative renderer per sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectsUniquesSprites : MonoBehaviour
{
    public SpriteRenderer[] spriteRenderers;
    public string[] sprite;

    public string pathCopyFolder = "Assets/@temp/Sprites";
    public List<SpriteRenderer> sps;
    private List<string> nameList;

    [ContextMenu("Get")]
    private void GetSprites()
    {
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        sps = new List<SpriteRenderer>();
        nameList = new List<string>();

        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            // Uniqueness is decided by sprite name, so different sprites that share a name count
            // as one; the Contains lookup makes this quadratic in the number of renderers.
            if (spriteRenderers[i].sprite == null) continue;
            if (!nameList.Contains(spriteRenderers[i].sprite.name))
            {
                sps.Add(spriteRenderers[i]);
                nameList.Add(spriteRenderers[i].sprite.name);
            }
        }
    }
}
