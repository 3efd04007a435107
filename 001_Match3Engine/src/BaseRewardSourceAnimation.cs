/*
 * A reward cell's animation (beside its UiReward): Init gives it the amount and what to do as the
 * animation starts and ends; PlayAnimation plays it and its promise resolves at the end. The base
 * plays no flight of its own: it starts and ends at once. Its kinds fly the reward to its counter
 * (LivesRewardSourceFlyAnimation: the hearts').
 */
using System;
using RSG;
using UnityEngine;

public class BaseRewardSourceAnimation : MonoBehaviour
{
	private Action _onAnimStart;
	private Action _onAnimComplete;

	public virtual void Init(int amount, Action onAnimStart = null, Action onAnimComplete = null)
	{
		_onAnimStart = onAnimStart;
		_onAnimComplete = onAnimComplete;
	}

	public virtual IPromise PlayAnimation()
	{
		Promise promise = new Promise();
		_onAnimStart?.Invoke();
		promise.Resolve();
		_onAnimComplete?.Invoke();
		return promise;
	}

	public virtual void KillAnimation()
	{
	}
}
