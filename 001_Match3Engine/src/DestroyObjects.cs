/*
 * Editor context-menu cleanup tools for the children of this object, including inactive ones. They
 * remove GameObjects whose sprite name matches one of sourseSprite and strip interaction, collider
 * and animation components from renderers showing "lowflowers_1". They also remove every ZStep
 * component. Each tool prints a counter or index to the console.
 */
using UnityEngine;

public class DestroyObjects : MonoBehaviour {
    public Sprite[] sourseSprite;
    private SpriteRenderer[] delSprites;

    [ContextMenu("DEl")]
    void DestroyObject() {
        delSprites = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < delSprites.Length; i++) {
            if (delSprites[i] != null) {
                for (int j = 0; j < sourseSprite.Length; j++) {
                    if (delSprites[i].sprite.name == sourseSprite[j].name && delSprites[i] != null) {
                        // Destroying a GameObject also removes its children's renderers, so the
                        // array is fetched again and i is stepped back to re-check the same index
                        // against the new list.
                        DestroyImmediate(delSprites[i].gameObject);
                        delSprites = GetComponentsInChildren<SpriteRenderer>(true);
                        print(string.Empty + i + string.Empty);
                        i--;
                        break;
                    }
                }
            }
        }

    }

    [ContextMenu("DestroyComponent")]
    void DestroyComponent() {
        SpriteRenderer[] spriteRenderer = GetComponentsInChildren<SpriteRenderer>(true);

        int j = 0;
        for (int i = 0; i < spriteRenderer.Length; i++) {
            if(spriteRenderer[i].sprite.name == "lowflowers_1") {
                BuildingInteract sp = spriteRenderer[i].gameObject.GetComponent<BuildingInteract>();
                DestroyImmediate(sp);
                BoxCollider bsp = spriteRenderer[i].gameObject.GetComponent<BoxCollider>();
                DestroyImmediate(bsp);
                TemplateBuildingAnimation sp2 = spriteRenderer[i].gameObject.GetComponent<TemplateBuildingAnimation>();
                DestroyImmediate(sp2);

                j++;
            }
        }
        // Prints how many renderers showed the matching sprite.
        print(j);
    }

    [ContextMenu("DestroyComponentZStep")]
    void DestroyComponentZStep() {
        Transform[] gov = GetComponentsInChildren<Transform>(true);
        int j = 0;
        for (int i = 0; i < gov.Length; i++) {
            ZStep zS = gov[i].GetComponent<ZStep>();
            if(zS!=null) {
                DestroyImmediate(zS);
                j++;
                // Prints the running count after each removal.
                print(j);
            }
        }
    }
}
