using System;
using UnityEngine;

/// <summary>
/// One fly animation: from where to where (points, and the rects in world space where known), how
/// many rewards fly and of which type, the element that flies, the settings and kind of the flight,
/// and what is called when it starts, as each element lands (with the amount landed so far) and when
/// the last one has landed.
/// </summary>
public class UIFlyingAnimParams
{
	public Vector3 startPoint;
	public Vector3 endPoint;
	public Rect startWorldRect;
	public Rect endWorldRect;
	public int totalRewardCount = 1;
	public RewardType rewardType = RewardType.Undefined;
	public GameObject spawnPrefab;
	public FlyingElementAnimType flyingAnimType;
	public RewardAnimSetting flyingSettings;
	public float maxMoveDuration;
	public bool ignoreBlocker;
	public Action onFlyingStarted;
	public Action<int> onElementFlyingFinished;
	public Action onFlyingFinished;
	public Action callback;
}
