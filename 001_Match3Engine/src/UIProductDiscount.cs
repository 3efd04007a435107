/*
 * Discount widget that prints the offer percent with a leading minus (Percent 30 gives "-30%")
 * next to the offer's localized old and new prices.
 */
using TMPro;
using UnityEngine;

public class UIProductDiscount : MonoBehaviour
{
    [SerializeField] private TMP_Text _discountTextElement;
    [SerializeField] private TMP_Text _oldPriceTextElement;
    [SerializeField] private TMP_Text _newPriceTextElement;

    public void SetDiscount(SpecialOffer specialOffer)
    {
        _discountTextElement.text = $"-{specialOffer.Percent}%";
        _oldPriceTextElement.text = specialOffer.GetLocalizedOldPriceText();
        _newPriceTextElement.text = specialOffer.GetLocalizedNewPriceText();
    }
}
