/*
 * Plays tweens that combine a DOTween path movement with per-frame scale, rotation and alpha
 * curves. A DOTweenHelper asset holds named DOTweenAnimationSet entries, and Play finds one by id
 * and calls its DOPlay. DOPlay builds path points from the move curve and starts a DOPath tween,
 * eased by either a custom curve or an Ease type. It then attaches an OnUpdate handler that
 * samples the scale, rotation and alpha curves at the tween's elapsed percentage and writes the
 * results to the target transform, Graphic, CanvasGroup or SpriteRenderer.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CustomTween
{
	[Serializable]
	public struct DOTweenCurveSet
	{
		public AnimationCurve curveX;
		public AnimationCurve curveY;
		public AnimationCurve curveZ;

		public void DOPlay(float time, Action<Vector3> setter)
		{
			// float.Equals treats NaN as equal to NaN, so a NaN time returns early instead of
			// sampling the curves.
			if (time.Equals(float.NaN)) return;
			var x = curveX.Evaluate(time);
			var y = curveY.Evaluate(time);
			var z = curveZ.Evaluate(time);
			setter?.Invoke(new Vector3(x, y, z));
		}
	}

	[Serializable]
	public struct DOTweenCurve
	{
		public AnimationCurve curve;

		public void DOPlay(float time, Action<float> setter)
		{
			if (time.Equals(float.NaN)) return;
			var current = curve.Evaluate(time);
			setter?.Invoke(current);
		}
	}

	[Serializable]
	public struct DOTweenMoveCurveSet
	{
		public AnimationCurve curve;

		/// <summary>
		/// Each curve key is treated as a unit-space point: its time runs along the start-to-end
		/// direction and its value is a sideways offset. The point is rotated by that direction's
		/// angle, scaled by the start-end distance and shifted by startPoint. For example, start
		/// (0,0) and end (0,10) give an angle of 90 and a distance of 10, so key (0.5, 0.2) becomes
		/// (-2, 5).
		/// </summary>
		public void BuildPathByAnimationCurves(Vector3 startPoint, Vector3 endPoint, out Vector3[] points)
		{
			var keys = curve.keys;
			// With fewer than two keys, the path is just the straight segment from startPoint to
			// endPoint.
			if (keys.Length < 2)
			{
				points = new[] {startPoint, endPoint};
				return;
			}
			points = new Vector3[keys.Length];

			var worldAngle = Vector2.SignedAngle(Vector2.right, endPoint - startPoint);
			var cosAngle = worldAngle * Mathf.Deg2Rad;
			// Only x and y count here, because the points are converted to Vector2.
			var distance = Vector2.Distance(endPoint, startPoint);
			var tiltAngle = Vector3.SignedAngle(
					new Vector3(0f, (endPoint - startPoint).y, (endPoint - startPoint).z),
					new Vector3(0f, (endPoint - startPoint).y, 0f), Vector3.left);
			// When the tilt is in [0, 90), each point's z is set from its y offset, so the path
			// follows the start-to-end slope in z. Otherwise z stays at startPoint.z.
			bool changeZ = tiltAngle >= 0f && tiltAngle < 90f;
			for (var i = 0; i < keys.Length; i++)
			{
				var px = keys[i].time;
				var py = keys[i].value;
				var rx = px * Mathf.Cos(cosAngle) - py * Mathf.Sin(cosAngle);
				var ry = px * Mathf.Sin(cosAngle) + py * Mathf.Cos(cosAngle);

				points[i] = new Vector3(rx, ry) * distance + startPoint;
				if (changeZ)
				{
					points[i].z = (points[i].y - startPoint.y) * Mathf.Tan(tiltAngle * Mathf.Deg2Rad) + startPoint.z;
				}
			}
		}
	}

	[Serializable]
	public struct DOTweenAnimationSet
	{
		public string id;
		public float duration;
		public float delay;
		public PathType pathType;

		public Ease easeType;
		public AnimationCurve customEaseCurve;


		public DOTweenCurveSet scale;
		public DOTweenCurveSet rotation;

		public DOTweenMoveCurveSet move;
		public DOTweenCurve alpha;

		/// <summary>
		/// The curve sets are copied into locals because lambdas inside a struct instance method
		/// cannot capture this. A missing or empty alpha curve becomes a flat curve at 1, which
		/// keeps alpha fully opaque.
		/// </summary>
		private void Update(Tween tween, Transform targetTransform, Graphic targetGraphic,
			CanvasGroup targetCanvasGroup, SpriteRenderer targetRenderer)
		{
			var scaleSet = scale;
			var rotationSet = rotation;
			var alphaSet = alpha;
			if (alphaSet.curve == null || alphaSet.curve.keys == null || alphaSet.curve.keys.Length < 1)
			{
				alphaSet.curve = new AnimationCurve()
					{keys = new[] {new Keyframe(0f, 1f), new Keyframe(1f, 1f)}};
			}

			// Colors are read once, so only alpha changes per frame and RGB keeps its value from
			// when the tween started.
			var targetColor = targetGraphic ? targetGraphic.color : default;
			var rendererColor = targetRenderer ? targetRenderer.color : default;

			tween.OnUpdate(() =>
			{
				// Curves are sampled on the tween's 0-to-1 progress, not on seconds.
				var p = tween.ElapsedPercentage();
				if (targetTransform)
				{
					scaleSet.DOPlay(p, x => { targetTransform.localScale = x; });
					rotationSet.DOPlay(p, x =>  { targetTransform.localEulerAngles = x; });
				}
				
				if (targetGraphic)
				{
					alphaSet.DOPlay(p, x =>
					{
						targetColor.a = x;
						targetGraphic.color = targetColor;
					});
				}
				
				if (targetCanvasGroup)
				{
					alphaSet.DOPlay(p, x => { targetCanvasGroup.alpha = x; });
				}

				if (targetRenderer)
				{
					alphaSet.DOPlay(p, x =>
					{
						rendererColor.a = x;
						targetRenderer.color = rendererColor;
					});
				}
			});
		}

		public Tween DOPlay(Transform targetTransform, Vector3 startPoint, Vector3 endPoint, Graphic targetGraphic = null, CanvasGroup targetGroup = null,
			SpriteRenderer targetRenderer = null, float customDuration = -1f, Action callback = null)
		{
			move.BuildPathByAnimationCurves(startPoint, endPoint, out var points);
			// A duration of -1 means the set's own duration is used.
			customDuration = customDuration != -1f ? customDuration : duration;
			Tween tween;
			// A custom ease curve with at least two keys takes priority over easeType.
			if (customEaseCurve != null && customEaseCurve.keys != null && customEaseCurve.keys.Length > 1)
			{
				tween = targetTransform.DOPath(points, customDuration, pathType, PathMode.Full3D)
					.SetEase(customEaseCurve)
					.SetDelay(delay)
					.OnComplete(()=> EventHelper.SafeCall(callback));
			}
			else
			{
				tween = targetTransform.DOPath(points, customDuration, pathType, PathMode.Full3D)
					.SetEase(easeType)
					.SetDelay(delay)
					.OnComplete(()=> EventHelper.SafeCall(callback));
			}
			

			Update(tween, targetTransform, targetGraphic, targetGroup, targetRenderer);
			return tween;
		}
	}


	[CreateAssetMenu(menuName = "Scriptable Objects/DOTweenHelper")]
	public class DOTweenHelper : ScriptableObject
	{
		public List<DOTweenAnimationSet> sets = new List<DOTweenAnimationSet>();

				public Tween Play(Transform targetTransform, Vector3 startPoint, Vector3 endPoint,
			string id, Graphic targetGraphic = null, CanvasGroup targetCanvasGroup = null, SpriteRenderer targetRenderer = null, float duration = -1f)
		{
			var animationSet = sets.Find(x => x.id == id);
			// Find returns a default struct when no id matches, so an all-default set is treated
			// as not found and null is returned.
			if (animationSet.Equals(default(DOTweenAnimationSet))) return null;

			return animationSet.DOPlay(targetTransform, startPoint, endPoint, targetGraphic, targetCanvasGroup, targetRenderer, duration);
		}

		public DOTweenAnimationSet GetTweenSet(string id)
		{
			// Returns a default struct when no id matches.
			return sets.Find(x => x.id == id);
		}	
	}
}
