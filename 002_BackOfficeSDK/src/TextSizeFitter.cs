/*
 * Sizes its own RectTransform to the text's preferred width plus padding on both sides, and
 * reports that current rect size back for every layout value. A parent layout therefore reads the
 * size set here instead of computing one. Rebuild must be called after the text changes: a
 * preferred width of 100 with padding 8 gives a width of 116.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
/// <summary>
/// Layout for a text elements.
/// With a given pivot and disabled fit and layout for parent this layout element manage parent's size. 
/// </summary>
internal class TextSizeFitter : MonoBehaviour, ILayoutElement
{
    [SerializeField]
    private Text _textElement;
    [SerializeField]
    private float _padding;

    /// <summary>
    /// Min, preferred and flexible values all return the current rect size, so the layout system
    /// never resizes this element itself.
    /// </summary>
    float ILayoutElement.minWidth => ((RectTransform)transform).rect.width;

    float ILayoutElement.preferredWidth => ((RectTransform)transform).rect.width;

    float ILayoutElement.flexibleWidth => ((RectTransform)transform).rect.width;

    float ILayoutElement.minHeight => ((RectTransform)transform).rect.height;

    float ILayoutElement.preferredHeight => ((RectTransform)transform).rect.height;

    float ILayoutElement.flexibleHeight => ((RectTransform)transform).rect.height;

    int ILayoutElement.layoutPriority => 0;

    void ILayoutElement.CalculateLayoutInputHorizontal()
    {}

    void ILayoutElement.CalculateLayoutInputVertical()
    {
    }

    [ContextMenu("Rebuild")]
    public void Rebuild()
    {
        float width = _textElement.preferredWidth;
        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width + 2 * _padding);
        LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
    }
}
}
