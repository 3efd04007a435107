/*
 * The journal's quests page (JournalDialog.questsContainer): one element for each quest of the current
 * chapter's current day that the player can take now, refreshed as the journal opens.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;

public class UIQuestsContainer : UIContainer<UIQuestElement, Quest>
{
	protected override string GetKey(Quest origin)
	{
		return origin.Id;
	}

	public override void UpdateContainer()
	{
		Clear();
		QuestSystem quests = MonoSingleton<QuestSystem>.Instance;
		Chapter chapter = quests.IsInitialized ? quests.GetCurrentChapter() : null;
		Day day = chapter != null ? chapter.GetCurrentDay() : null;
		if (day != null)
		{
			foreach (Quest quest in day.GetAvailableQuests())
			{
				Add(quest);
			}
		}
		base.UpdateContainer();
	}

	public IEnumerable<UIQuestElement> GetAllAvailableQuests()
	{
		return GetAllItems().Values;
	}
}
