/*
 * On receive, logs the quest id and queues a run-zero-quests event on the garden scene event
 * queue; the event itself carries no quest id.
 */
using DevToDev.Analytics;
using UnityEngine;

public class QuestEnabledReward : BaseReward
{
	public string QuestId { get; private set; }

	public QuestEnabledReward(string questId)
	{
		QuestId = questId;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		Debug.LogError("Enqueue run zero quest from quest enabled reward " + QuestId);
		MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new RunZeroQuestsGameEvent());
	}

	public override string GetAnalyticsName()
	{
		return string.Format("quest_{0}", QuestId);
	}
}
