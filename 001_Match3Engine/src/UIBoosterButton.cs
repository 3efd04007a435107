/*
 * Shows a booster's stock and highlight state on its button. SetState shows the count badge with
 * the number when the count is above zero, and the plus icon otherwise. For an active booster it
 * runs an endless DOTween sequence that fades the highlight image from opaque white to transparent
 * and back. An inactive call kills that sequence and hides the highlight.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBoosterButton : MonoBehaviour
{
	public Image highlight;

	public GameObject plusIcon;

	public GameObject counterIcon;

	public Button buttonRef;

	/// <summary>
	/// Shows and hides the button (the tutorial shows it when the HUD's boosters are hidden).
	/// </summary>
	public UITweenMoveAnimation Tween;

	public bool Interactable
	{
		get { return buttonRef.interactable; }
		set { buttonRef.interactable = value; }
	}

	public RectTransform Rect
	{
		get { return (RectTransform)transform; }
	}

	private TMP_Text counterText;

	private Sequence _highlightSq;

	private void Awake()
	{
		counterText = counterIcon.GetComponentInChildren<TMP_Text>();
		buttonRef = GetComponent<Button>();
	}

	public void SetState(int count, bool active)
	{
		if (buttonRef == null)
		{
			buttonRef = GetComponent<Button>();
		}
		// Looked up again with inactive children included, since the counter icon is hidden
		// whenever the last count was zero.
		counterText = counterIcon.GetComponentInChildren<TMP_Text>(true);
		if (count > 0)
		{
			counterText.text = count.ToString();
			counterIcon.SetActive(value: true);
			plusIcon.SetActive(value: false);
		}
		else
		{
			counterText.text = string.Empty;
			if (counterIcon != null)
			{
				counterIcon.SetActive(value: false);
			}
			if (plusIcon != null)
			{
				plusIcon.SetActive(value: true);
			}
		}
		if (active)
		{
			if (!(highlight != null))
			{
				return;
			}
			// Kills any earlier sequence first, so repeated active calls never leave two loops
			// fading the same image.
			if (_highlightSq != null)
			{
				_highlightSq.Kill();
			}
			highlight.gameObject.SetActive(value: true);
			highlight.color = Color.white;
			_highlightSq = DOTween.Sequence();
			_highlightSq.Append(highlight.DOColor(new Color(1f, 1f, 1f, 0f), 0.8f).SetEase(Ease.Linear));
			_highlightSq.Append(highlight.DOColor(Color.white, 0.8f).SetEase(Ease.Linear));
			// The 0.1 s pause sits inside the looped sequence, so one cycle lasts 0.1 + 0.8 + 0.8
			// = 1.7 s, and SetLoops(-1) repeats it until it is killed.
			_highlightSq.PrependInterval(0.1f);
			_highlightSq.SetLoops(-1);
		}
		else
		{
			if (_highlightSq != null)
			{
				_highlightSq.Kill();
			}
			if (highlight != null)
			{
				highlight.gameObject.SetActive(value: false);
			}
		}
	}
}
