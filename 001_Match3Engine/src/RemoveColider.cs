/*
 * For each child SpriteRenderer whose sprite name equals referenceSprite's sprite name,
 * immediately destroys that object's BuildingInteract and BoxCollider components and logs the
 * object's name.
 */
using UnityEngine;

public class RemoveColider : MonoBehaviour
{
    public SpriteRenderer referenceSprite;

    SpriteRenderer[] sprites;

    [ContextMenu("Remove")]
    void RemoveCol()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].sprite.name == referenceSprite.sprite.name)
            {
                BuildingInteract BI = sprites[i].gameObject.GetComponent<BuildingInteract>();
                DestroyImmediate(BI);
                BoxCollider bc = sprites[i].gameObject.GetComponent<BoxCollider>();
                print("Name " + sprites[i].gameObject.name);
                DestroyImmediate(bc);
            }
        }
    }
}
