/*
 * Streak popup that fills every reward element with the streak reward list and shows only the pack
 * object whose index equals the streak part's pack index.
 */
using Match3Engine;
using UnityEngine;

public class UIStreakPointPopup : UIStreakPopup
{
    [SerializeField]
    private UIBaseRouletteRewardElement[] _elements;

    [SerializeField]
    private GameObject[] _packs;

    public override void Init(SpecialEventItem specialEvent)
    {
        // Base Init sets _streakEventPart, which the rest of this method relies on.
        base.Init(specialEvent);
        if (_elements != null && _elements.Length > 0)
        {
            RewardsList rewardList = _streakEventPart.GetRewardList();
            if (rewardList != null)
            {
                foreach (UIBaseRouletteRewardElement element in _elements)
                {
                    element.SetData(rewardList);
                }
            }
        }

        int packIndex = _streakEventPart.GetPackIndex();
        // An index outside _packs leaves every pack hidden.
        for(int i = 0; i < _packs.Length; i++)
        {
            _packs[i].SetActive(i == packIndex);
        }
    }
}
