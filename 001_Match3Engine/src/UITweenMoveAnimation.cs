/*
 * Shows and hides a part of the UI by moving it (its own rectangle, TargetElement) between its
 * hidden and shown anchored positions in duration seconds.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UITweenMoveAnimation : UIElementBaseAnimation
{
	public Vector2 shownPosition;

	public Vector2 hiddenPosition;

	public float duration = 0.3f;

	private Tween _tween;

	public RectTransform TargetElement
	{
		get { return (RectTransform)transform; }
	}

	public override void ShowElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		Move(hiddenPosition, shownPosition, mode);
		base.ShowElement(mode);
	}

	public override void HideElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		Move(shownPosition, hiddenPosition, mode);
		base.HideElement(mode);
	}

	public override bool IsAnimationPlaying()
	{
		return _tween != null && _tween.IsPlaying();
	}

	private void Move(Vector2 from, Vector2 to, UIAnimationMode mode)
	{
		if (_tween != null)
		{
			_tween.Kill();
			_tween = null;
		}
		if (mode == UIAnimationMode.Immediate)
		{
			TargetElement.anchoredPosition = to;
			return;
		}
		if (mode == UIAnimationMode.Force)
		{
			TargetElement.anchoredPosition = from;
		}
		_tween = TargetElement.DOAnchorPos(to, duration);
	}
}
