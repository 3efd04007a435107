/*
 * The tournament result's reward box: Idle plays its idle animation while the result shows; SetReward
 * opens it (its open animation, the one named or else its default), flies each reward of the list
 * out of it (RewardAnimController) and, when the last has landed, closes the window (onClose) and
 * runs what follows the rewards (onComplete).
 */
using System;
using System.Collections;
using UnityEngine;

public class UITournamentReward : MonoBehaviour
{
	[SerializeField]
	private Animation _animation;

	[SerializeField]
	private string _idleAnimation = "Idle";

	[SerializeField]
	private RectTransform _rewardsRoot;

	public void Idle()
	{
		if (_animation != null)
		{
			_animation.Play(_idleAnimation);
		}
	}

	public void SetReward(RewardsList rewards, Action onClose, Action onComplete, string openAnimation = null)
	{
		float openTime = 0f;
		if (_animation != null)
		{
			if (string.IsNullOrEmpty(openAnimation))
			{
				_animation.Play();
				openTime = _animation.clip != null ? _animation.clip.length : 0f;
			}
			else
			{
				_animation.Play(openAnimation);
				AnimationClip clip = _animation.GetClip(openAnimation);
				openTime = clip != null ? clip.length : 0f;
			}
		}
		StartCoroutine(FlyRewards(rewards, openTime, onClose, onComplete));
	}

	private IEnumerator FlyRewards(RewardsList rewards, float delay, Action onClose, Action onComplete)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		int flying = 0;
		if (rewards != null && rewards.Rewards != null)
		{
			RectTransform startPoint = _rewardsRoot != null ? _rewardsRoot : transform as RectTransform;
			foreach (BaseReward reward in rewards.Rewards)
			{
				flying++;
				MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(reward, startPoint, null, () => flying--);
			}
		}
		while (flying > 0)
		{
			yield return null;
		}
		EventHelper.SafeCall(onClose);
		EventHelper.SafeCall(onComplete);
	}
}
