/*
 * Drives window open and close effects through DOTweenAnimation components on the goTargets
 * objects, addressed by the ids open and close. Awake gathers the targets' non-looping animations,
 * which IsAnimationPlaying and StopAnimation check. Playing restarts the tweens with the matching
 * id on each target, then plays the open or close sound if a clip type is set; the immediate
 * variants complete those tweens instead. UpdateAnimationComponent rebuilds goTargets from
 * children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class UITweenWindowAnimation : UIBaseWindowAnimation
{
	private const string OPEN_ANIMATION_NAME = "open";

	private const string CLOSE_ANIMATION_NAME = "close";

	public GameObject[] goTargets;

	private List<DOTweenAnimation> _tweenAnimations = new List<DOTweenAnimation>();

	private void Awake()
	{
		ForEachTarget(AddAnimations);
	}

	private void AddAnimations(GameObject go)
	{
		if (go != null)
		{
			_tweenAnimations.AddRange(go.GetComponents<DOTweenAnimation>());
			// Infinite loops (loops -1) are dropped, otherwise IsAnimationPlaying would stay true
			// for as long as they run.
			_tweenAnimations.RemoveAll((DOTweenAnimation x) => x.loops == -1);
		}
		else if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			// A null target is skipped and only logs the host object's name, and only in debug
			// mode.
			Debug.LogWarning(base.gameObject.name, base.gameObject);
		}
	}

	public override bool IsAnimationPlaying()
	{
		for (int i = 0; i < _tweenAnimations.Count; i++)
		{
			if (_tweenAnimations[i].tween != null && _tweenAnimations[i].tween.IsPlaying())
			{
				return true;
			}
		}
		return false;
	}

	public override void PlayOpenAnimation()
	{
		ForEachTarget(delegate(GameObject x)
		{
			DOTween.Restart(x, OPEN_ANIMATION_NAME);
		});
		if (openClipType != AudioClipType.None)
		{
			PlayOpenAudio();
		}
	}

	public override void PlayCloseAnimation()
	{
		ForEachTarget(delegate(GameObject x)
		{
			DOTween.Restart(x, CLOSE_ANIMATION_NAME);
		});
		if (closeClipType != AudioClipType.None)
		{
			PlayCloseAudio();
		}
	}

	public override void UpdateAnimation()
	{
	}

	public override void HideImmediately()
	{
		ForEachTarget(delegate(GameObject x)
		{
			CompleteAllTweeners(x, CLOSE_ANIMATION_NAME);
		});
	}

	public override void ShowImmediately()
	{
		ForEachTarget(delegate(GameObject x)
		{
			CompleteAllTweeners(x, OPEN_ANIMATION_NAME);
		});
	}

	private void CompleteAllTweeners(GameObject go, string animationName)
	{
		DOTweenAnimation[] components = go.GetComponents<DOTweenAnimation>();
		foreach (DOTweenAnimation animation in components)
		{
			if (animationName.Equals(animation.id))
			{
				// Complete(true) also fires the tween's callbacks.
				animation.tween.Complete(true);
			}
		}
	}

	private void ForEachTarget(Action<GameObject> action)
	{
		for (int i = 0; i < goTargets.Length; i++)
		{
			action(goTargets[i]);
		}
	}

	public override void StopAnimation()
	{
		// Only tweens gathered in Awake are checked, so targets added later by
		// UpdateAnimationComponent are not stopped here.
		foreach (DOTweenAnimation item in _tweenAnimations.Where((DOTweenAnimation x) => x.tween != null && x.tween.IsPlaying()))
		{
			item.tween.Complete();
		}
	}

	public override void UpdateAnimationComponent()
	{
		List<GameObject> list = new List<GameObject>();
		// Inactive children count too; each object holding an open or close animation is listed
		// once, even if it has several.
		DOTweenAnimation[] componentsInChildren = GetComponentsInChildren<DOTweenAnimation>(true);
		foreach (DOTweenAnimation animation in componentsInChildren)
		{
			if (animation.id == OPEN_ANIMATION_NAME || animation.id == CLOSE_ANIMATION_NAME)
			{
				if (!list.Contains(animation.gameObject))
				{
					list.Add(animation.gameObject);
				}
			}
		}
		goTargets = list.ToArray();
	}
}
