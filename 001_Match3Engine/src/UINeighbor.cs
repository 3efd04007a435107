/*
 * A neighbor in the invitation window's list: the neighbor's name, a frame that tells a Facebook
 * friend and a mark on a new neighbor.
 */
using TMPro;
using UnityEngine;

public class UINeighbor : UIObject<Neighbor>, IPoolableObject
{
	[SerializeField]
	private TMP_Text _nameText;

	[SerializeField]
	private GameObject _fbFrame;

	[SerializeField]
	private GameObject _newMark;

	protected override void OnOriginSet()
	{
		_nameText.text = Origin.NeighborName;
		_fbFrame.SetActive(Origin.isFBfriend);
		_newMark.SetActive(Origin.isNew);
	}

	public void Reset()
	{
		_newMark.SetActive(false);
	}

	public void InitPool()
	{
	}
}
