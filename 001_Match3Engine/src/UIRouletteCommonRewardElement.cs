/*
 * Shows the first roulette item reward, with its custom roulette sprite at native size beside the
 * amount text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIRouletteCommonRewardElement : UIBaseRouletteRewardElement
{
    [SerializeField] private Image _customImage;

    public override BaseReward GetRewardFromRewardList(RewardsList rl)
    {
        return
            rl.Rewards
            .FirstOrDefault(x => x is RouletteItemReward);
    }

    public override void SetData(BaseReward br)
    {
        base.SetData(br);

        var item = br as RouletteItemReward;
        // Other reward types keep only the text set by the base class.
        if (item == null)
            return;
       
        _customImage.sprite = item.GetUIRouletteSprite();
        _customImage.SetNativeSize();
    }
}
