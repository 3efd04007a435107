/*
 * Plays the rewards' fly animations: copies of a reward's element fly from where the reward was shown
 * to its counter (coins, hearts, or the other rewards' point), one after another; each one that lands
 * reports the amount landed so far, and the last one the end of the flight. KillRewardAnimation stops
 * the flights at once and removes their elements. The settings of a flight come from the animation's
 * own, else from the named template, else from the default.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The two reward overloads build their parameters in CreateParams. The start is the reward's rect,
/// the end is chosen by type in GetEndRect, and the copied prefab is the start's own object. The
/// general overload then runs one DOTween sequence per element. _flying and _tweens record every
/// element and sequence so that KillRewardAnimation can stop them. Each flight's list of sequences
/// stays in _defaultFlyAnim until its last element lands.
/// </summary>
public class RewardAnimController : MonoSingleton<RewardAnimController>
{
	[SerializeField]
	private RectTransform _coinsEndRect;

	[SerializeField]
	private RectTransform _heartsEndRect;

	[SerializeField]
	private RectTransform _defaultEndRect;

	[SerializeField]
	private RewardAnimSetting _defaultSettings = new RewardAnimSetting();

	[SerializeField]
	private List<RewardAnimSetting> _templates = new List<RewardAnimSetting>();

	/// <summary>
	/// Elements still in flight; each is removed when it lands.
	/// </summary>
	private readonly List<GameObject> _flying = new List<GameObject>();

	/// <summary>
	/// Every sequence started; only KillRewardAnimation kills and clears them.
	/// </summary>
	private readonly List<Tween> _tweens = new List<Tween>();

	private readonly RewardFlyAnimation _defaultFlyAnim = new RewardFlyAnimation();

	public RectTransform HeartsEndRect
	{
		get { return _heartsEndRect; }
	}

	/// <summary>
	/// The reward type is not used, so every type gets the same default settings.
	/// </summary>
	public RewardAnimSetting GetDefaultFlyingSettings(RewardType rewardType)
	{
		return _defaultSettings;
	}

	public UIFlyingAnimParams GetBezierTemplateFlyingParams(BaseReward reward, Vector3 startPoint, Vector3 endPoint, string templateName)
	{
		// Templates match by exact name; a name with no match falls back to the default settings.
		RewardAnimSetting settings = _templates.Find(x => x != null && x.name == templateName);
		return GetBezierTemplateFlyingParams(reward, startPoint, endPoint, settings ?? _defaultSettings);
	}

	public UIFlyingAnimParams GetBezierTemplateFlyingParams(BaseReward reward, Vector3 startPoint, Vector3 endPoint, RewardAnimSetting settings)
	{
		return new UIFlyingAnimParams
		{
			startPoint = startPoint,
			endPoint = endPoint,
			totalRewardCount = reward.GetAmount(),
			rewardType = reward.GetRewardType(),
			flyingAnimType = FlyingElementAnimType.BezierCurve,
			flyingSettings = settings
		};
	}

	public void PlayRewardAnimation(BaseReward reward, RectTransform startPoint, Action onComplete, bool ignoreBlocker)
	{
		UIFlyingAnimParams animParams = CreateParams(reward, startPoint);
		animParams.ignoreBlocker = ignoreBlocker;
		animParams.onFlyingFinished = onComplete;
		PlayRewardAnimation(animParams);
	}

	public void PlayRewardAnimation(BaseReward reward, RectTransform startPoint, Action onStart = null, Action onComplete = null)
	{
		UIFlyingAnimParams animParams = CreateParams(reward, startPoint);
		animParams.onFlyingStarted = onStart;
		animParams.onFlyingFinished = onComplete;
		PlayRewardAnimation(animParams);
	}

	public void PlayRewardAnimation(UIFlyingAnimParams animParams)
	{
		RewardAnimSetting settings = animParams.flyingSettings ?? _defaultSettings;
		// A positive maxMoveDuration caps the settings' duration: a cap of 0.5 against 0.8 gives
		// 0.5, while a cap of 0 leaves 0.8.
		float duration = animParams.maxMoveDuration > 0f ? Mathf.Min(animParams.maxMoveDuration, settings.duration) : settings.duration;
		int total = Mathf.Max(0, animParams.totalRewardCount);
		// For example, 25 rewards with maxElements 10 fly as 10 elements. A total of 0 still flies
		// one element, and maxElements 0 counts as 1.
		int count = Mathf.Clamp(total, 1, Mathf.Max(1, settings.maxElements));
		int landed = 0;
		List<Sequence> flight = new List<Sequence>();
		_defaultFlyAnim.AllAnimSequencesSet.Add(flight);
		if (animParams.onFlyingStarted != null)
		{
			animParams.onFlyingStarted();
		}
		for (int i = 0; i < count; i++)
		{
			// The loop index is copied so each closure keeps its own delay.
			int index = i;
			GameObject element = animParams.spawnPrefab != null
				? Instantiate(animParams.spawnPrefab, transform, true)
				: new GameObject("FlyingReward");
			element.transform.SetParent(transform, true);
			element.transform.position = animParams.startPoint;
			_flying.Add(element);
			Sequence tween = DOTween.Sequence().SetTarget(element.transform);
			tween.Append(element.transform.DOMove(animParams.endPoint, duration));
			flight.Add(tween);
			// Starts are staggered: element i waits elementsDelay × i, so with 0.05 the tenth
			// element leaves after 0.45 s.
			tween.SetDelay(settings.elementsDelay * index)
				.OnComplete(() =>
				{
					_flying.Remove(element);
					Destroy(element);
					landed++;
					if (animParams.onElementFlyingFinished != null)
					{
						// This reports the integer share landed so far. With 25 rewards over 10
						// elements it reports 2 after the first, 10 after the fourth and 25 after
						// the tenth.
						animParams.onElementFlyingFinished(total * landed / count);
					}
					// The flight leaves the set first, then callback runs, then onFlyingFinished.
					if (landed == count)
					{
						_defaultFlyAnim.AllAnimSequencesSet.Remove(flight);
						if (animParams.callback != null)
						{
							animParams.callback();
						}
						if (animParams.onFlyingFinished != null)
						{
							animParams.onFlyingFinished();
						}
					}
				});
			_tweens.Add(tween);
		}
	}

	// Plays the flight with copies of that element.
	public void PlayAnimation(UIFlyingAnimParams animParams, GameObject spawnPrefab)
	{
		animParams.spawnPrefab = spawnPrefab;
		PlayRewardAnimation(animParams);
	}

	// The flights in play, each its elements' sequences.
	public RewardFlyAnimation GetDefaultFlyAnim()
	{
		return _defaultFlyAnim;
	}

	public void KillRewardAnimation()
	{
		// DOTween's Kill does not complete tweens by default, so the OnComplete handlers, and with
		// them the flights' finish callbacks, never run.
		_defaultFlyAnim.AllAnimSequencesSet.Clear();
		foreach (Tween tween in _tweens)
		{
			tween.Kill();
		}
		_tweens.Clear();
		foreach (GameObject element in _flying)
		{
			Destroy(element);
		}
		_flying.Clear();
	}

	private UIFlyingAnimParams CreateParams(BaseReward reward, RectTransform startPoint)
	{
		// The start rect's own object is the prefab, so copies of the shown reward are what fly.
		return new UIFlyingAnimParams
		{
			startPoint = startPoint.position,
			endPoint = GetEndRect(reward.GetRewardType()).position,
			totalRewardCount = reward.GetAmount(),
			rewardType = reward.GetRewardType(),
			spawnPrefab = startPoint.gameObject,
			flyingAnimType = FlyingElementAnimType.Standart,
			flyingSettings = GetDefaultFlyingSettings(reward.GetRewardType())
		};
	}

	private RectTransform GetEndRect(RewardType rewardType)
	{
		// Coins fly to the coins rect, all three lives types to the hearts rect, and every other
		// type to the default rect.
		switch (rewardType)
		{
			case RewardType.Coins:
				return _coinsEndRect;
			case RewardType.LivesRefill:
			case RewardType.OneLiveRefill:
			case RewardType.InfiniteLives:
				return _heartsEndRect;
			default:
				return _defaultEndRect;
		}
	}
}
