/*
 * A pet progress row with three alternative visuals: bottom, top and center. SetElementType leaves
 * at most one of them active. Text and tint are applied to all three alike, so switching variants
 * keeps both. The pet image is a separate Image set directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPetProgressElement : MonoBehaviour
{
    public enum PrElementType
    {
        Bottom,
        Top,
        Center
    }

    public GameObject BottomElement;
    public GameObject TopElement;
    public GameObject CenterElement;

    public Image PetSprite;

    /// <summary>
    /// No method here restores the original colors, so once a row is tinted it stays tinted for the
    /// life of this object.
    /// </summary>
    public void SetColor()
    {
        // Passing true includes inactive children and the element's own Image, so hidden variants
        // are tinted too. The alpha of 150 out of 255 makes them about 59% opaque.
        var ratingTextElements = BottomElement.GetComponentsInChildren<Image>(true);
        if (ratingTextElements.Length > 0)
            for (var i = 0; i < ratingTextElements.Length; i++)
                ratingTextElements[i].color = new Color32(90, 253, 84, 150);

        var positionTextElements = TopElement.GetComponentsInChildren<Image>(true);
        if (positionTextElements.Length > 0)
            for (var i = 0; i < positionTextElements.Length; i++)
                positionTextElements[i].color = new Color32(90, 253, 84, 150);
        
        var centerTextElements = CenterElement.GetComponentsInChildren<Image>(true);
        if (centerTextElements.Length > 0)
            for (var i = 0; i < centerTextElements.Length; i++)
                centerTextElements[i].color = new Color32(90, 253, 84, 150);
    }

    public void SetPetSprite(Sprite img)
    {
        // Assigning a null sprite leaves the Image with no sprite.
        PetSprite.sprite = img;
    }

    public void SetTextValue(string text)
    {
        // Inactive children are included here as well, so every text in all three variants gets
        // the same string, whichever variant is shown.
        var ratingTextElements = BottomElement.GetComponentsInChildren<TMP_Text>(true);
        if (ratingTextElements.Length > 0)
            for (var i = 0; i < ratingTextElements.Length; i++)
                ratingTextElements[i].text = text;

        var positionTextElements = TopElement.GetComponentsInChildren<TMP_Text>(true);
        if (positionTextElements.Length > 0)
            for (var i = 0; i < positionTextElements.Length; i++)
                positionTextElements[i].text = text;
        
        var centerTextElements = CenterElement.GetComponentsInChildren<TMP_Text>(true);
        if (centerTextElements.Length > 0)
            for (var i = 0; i < centerTextElements.Length; i++)
                centerTextElements[i].text = text;
    }

    public void SetElementType(PrElementType type)
    {
        // Hiding all three first keeps the previous variant from staying on. An enum value outside
        // the three cases leaves every variant hidden.
        DisableElements();
        switch (type)
        {
            case PrElementType.Bottom:
                BottomElement.SetActive(true);
                break;
            case PrElementType.Center:
                CenterElement.SetActive(true);
                break;
            case PrElementType.Top:
                TopElement.SetActive(true);
                break;
        }
    }

    private void DisableElements()
    {
        // All three references must be assigned; an unassigned one throws here and stops the
        // remaining calls.
        BottomElement.SetActive(false);
        CenterElement.SetActive(false);
        TopElement.SetActive(false);
    }

    /// <summary>
    /// Passing only recolors the row and records no state, so calling this again repeats the same
    /// tint with no further effect.
    /// </summary>
    public void ChangeStatusToPassed()
    {
        SetColor();
    }
}
