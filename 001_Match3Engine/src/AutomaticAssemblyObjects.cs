/*
 * Editor context-menu tools that rebind child SpriteRenderers to sprites held by a
 * LocationSpriteMapper, reset sorting order and swap sprites for same-named replacements. Both
 * mapper lookups build a key from _prefix plus the first space-separated word of a name and need
 * an exact match with a mapper sprite's name. They read spMapper._sprites on each call. SwapSprite
 * includes inactive children, but the other tools visit only active ones.
 */
using UnityEngine;

public class AutomaticAssemblyObjects : MonoBehaviour {
    public LocationSpriteMapper spMapper;
    private Sprite[] _spritesFromMapper;

    private SpriteRenderer[] spRenderer;
    private Transform[] tr;
    private bool get;

    [SerializeField]
    private string _prefix;
    [SerializeField]
    private Sprite[] swapSprites;

    public float zStep = 0.01f;

    [ContextMenu("Fill")]
    private void GetSourceArray() {
        spRenderer = GetComponentsInChildren<SpriteRenderer>();
        _spritesFromMapper = spMapper._sprites;
        float Step = 0;
        for (int i = 0; i < spRenderer.Length; i++) {
            // With _prefix "A_", a renderer showing "tree 2" looks for a mapper sprite named
            // "A_tree".
            string rendName = _prefix + spRenderer[i].sprite.name.Split(' ')[0];
            for (int j = 0; j < _spritesFromMapper.Length; j++) {
                int len1 = spRenderer[i].sprite.name.Length;
                int len2 = _spritesFromMapper[j].name.Length;
                // len1 is the old sprite's full name length, so a mapper name longer than it never
                // matches.
                if (len1>=len2 && rendName == _spritesFromMapper[j].name) {
                    print("sp" + spRenderer[i].sprite.name.Substring(0,len2));
                    print(string.Empty + _spritesFromMapper[j].name);
                    spRenderer[i].sprite = _spritesFromMapper[j];
                    spRenderer[i].sortingOrder = 0;
                    // Each match adds zStep to the running offset, so with 0.01 the first, second
                    // and third matches move 0, 0.01 and 0.02 along z.
                    spRenderer[i].transform.localPosition = new Vector3(spRenderer[i].transform.localPosition.x, spRenderer[i].transform.localPosition.y, spRenderer[i].transform.localPosition.z + Step);
                    Step += zStep;
                }
            }
            get = false;
        }
    }

    [ContextMenu("SetSortingOrder")]
    void SetSortingOrder() {
        SpriteRenderer[] rend = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < rend.Length; i++) {
            rend[i].sortingOrder = 0;
        }
    }

    [ContextMenu("SwapSprite")]
    private void SwapSprite() {
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < spriteRenderers.Length; i++) {
            for (int j = 0; j < swapSprites.Length; j++) {
                // A renderer without a sprite is logged once for every entry in swapSprites.
                if(spriteRenderers[i].sprite == null) {
                    Debug.LogError(spriteRenderers[i].gameObject.name);
                    continue;
                }
                // Matched by name, so a same-named asset replaces the current sprite.
                if(spriteRenderers[i].sprite.name == swapSprites[j].name) {
                    spriteRenderers[i].sprite = swapSprites[j];
                    print("Swap Name Sprite " + spriteRenderers[i].gameObject.name);
                }
            }
        }
    }

    [ContextMenu("SetSpritesFromMaper")]
    private void SetSpritesFromMaper() {
        tr = GetComponentsInChildren<Transform>();
        _spritesFromMapper = spMapper._sprites;

        for (int i = 0; i < tr.Length; i++) {
            // Same key as GetSourceArray but taken from the GameObject name; objects lacking a
            // SpriteRenderer are skipped, and position and sorting order are left untouched.
            string rendName = _prefix + tr[i].gameObject.name.Split(' ')[0];
            for (int j = 0; j < _spritesFromMapper.Length; j++) {
                int len1 = tr[i].gameObject.name.Length;
                int len2 = _spritesFromMapper[j].name.Length;
                if (len1 >= len2 && rendName == _spritesFromMapper[j].name) {
                    SpriteRenderer spriteRenderer = tr[i].gameObject.GetComponent<SpriteRenderer>();
                    if (spriteRenderer != null) {
                        spriteRenderer.sprite = _spritesFromMapper[j];
                    }
                }
            }
            get = false;
        }
    }
}
