/*
 * Fills every roulette reward slot from one RewardsList and plays the reward animations, calling
 * back once after they all finish. Only slots that have an animation element and find a reward in
 * the list take part in the animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRouletteReward : MonoBehaviour
{
    [SerializeField]
    private UIBaseRouletteRewardElement[] _elements;

    public RewardsList CurrentRewardList;

    /// <summary>
    /// Number of reward animations started but not yet finished.
    /// </summary>
    private int _animCounter;

    public void SetData(RewardsList rl)
    {
        CurrentRewardList = rl;
        foreach (var item in rl.Rewards)
            { 
            // Logs each reward's UI prefab name.
            Debug.Log("UI NAME = " + item.GetUIPrefabName());
        }

        foreach (var elem in _elements)
        {
            elem.SetData(rl);
        }
    }

    public void PlayRewardAnimation(RewardAnimController rewAnimController, Action callback = null)
    {
        // The counter rises as each animation starts and falls as each finishes. The callback runs
        // when it returns to zero.
        _animCounter = 0;
        foreach (var data in GetRewardAnimationData(CurrentRewardList))
            PlayAnimation(rewAnimController, data, callback);

        // With no animatable rewards, no completion will arrive, so the callback is invoked
        // immediately.
        if (_animCounter == 0)
            callback?.Invoke();
    }

    private void PlayAnimation(RewardAnimController rewAnimController, RewardAnimationData reward, Action callback = null)
    {
        _animCounter++;
        reward.uiElement.Play(reward.reward, rewAnimController, () =>
        {
            _animCounter--;
            if (_animCounter == 0 && callback != null)
                callback();
        });
    }

    /// <summary>
    /// Slots are reactivated here because SetData hides any slot without a reward, and animating
    /// slots must be visible.
    /// </summary>
    public void ActivateCurrentRewards(RewardsList reward, Action callback)
    {
        SetData(reward);
        foreach (var data in GetRewardAnimationData(CurrentRewardList))
        {
            data.uiElement.gameObject.SetActive(true);
        }
        PlayRewardAnimation(MonoSingleton<RewardAnimController>.Instance, callback);
    }

    /// <summary>
    /// Lazy enumeration: each call rescans the slots and yields reward and animation element pairs.
    /// </summary>
    public IEnumerable<RewardAnimationData> GetRewardAnimationData(RewardsList rl)
    {
        foreach (var elem in _elements)
        {
            if (elem.AnimElement != null)
            {
                var br = elem.GetRewardFromRewardList(rl);

                if (br != null)
                {
                    yield return new RewardAnimationData()
                    {
                        reward = br,
                        uiElement = elem.AnimElement
                    };
                }
            }
        }
    }
}
