/*
 * Editor context-menu checks that print to the console, covering child SpriteRenderers including
 * inactive ones. They report renderers whose sprite name is absent from every assigned
 * LocationSpriteMapper, renderers with no sprite, and renderers showing the sprite named in
 * spriteName. Name comparison is exact and case-sensitive.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckMatchNames : MonoBehaviour {
    [SerializeField]
    private LocationSpriteMapper[] spritesMapper;
    private List<string> mapperList;

    private SpriteRenderer[] spritesFromLocation;
    private string[] mapperString;
    public string spriteName;
    public Object _texturePackerAsset;

    [ContextMenu("CheckNames")]
    void CheckNames() {
        spritesFromLocation = GetComponentsInChildren<SpriteRenderer>(true);
        int spritesCount = 0;
        // The first pass totals sprite counts so the flat name array is sized exactly; with
        // mappers of 3 and 5 sprites it holds 8 names in mapper order.
        for (int i = 0; i < spritesMapper.Length; i++) {
            spritesCount += spritesMapper[i]._sprites.Length;
        }
        mapperString = new string[spritesCount];
        int j = 0;
        for (int i = 0; i < spritesMapper.Length; i++) {
            for (int k = 0; k < spritesMapper[i]._sprites.Length; k++) {
                mapperString[j] = spritesMapper[i]._sprites[k].name;
                j++;
            }
        }

        // Wrapped in a List to use Contains; each lookup is a linear scan, and duplicate names
        // across mappers do no harm.
        mapperList = new List<string>(mapperString);

        for (int i = 0; i < spritesFromLocation.Length; i++) {
            // Renderers with no sprite are skipped here; CheckNullSR reports them.
            if(spritesFromLocation[i].sprite != null && !mapperList.Contains(spritesFromLocation[i].sprite.name)) {
                print(" нет на сцене" + spritesFromLocation[i].sprite.name); 
            }
        }
    }

    [ContextMenu("CheckNullSR")]
    void CheckNullSR() {
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < spriteRenderers.Length; i++) {
            if(spriteRenderers[i].sprite == null) {
                print(spriteRenderers[i].gameObject.name);
            }
        }
    }

    [ContextMenu("FindSprite")]
    void FindSprite() {
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < spriteRenderers.Length; i++) {
            if(spriteRenderers[i].sprite != null && spriteRenderers[i].sprite.name == spriteName) {
                print(spriteRenderers[i].gameObject.name);
            }
        }
    }

    [ContextMenu("CheckNameInLoc")]
    void CheckNameInLoc() {
        spritesFromLocation = GetComponentsInChildren<SpriteRenderer>(true);
        // Collects one entry per renderer, null where the renderer has no sprite, into a local
        // array.
        string[] locationSpriteName = new string[spritesFromLocation.Length];

        int j = 0;
        for (int i = 0; i < spritesFromLocation.Length; i++) {
            locationSpriteName[j] = spritesFromLocation[i].sprite != null ? spritesFromLocation[i].sprite.name : null;
            j++;
        }
    }


    [ContextMenu("CheckNameInLoc2")]
    void CheckNameInLoc2() {
        
    }
}
