/*
 * Bank offer card that shows the coin amount of the previous store product. When this offer grants
 * a different amount, it also shows the difference in a separate bonus element.
 */
using TMPro;
using UnityEngine;

public class UINewBankAdditionalCoinsOfferElement : UINewBankOfferElement
{
    [SerializeField] TMP_Text _coinsTextElement;
    [SerializeField] GameObject _goAdditionalCoinsReward;
    [SerializeField] TMP_Text _additionalCoinsElement;

    public override void UpdateElements()
    {
        base.UpdateElements();

        var rewardList = SpecialOffer.RewardsList;
        var coinsReward = rewardList.GetCoinsReward();

        // Expects SpecialOffer to be a StoreSpecialOffer with a previous product that carries a
        // coins reward. Any other offer type makes storeOffer null.
        var storeOffer = SpecialOffer as StoreSpecialOffer;
        var previousOffer = storeOffer.GetPreviousIAPProduct();
        var previousCoins = previousOffer.RewardsList.GetCoinsReward();

        _coinsTextElement.text = previousCoins.GetAmount().ToString();

        // For example, 1000 previous coins against 1200 here sets the label to 1000 and the bonus
        // to 200. Any nonzero difference, including a negative one, shows the bonus element.
        var diff = coinsReward.GetAmount() - previousCoins.GetAmount();
        if(diff != 0) {
            _goAdditionalCoinsReward.SetActive(true);
            _additionalCoinsElement.text = (coinsReward.GetAmount() - previousCoins.GetAmount()).ToString();
        }
        else {
            _goAdditionalCoinsReward.SetActive(false);
        }
    }
}
