/*
 * Bank offer card that runs the shared base refresh first, then writes the offer's coins reward
 * amount into its own coins label.
 */
using TMPro;
using UnityEngine;

public class UINewBankCoinsOfferElement : UINewBankOfferElement
{
    [SerializeField] TMP_Text _coinsTextElement;
	
    public override void UpdateElements()
    {
        base.UpdateElements();

        var rewardList = SpecialOffer.RewardsList;
        var coinsReward = rewardList.GetCoinsReward();

        _coinsTextElement.text = coinsReward.GetAmount().ToString();
    }
}
