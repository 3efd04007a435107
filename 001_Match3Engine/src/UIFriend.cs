/*
 * A row of the friends list that a life request picks from: the friend's name, a frame that tells a
 * Facebook friend, and a check box; Active tells whether the friend is picked. A row taken from the
 * pool starts unpicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIFriend : UIObject<Friend>, IPoolableObject
{
	[SerializeField]
	private TMP_Text _nameText;

	[SerializeField]
	private GameObject _fbFrame;

	[SerializeField]
	private Toggle _checkBox;

	public bool Active { get; private set; }

	private void Awake()
	{
		_checkBox.onValueChanged.AddListener(Check);
	}

	protected override void OnOriginSet()
	{
		_nameText.text = Origin.DisplayName;
		_fbFrame.SetActive(Origin.IsFBFriend);
	}

	public void Check(bool value)
	{
		Active = value;
		_checkBox.isOn = value;
	}

	public void Reset()
	{
		Check(false);
	}

	public void InitPool()
	{
		Check(false);
	}
}
