/*
 * The dialog that shows received rewards (ReceiveRewardsDialogParams): its title and the rewards;
 * accepted, the rewards' receiving (onReceiveReward) is done and it closes.
 */
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// OnOpen reads its first argument as ReceiveRewardsDialogParams; if that argument is missing or of
/// another type, the texts stay as they were. An empty title keeps the current title, and the
/// rewards' UI texts are joined with commas, so two rewards read "a, b".
/// </summary>
public class ReceiveRewardAnimationDialog : BaseDialog
{
    [SerializeField] private TMP_Text _titleText;
    [SerializeField] private TMP_Text _rewardsText;

    private ReceiveRewardsDialogParams _params;

    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        _params = param.Length > 0 ? param[0] as ReceiveRewardsDialogParams : null;
        if (_params == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(_params.titleText))
        {
            _titleText.text = _params.titleText;
        }
        _rewardsText.text = _params.rewardList == null ? string.Empty : string.Join(", ", _params.rewardList.Rewards.Select(x => x.GetUIText()));
    }

    public override void OnAcceptButtonClick()
    {
        if (!IsOpened)
        {
            return;
        }
        var onReceive = _params != null ? _params.onReceiveReward : null;
        // Params are cleared before the callback runs, so a second accept on the same opening
        // finds no callback and gives nothing twice.
        _params = null;
        onReceive?.Invoke();
        base.OnAcceptButtonClick();
    }
}
