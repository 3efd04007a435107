/*
 * Variant that picks the reward and prize image for the level just completed from a per-level
 * table.
 */
using Match3Engine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardForNLevelsWindowExtended : UIRewardForNLevelsWindow
{
    [SerializeField]
    private List<EntityFroPrize> _elementFroPrize;
    [SerializeField]
    private Image CurrentPrize;


    public override void InitReward()
    {
        RewardPart _part = _specialEvent.GetPart<RewardPart>();

        // The completed level is one below the current one, so current level 12 gives 11.
        int _level = LevelLoadController.CurrentLevel - 1;

        // The prize image comes from the entry whose Level matches; an empty sprite keeps the
        // image already shown.
        Sprite _tmpSprite = _elementFroPrize.Find(x => x.Level == _level).CurrentImage;

        if (_tmpSprite)
        {
            CurrentPrize.sprite = _elementFroPrize.Find(x => x.Level == _level).CurrentImage;
        }

        _reward.SetData(_part.GetRewardListByLevel(_level));
        _part.ApplyRewardForCurrentLevel(_level);
        _animator.Play("OpenBox");
        _rewardTaken = false;
    }
}
