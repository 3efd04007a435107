/*
 * Asks the player to rate a level with stars and reports the rating to analytics. SetData resets
 * the state and hides every star. The first star click stores the value, animates the stars up to
 * it one by one, then submits automatically. Star animation plays only the difference between the
 * previous count and the new one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILevelFeedbackWindow : UIBaseWindow
{
	[SerializeField]
	private GameObject[] _rateStars;

	[SerializeField]
	private float _animDelay;

	[SerializeField]
	private Button _submitButton;

	private int _level;

	private int _value;

	private int _prevValue;

	public void SetData(int level)
	{
		_level = level;
		_value = 0;
		_submitButton.interactable = false;
		_prevValue = 0;
		for (int i = 0; i < _rateStars.Length; i++)
		{
			_rateStars[i].transform.localScale = Vector3.zero;
		}
	}

	public void OnSubmitButtonClick()
	{
		// Zero means no star was chosen, and submitting then does nothing.
		if (_value != 0)
		{
			CloseWindow();
			if (MonoSingleton<AnalyticsController>.HasInstance)
			{
				MonoSingleton<AnalyticsController>.Instance.TrackLevelFeedback(_level, _value);
			}
		}
	}

	public void OnStarClick(int value)
	{
		// Only the first click counts until SetData resets _value.
		if (_value <= 0)
		{
			_value = value;
			_submitButton.interactable = true;
			StartCoroutine(CloseStarAnimationCoroutine(value));
		}
	}

	private IEnumerator OpenStarAnimationCoroutine()
	{
		yield return StartCoroutine(StarCoroutine(5));
		StartCoroutine(StarCoroutine(0));
	}

	private IEnumerator CloseStarAnimationCoroutine(int value)
	{
		yield return StartCoroutine(StarCoroutine(value));
		OnSubmitButtonClick();
	}

	/// <summary>
	/// Going from 2 to 4 plays "show" on star indices 2 and 3; going from 4 to 1 plays "hide" on 3,
	/// 2 and 1. value must not exceed _rateStars.Length.
	/// </summary>
	private IEnumerator StarCoroutine(int value)
	{
		if (value > _prevValue)
		{
			for (int i = _prevValue; i < value; i++)
			{
				DOTween.Restart(_rateStars[i], "show");
				yield return new WaitForSeconds(_animDelay);
			}
		}
		else if (value < _prevValue)
		{
			for (int i = _prevValue - 1; i >= value; i--)
			{
				DOTween.Restart(_rateStars[i], "hide");
				yield return new WaitForSeconds(_animDelay);
			}
		}
		_prevValue = value;
	}
}
