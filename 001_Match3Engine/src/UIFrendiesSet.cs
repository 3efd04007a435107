/*
 * One step of the friends popup's reward bar (UIFrendiesPopUp): the friends it takes and the frendies it
 * gives (from FrendiesSettings), shown unlocked once the player has that many friends; its rect is where
 * the reward's flight starts.
 */
using UnityEngine;

public class UIFrendiesSet : MonoBehaviour
{
	[SerializeField]
	private GameObject _lockedObject;

	[SerializeField]
	private GameObject _unlockedObject;

	[SerializeField]
	private RectTransform _frendiesRect;

	public int FriendsCount { get; set; }

	public int FrendiesReward { get; set; }

	public void Unlock(bool unlocked)
	{
		_lockedObject.SetActive(!unlocked);
		_unlockedObject.SetActive(unlocked);
	}

	public RectTransform FrendiesRect()
	{
		return _frendiesRect;
	}
}
