/*
 * Dialog that asks the player to rate a level with stars. Opening it hides every star and disables
 * submit. The first star click locks in the rating and animates the stars up to that count. It
 * then submits, which closes the dialog and sends the level and rating to analytics when that
 * controller exists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class LevelFeedbackDialog : BaseDialog
{
	#region Fields

	[SerializeField] GameObject[] _rateStars;
	[SerializeField] float _animDelay;

	[SerializeField] Button _submitButton;

	int _level;
	int _value;
	int _prevValue;

	#endregion

	#region Constructors

	#endregion

	#region Members

	protected override void OnOpen(params object[] param)
	{
		// param[0] is cast to int as the level number, and the reset runs only when it is
		// non-null.
		if (param [0] != null)
		{
			_level = (int)param [0];

			_value = 0;
			_submitButton.interactable = false;

			_prevValue = 0;

			for (int i = 0; i < _rateStars.Length; ++i)
				_rateStars [i].transform.localScale = Vector3.zero;
		}
	}

	public void OnSubmitButtonClick()
	{
		if (_value == 0)
			return;
		
		Close ();

		if (AnalyticsController.HasInstance)
			AnalyticsController.Instance.TrackLevelFeedback (_level, _value);
	}

	public void OnStarClick(int value)
	{
		// Only the first star click counts; a later click is ignored while _value stays above
		// zero.
		if (_value > 0)
			return;

		_value = value;

		_submitButton.interactable = true;
		StartCoroutine (CloseStarAnimationCoroutine (value));
	}

	IEnumerator OpenStarAnimationCoroutine()
	{
		yield return StartCoroutine (StarCoroutine (5));
		StartCoroutine (StarCoroutine (0));
	}

	IEnumerator CloseStarAnimationCoroutine(int value)
	{
		yield return StartCoroutine (StarCoroutine (value));

		OnSubmitButtonClick ();
	}

	/// <summary>
	/// Shows stars upward from _prevValue or hides them downward, one every _animDelay seconds; for
	/// example, going from 0 to 3 restarts the "show" tween on stars 0, 1 and 2.
	/// </summary>
	IEnumerator StarCoroutine(int value)
	{
		if (value > _prevValue)
		{
			for (int i = _prevValue; i < value; ++i)
			{
				DOTween.Restart (_rateStars [i], "show");
				yield return new WaitForSeconds (_animDelay);
			}
		} 
		else if (value < _prevValue)
		{
			for (int i = _prevValue - 1; i >= value; --i)
			{
				DOTween.Restart (_rateStars [i], "hide");
				yield return new WaitForSeconds (_animDelay);
			}
		}

		// Stores the shown count so that the next call animates only the difference.
		_prevValue = value;
	}
	#endregion
}
