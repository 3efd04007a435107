/*
 * Adds a CanvasGroup fade to the base move animation. Default and Force set alpha to the start
 * value and tween it over _fadeDuration; Immediate completes any running fade and sets the end
 * alpha. The base move follows in every mode.
 */
using DG.Tweening;
using UnityEngine;

public class UITweenMoveAnimationWithAlpha : UITweenMoveAnimation
{
	[SerializeField]
	private CanvasGroup _canvasGroup;

	[SerializeField]
	private float _fadeDuration;

	private Tween _alphaTween;

	public override void ShowElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		switch (mode)
		{
		case UIAnimationMode.Default:
		case UIAnimationMode.Force:
			// Resetting alpha first makes the fade start fully transparent even if an earlier fade
			// stopped partway.
			_canvasGroup.alpha = 0f;
			_alphaTween = _canvasGroup.DOFade(1f, _fadeDuration);
			break;
		case UIAnimationMode.Immediate:
			if (_alphaTween != null)
			{
				// Completing first keeps a running fade from overwriting the alpha set next.
				_alphaTween.Complete();
			}
			_canvasGroup.alpha = 1f;
			break;
		}
		base.ShowElement(mode);
	}

	public override void HideElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		switch (mode)
		{
		case UIAnimationMode.Default:
		case UIAnimationMode.Force:
			_canvasGroup.alpha = 1f;
			_alphaTween = _canvasGroup.DOFade(0f, _fadeDuration);
			break;
		case UIAnimationMode.Immediate:
			if (_alphaTween != null)
			{
				_alphaTween.Complete();
			}
			_canvasGroup.alpha = 0f;
			break;
		}
		base.HideElement(mode);
	}
}
