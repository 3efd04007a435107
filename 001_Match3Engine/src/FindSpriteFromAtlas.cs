/*
 * Assigns each SpriteRenderer in this object and its children, inactive ones included, the sprite
 * in sprites whose name equals the renderer's GameObject name. When several names match, the last
 * one in the array wins; renderers with no match keep their sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindSpriteFromAtlas : MonoBehaviour
{
    public Sprite[] sprites;
    SpriteRenderer[] spriteFromLoc;

    [ContextMenu("FindSprites")]
    void FindSprites()
    {
        spriteFromLoc = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < spriteFromLoc.Length; i++)
        {
            for (int j = 0; j < sprites.Length; j++)
            {
                if (spriteFromLoc[i].gameObject.name == sprites[j].name)
                {
                    spriteFromLoc[i].sprite = sprites[j];
                }
            }
        }
    }
}
