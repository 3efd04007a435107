/*
 * A special event's icon: where it stands in the interface (anchor), the icon's prefab and its text.
 * The icon shows while the event is started and available, is new until the player first clicks it
 * (kept in the event's save as ShowUp), and a click opens the event's popup (SpecialEventItem.OnIconClick).
 */
using UnityEngine;

public class IconPart : EventPart, ISpecialEventIcon
{
	[SerializeField]
	private UISpecialEventIconAnchor _anchor;

	[SerializeField]
	private AssetBundleGameObject _iconPrefab;

	[SerializeField]
	private string _textKey;

	[SerializeField]
	private string _textSheet;

	private bool _clicked;

	public override void OnInit()
	{
	}

	public UISpecialEventIconAnchor GetAnchor()
	{
		return _anchor;
	}

	public UISpecialEventIcon GetIconPrefab()
	{
		GameObject prefab = _iconPrefab != null ? _iconPrefab.GetSource() : null;
		return prefab != null ? prefab.GetComponent<UISpecialEventIcon>() : null;
	}

	public virtual bool IsIconVisible()
	{
		return EventItem.Started && EventItem.IsAvailable();
	}

	public virtual void OnIconClick()
	{
		_clicked = true;
		OpenEventPopup();
	}

	protected virtual void OpenEventPopup()
	{
		EventItem.OnIconClick();
	}

	public string GetIconLocalizedText()
	{
		return string.IsNullOrEmpty(_textKey) ? string.Empty : Language.Get(_textKey, _textSheet);
	}

	public bool IsIconNew()
	{
		return !_clicked;
	}

	public SpecialEventItem GetEventItem()
	{
		return EventItem;
	}

	public override void ResetEvent()
	{
		_clicked = false;
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		specialEventSaveItem.SetPartFlags(PartsFlags.ShowUp, _clicked);
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		_clicked = specialEventSaveItem.CheckPartFlags(PartsFlags.ShowUp);
	}
}
