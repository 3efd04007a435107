/*
 * Gives the sibling Image a sprite at native size, then moves its anchored position so the
 * sprite's pivot sits on the anchor, per axis unless that axis is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIImageWithAnchor : MonoBehaviour
{
    public bool ignoreX;
    public bool ignoreY;

    public UIImageWithAnchor()
    {
        return;
    }

    public void SetSprite(Sprite sprite)
    {
        Image component;
        RectTransform rectTransform;
        Vector3 scale;
        float x;
        float pixelsPerUnit;
        float y;
        Vector2 vector;
        scale = default(Vector3);
        component = base.GetComponent<Image>();
        component.sprite = sprite;
        component.SetNativeSize();
        rectTransform = base.transform as RectTransform;
        // Ratio from pivot pixels to UI units, so a sprite at 200 pixels per unit gives 0.5.
        pixelsPerUnit = 100f / sprite.pixelsPerUnit;
        if (!this.ignoreX)
        {
            scale = rectTransform.localScale;
            // A negative scale flips the offset: pivot x 40 at ratio 1 gives -40, or +40 when
            // mirrored.
            x = -Mathf.Sign(scale.x) * sprite.pivot.x * pixelsPerUnit;
        }
        else
        {
            // An ignored axis keeps its current position.
            x = rectTransform.anchoredPosition.x;
        }
        if (!this.ignoreY)
        {
            scale = rectTransform.localScale;
            y = -Mathf.Sign(scale.y) * sprite.pivot.y * pixelsPerUnit;
        }
        else
        {
            y = rectTransform.anchoredPosition.y;
        }
        vector = new Vector2(x, y);
        rectTransform.anchoredPosition = vector;
        return;
    }
}
