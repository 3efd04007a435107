/*
 * The journal's dialog (UIGameWindow.OpenJournal): its friends page, shown unless the journal's
 * settings switch it off, and its historical photos, both filled from GameController.Journal as it
 * opens, and its quests page (the quests that the player can take now). A tutorial of another place
 * (the shop's) hides the journal's own tutorial elements (HideFUEElements).
 */
using UnityEngine;

public class JournalDialog : BaseDialog
{
	[SerializeField]
	private UIJournalFriendsContainer _friendsContainer;

	[SerializeField]
	private UIHistoricalPhotosContainer _historicalPhotosContainer;

	public UIQuestsContainer questsContainer;

	[SerializeField]
	private GameObject[] _fueElements = new GameObject[0];

	public override void OnCreateDialog()
	{
		base.OnCreateDialog();
		_friendsContainer.Init();
		_historicalPhotosContainer.Init();
	}

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		bool friendsTab = ResourceManager.GetJournalSettings().IsFriendsTabEnabled();
		_friendsContainer.gameObject.SetActive(friendsTab);
		if (friendsTab)
		{
			_friendsContainer.UpdateContainer();
		}
		_historicalPhotosContainer.UpdateContainer();
		questsContainer.UpdateContainer();
	}

	public void HideFUEElements()
	{
		foreach (GameObject element in _fueElements)
		{
			element.SetActive(false);
		}
	}
}
