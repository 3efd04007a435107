/*
 * Plays dialog reward animations one after another. Animations with an available reward play
 * first, by descending priority, and each advances the queue from its completion callback. Then at
 * most one reward-less animation opens. Finally the handlers hear that the queue is complete and
 * every list is cleared. Handlers are told the queue started after the first animation has been
 * started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CompleteLevelAnimationQueue : MonoBehaviour, IDialogRewardAnimationQueue
{
    private List<IDialogRewardAnimationQueueHandler> _queueHandlers = new List<IDialogRewardAnimationQueueHandler>();
    private List<IDialogRewardAnimation> _animations = new List<IDialogRewardAnimation>();

    private List<IDialogRewardAnimation> _rewardAnimations = new List<IDialogRewardAnimation>();

    private List<IDialogRewardAnimation> _noRewardAnimations = new List<IDialogRewardAnimation>();

    public void AddAnimation(IDialogRewardAnimation animation)
    {
        if (!_animations.Contains(animation))
        {
            // The completion callback routes back into OnAnimationComplete. Adding the same
            // animation again is ignored, so the callback is set once.
            animation.SetOnCompleteAction(() => { OnAnimationComplete(animation); });

            _animations.Add(animation);
        }
    }

    public void AddAnimationQueueHandler(IDialogRewardAnimationQueueHandler handler)
    {
        if (!_queueHandlers.Contains(handler))
        {
            _queueHandlers.Add(handler);
        }
    }

    public void StartQueue()
    {
        if (_animations.Count > 0)
        {
            // Splits a snapshot into reward and no-reward lists. With priorities 3 and 1, the
            // priority-3 animation plays first.
            _rewardAnimations = _animations.FindAll(x => x.IsRewardAvailable())
                .OrderByDescending(x => x.GetPriority()).ToList();
            _noRewardAnimations = _animations.FindAll(x => !x.IsRewardAvailable())
                .OrderByDescending(x => x.GetPriority()).ToList();

            PlayNext();

            for (int i = 0; i < _queueHandlers.Count; i++)
            {
                _queueHandlers[i].OnAnimationQueueStart();
            }
        }
    }

    public void OnAnimationComplete(IDialogRewardAnimation rewardAnimation)
    {
        // Matches by key rather than reference. If no key matches, Find returns null and the
        // Remove call changes nothing.
        var index = _rewardAnimations.Find(x => x.GetKey() == rewardAnimation.GetKey());

        _rewardAnimations.Remove(index);

        if (rewardAnimation.CanClose())
        {
            // Closes a finished animation only when more remain, so the last one stays open.
            if (_rewardAnimations.Count > 0 || _noRewardAnimations.Count > 0)
            {
                rewardAnimation.Close();
            }
        }

        PlayNext();
    }

    public void PlayNext()
    {
        if (_rewardAnimations.Count > 0)
        {
            _rewardAnimations[0].PlayRewardAnimation();
        }
        else if (_noRewardAnimations.Count > 0)
        {
            // Only the first reward-less animation is considered. The whole list is then cleared,
            // so the recursive call ends the queue.
            if (CanShowAnimation(_noRewardAnimations[0]))
            {
                _noRewardAnimations[0].PlayOpenAnimation();
            }

            _noRewardAnimations.Clear();

            PlayNext();
        }
        else
        {
            OnQueueComplete();
        }
    }

    public void OnQueueComplete()
    {
        for (int i = 0; i < _queueHandlers.Count; i++)
        {
            _queueHandlers[i].OnAnimationQueueComplete();
        }

        _queueHandlers.Clear();
        _animations.Clear();
        _rewardAnimations.Clear();
        _noRewardAnimations.Clear();
    }

    /// <summary>
    /// Returns false if any reward-available animation from a different dialog still has its dialog
    /// found by the dialog manager.
    /// </summary>
    private bool CanShowAnimation(IDialogRewardAnimation animation)
    {
        var dynamicsRewards =
            _animations.FindAll(x => x.IsRewardAvailable() && x.GetDialogId() != animation.GetDialogId());

        for (int i = 0; i < dynamicsRewards.Count; i++)
        {
            var t = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(dynamicsRewards[i].GetDialogId());

            if (t != null)
            {
                return false;
            }
        }

        return true;
    }
}
