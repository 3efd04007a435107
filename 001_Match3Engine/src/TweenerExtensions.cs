/*
 * Applies the given AnimationCurve when the ease is INTERNAL_Custom, and otherwise the plain
 * DOTween ease.
 */
using DG.Tweening;
using UnityEngine;

public static class TweenerExtensions
{
	public static T SetEase<T>(this T t, Ease ease, AnimationCurve animCurve) where T : Tween
	{
		if (ease == Ease.INTERNAL_Custom)
		{
			return t.SetEase(animCurve);
		}
		return t.SetEase(ease);
	}
}
