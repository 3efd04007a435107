/*
 * Base for a roulette reward slot. A subclass chooses its reward from a RewardsList, and this
 * class shows the slot only when such a reward exists and writes its text.
 */
using UnityEngine;

public abstract class UIBaseRouletteRewardElement : MonoBehaviour
{
    [SerializeField] private TMPro.TMP_Text _textElementAmount;

    [SerializeField]
    private UIBaseAnimRewardElement _animElement;

    public UIBaseAnimRewardElement AnimElement
    {
        get
        {
            return _animElement;
        }
    }

    public void SetData(RewardsList rl)
    {
        var rew = GetRewardFromRewardList(rl);
        // Slots with no matching reward are hidden rather than left showing stale data.
        gameObject.SetActive(rew != null);
        if (rew != null)
            SetData(rew);
    }

    /// <summary>
    /// Null rewards are ignored, and the amount text is optional.
    /// </summary>
    public virtual void SetData(BaseReward br)
    {
        if (br == null)
        {
            return;
        }
        if (_textElementAmount != null)
        {
            _textElementAmount.text = br.GetUIText();
        }
    }

    public abstract BaseReward GetRewardFromRewardList(RewardsList rl);
}
