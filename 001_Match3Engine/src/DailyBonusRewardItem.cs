/*
 * A daily bonus reward item that switches between visual presets and plays an idle animation.
 */
using System;
using UnityEngine;

public class DailyBonusRewardItem : UIRewardItem
{
    public Animation Animation;
    public RewardItemReskinPreset[] Presets;

    private string _animName = "Idle";

    public void SetPreset(RewardItemPreset preset)
    {
        // Only the matching preset's object stays active. textElement is pointed at that preset's
        // text, so later text updates land on the visible one.
        foreach (RewardItemReskinPreset pr in Presets)
            pr.go.SetActive(pr.preset == preset);
        textElement = GetPreset(preset).text;
    }

    public void SetPreset(bool enable)
    {
        SetPreset(enable ? RewardItemPreset.Open : RewardItemPreset.Close);
    }

    public RewardItemReskinPreset GetPreset(RewardItemPreset preset)
    {
        return Array.Find(Presets, x => x.preset == preset);
    }

    public void SetReward(RewardData data)
    {
        SetReward(BaseReward.CreateRewardByRewardData(data));
    }

    public void PlayAnimation()
    {
        Animation.Play(_animName);
    }
}
