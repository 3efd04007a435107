/*
 * Drives a UI character. From OnEnable a coroutine keeps picking random trigger or bool animations
 * with random pauses between them. MoveShtick stops that loop and chains DOTween steps: turn
 * toward the target, walk with "forward" at 2, arrive with it at 0, turn back to face the camera
 * at 180 degrees, then restart the loop. All animation names go through checks against the
 * Animator's parameters.
 */
using DG.Tweening;
using UnityEngine;

public class ShtickControl : MonoBehaviour
{
	private const string FORWARD = "forward";

	private const float ROT_TO_CAM = 180f;

	public Animator animator;

	public string[] animsToPlay;

	public string[] boolAnimsToPlay;

	[SerializeField]
	private RectTransform _rectTr;

	private float _rotDuration = 0.5f;

	private void OnEnable()
	{
		PlayShtickAI();
	}

	public RectTransform GetRectTr()
	{
		return _rectTr;
	}

	public void MoveShtick(Vector2 pos, float duration)
	{
		StopAllCoroutines();
		// lhs always comes out as (-1, 0). With that, a target straight above gives d = -90 and a
		// Y rotation of 360, and one straight below gives d = 90 and Y = 180.
		Vector2 lhs = _rectTr.anchoredPosition - Vector2.right - _rectTr.anchoredPosition;
		Vector2 vector = pos - _rectTr.anchoredPosition;
		float d = Vector2.SignedAngle(lhs, vector);
		_rectTr.DOLocalRotate(new Vector3(0f, 180f - d + 90f, 0f), _rotDuration).OnComplete(delegate
		{
			animator.SetFloat("forward", 2f);
			_rectTr.DOAnchorPos(pos, duration).OnComplete(delegate
			{
				animator.SetFloat("forward", 0f);
				_rectTr.DOLocalRotate(new Vector3(0f, 180f, 0f), _rotDuration);
				// PlayShtickAI runs only while the object is active.
				if (base.gameObject.activeSelf)
				{
					PlayShtickAI();
				}
			});
		});
	}

	public void MoveShtickImmediately(Vector2 pos)
	{
		_rectTr.anchoredPosition = pos;
	}

	public void PlayShtickAI()
	{
		StopAllCoroutines();
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(ShtickAnimAI());
		}
	}

	public void StopShtickAI()
	{
		StopAllCoroutines();
	}

	private System.Collections.IEnumerator ShtickAnimAI()
	{
		while (true)
		{
			// Range(0,10) yields 0..9, so values 4..9 (six of ten) choose a trigger animation.
			bool isPlayTrigger = Random.Range(0, 10) > 3;
			// Integer Range(2,7) waits 2 to 6 whole seconds.
			yield return new WaitForSeconds(Random.Range(2, 7));
			if (isPlayTrigger)
			{
				// animsToPlay must hold at least one name when this branch runs; an unknown name
				// returns 0 and adds no wait.
				float animDuration = PlayTriggerAnimation(animsToPlay[Random.Range(0, animsToPlay.Length)]);
				yield return new WaitForSeconds(animDuration);
			}
			else
			{
				string boolAnimName = boolAnimsToPlay[Random.Range(0, boolAnimsToPlay.Length)];
				PlayBoolAnimation(boolAnimName, isPlay: true);
				yield return new WaitForSeconds(5f);
				PlayBoolAnimation(boolAnimName, isPlay: false);
			}
			// Integer Range(2,5) waits 2 to 4 seconds before the next pick.
			yield return new WaitForSeconds(Random.Range(2, 5));
		}
	}

	public void PlayBoolAnimation(string animName, bool isPlay)
	{
		// Names that are not Animator parameters are skipped silently.
		if (System.Linq.Enumerable.Any(animator.parameters, (AnimatorControllerParameter param) => param.name == animName))
		{
			animator.SetBool(animName, isPlay);
		}
	}

	public float PlayTriggerAnimation(string animName)
	{
		if (System.Linq.Enumerable.Any(animator.parameters, (AnimatorControllerParameter param) => param.name == animName))
		{
			animator.SetTrigger(animName);
			// Read right after the trigger is set, so this is the length of the state layer 0 is
			// in at that moment.
			float length = animator.GetCurrentAnimatorStateInfo(0).length;
			return length;
		}
		return 0f;
	}
}
