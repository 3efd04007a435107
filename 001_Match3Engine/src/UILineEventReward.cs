/*
 * The chest of a line event's window (UILineEventWindow) that opens when a check point is reached:
 * the chest flies to ChestRoot, the check point's rewards are shown (Reward) and, after a delay, fly
 * to their counters; then the window goes on.
 */
using System;
using UnityEngine;

public class UILineEventReward : MonoBehaviour
{
	[SerializeField]
	private Transform _chestRoot;

	[SerializeField]
	private UIRouletteReward _reward;

	[SerializeField]
	private float _animDelay;

	public Transform ChestRoot
	{
		get { return _chestRoot; }
	}

	public UIRouletteReward Reward
	{
		get { return _reward; }
	}

	public void PlayRewardAnimationWithDelay(Action onComplete)
	{
		InvokeHelper.Invoke(() => _reward.PlayRewardAnimation(MonoSingleton<RewardAnimController>.Instance, onComplete), _animDelay);
	}
}
