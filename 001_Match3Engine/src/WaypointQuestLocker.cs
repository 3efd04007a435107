/*
 * Waypoint lock that counts as enabled once QuestSystem reports the serialized quest id completed.
 */
using Assets.Scripts.Quests;
using UnityEngine;

public class WaypointQuestLocker : WaypointLocker
{
	[SerializeField]
	private string _questId;

	public string QuestId
	{
		get
		{
			return this._questId;
		}
	}

	public override bool IsEnabled()
	{
		return MonoSingleton<QuestSystem>.Instance.IsQuestCompleted(this._questId);
	}
}
