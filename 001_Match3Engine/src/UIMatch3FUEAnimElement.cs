/*
 * ChangeSide moves the text to the first sibling slot and mirrors the icon's horizontal position.
 * SetImage shows or hides an optional image, and ActivateLine toggles a separate line object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMatch3FUEAnimElement : UIOverviewElement
{
    public RectTransform parentRect;
    public RectTransform textRect;
    public Image iconImg;
    public Image image;
    public GameObject line;

    public void ChangeSide()
    {
        textRect.SetAsFirstSibling();
        var iconRect = iconImg.GetComponent<RectTransform>();
        // Calling ChangeSide again restores the icon's x, but the text stays the first sibling.
        iconRect.anchoredPosition = new Vector2(-iconRect.anchoredPosition.x, iconRect.anchoredPosition.y);
    }

    public void SetImage(Sprite sp, bool status)
    {
        if (status)
        {
            image.sprite = sp;
        }
        image.gameObject.SetActive(status);
    }

    public void ActivateLine(bool status)
    {
        line.SetActive(status);
    }
}
