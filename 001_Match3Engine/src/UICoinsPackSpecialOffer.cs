/*
 * Adds the coin reward amount from the offer's rewards list to the base text refresh.
 */
using TMPro;
using UnityEngine;

public class UICoinsPackSpecialOffer : UISpecialOfferPopup
{
    [SerializeField] private TMP_Text _coinsTextElement;

    #region Methods

    public override void UpdateElements()
    {
        base.UpdateElements();

        var coinsReward = _specialOffer.RewardsList.GetCoinsReward();
        _coinsTextElement.text = coinsReward.GetAmount().ToString();
    }

    #endregion
}
