/*
 * A special event's icon in the interface, made from the prefab that the event's icon part names
 * (IconPart.GetIconPrefab): Init binds it to the part and shows it; UpdateElement shows or hides it
 * as the part says and writes its text and new mark; a timed event's icon shows the time left,
 * updated each second; a click hands on to the part (IconPart.OnIconClick).
 */
using TMPro;
using UnityEngine;

public class UISpecialEventIcon : MonoBehaviour
{
	[SerializeField]
	protected TMP_Text _text;

	[SerializeField]
	protected TMP_Text _timerText;

	[SerializeField]
	protected UIUpdater _timerUpdater;

	[SerializeField]
	protected GameObject _newMark;

	protected IconPart _iconPart;

	public IconPart IconPart
	{
		get { return _iconPart; }
	}

	public virtual void Init(IconPart iconPart)
	{
		_iconPart = iconPart;
		UpdateElement();
		if (_timerUpdater != null)
		{
			_timerUpdater.StartUpdater(UpdateTimerText, 1f);
		}
	}

	public virtual void UpdateElement()
	{
		if (_iconPart == null)
		{
			return;
		}
		gameObject.SetActive(_iconPart.IsIconVisible());
		if (_text != null)
		{
			_text.text = _iconPart.GetIconLocalizedText();
		}
		if (_newMark != null)
		{
			_newMark.SetActive(_iconPart.IsIconNew());
		}
	}

	protected virtual void UpdateTimerText()
	{
		if (_iconPart == null || _timerText == null)
		{
			return;
		}
		SpecialEventItem eventItem = _iconPart.EventItem;
		bool timed = eventItem.IsTimedEvent();
		_timerText.gameObject.SetActive(timed);
		if (timed)
		{
			_timerText.text = TextUtils.SecondsToText(Mathf.Max(eventItem.GetSecondsLeft(), 0));
		}
	}

	public virtual void OnButtonClick()
	{
		if (_iconPart != null)
		{
			_iconPart.OnIconClick();
		}
	}
}
