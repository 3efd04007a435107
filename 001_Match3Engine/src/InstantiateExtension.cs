/*
 * Clones a component's GameObject with Object.Instantiate, reparents the clone, activates it,
 * copies placement from the source, and then orders it among its siblings. The extension receiver
 * is never used; it only lets these calls be written on any Unity object. The overloads differ in
 * which parent they use, where the position comes from, and whether RectTransform layout values
 * are copied.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class InstantiateExtension {
    /// <summary>
    /// Keeps the source's parent and world pose, and always places the clone first among its
    /// siblings.
    /// </summary>
    public static T InstantiateClone<T>(this Object component, T item) where T : Component
    {
        var result = Object.Instantiate(item);
        result.transform.SetParent(item.transform.parent);
        result.gameObject.SetActive(true);
        result.transform.position = item.transform.position;
        result.transform.rotation = item.transform.rotation;
        result.transform.localScale = item.transform.localScale;
        result.transform.SetAsFirstSibling();
        return result;
    }

    /// <summary>
    /// The parent comes from the argument, but the position is the parent's world position rather
    /// than the item's. Rotation and scale are still copied from the item.
    /// </summary>
    public static T InstantiateClone<T>( this Object component, T item, Transform parent, Sibling sibling = Sibling.SetAsLastSibling ) where T : Component
    {
        var result = Object.Instantiate( item );
        result.transform.SetParent( parent );
        result.gameObject.SetActive( true );
        result.transform.position = parent.transform.position;
        result.transform.rotation = item.transform.rotation;
        result.transform.localScale = item.transform.localScale;
        SetSibling(result, sibling);
        return result;
    }

    /// <summary>
    /// Same as the first overload, except the caller chooses whether the clone goes first or last.
    /// </summary>
    public static T InstantiateClone<T>( this Object component, T item, Sibling sibling ) where T : Component
    {
        var result = Object.Instantiate( item );
        result.transform.SetParent( item.transform.parent );
        result.gameObject.SetActive( true );
        result.transform.position = item.transform.position;
        result.transform.rotation = item.transform.rotation;
        result.transform.localScale = item.transform.localScale;
        SetSibling(result, sibling);
        return result;
    }

    public static T InstantiateClone<T>( this Object component, T item, RectTransform parent, Sibling sibling = Sibling.SetAsLastSibling, bool active = true ) where T : Component
    {
        // The cast throws if the item does not sit on a RectTransform.
        var originalRect = (RectTransform)item.transform;
        var localPosition = originalRect.anchoredPosition;
        var anchorMin = originalRect.anchorMin;
        var anchorMax = originalRect.anchorMax;
        var localScale = originalRect.localScale;
        var size = originalRect.sizeDelta;

        // The layout values are read before instantiating and written back after SetParent.
        // SetParent keeps the world position by default, which would otherwise change these local
        // values under the new parent.
        var result = Object.Instantiate( item );
        
        var rectTransform = (RectTransform)result.transform;
        rectTransform.SetParent( parent );
        // The active argument allows the clone to stay hidden, unlike the other overloads.
        rectTransform.gameObject.SetActive( active );
        rectTransform.anchoredPosition = localPosition;
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
        rectTransform.localScale = localScale;
        rectTransform.sizeDelta = size;
        
        SetSibling(result, sibling);

        return result;
    }

    /// <summary>
    /// Any value other than SetAsFirstSibling puts the component last.
    /// </summary>
    private static void SetSibling(Component component, Sibling sibling) {
        switch (sibling) {
            case Sibling.SetAsFirstSibling:
                component.transform.SetAsFirstSibling();
                break;
            default:
                component.transform.SetAsLastSibling();
                break;
        }
    }
}
