/*
 * Asset holding one challenge's setup: quest and building prerequisites, text keys, prefab names,
 * the ordered level ids and the rewards keyed by level count.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyChallengeSO : ScriptableObject
{
	public string bundlesName;

	/// <summary>
	/// Empty means no prerequisite; the checks compare against the empty string.
	/// </summary>
	public string completedQuestId = string.Empty;

	public string needfullBuildingId = string.Empty;

	public string iconName;

	public string descriptionTextKey;

	public string titleTextKey;

	public string startActionName;

	public string match3BG = string.Empty;

	[Header("Prefabs Settings")]
	public string bgPrefabName1;

	public string bgPrefabName2;

	public string trackPrefabName;

	public string rewardPrefabName;

	public string titleBGPrefabName;

	public string tracksFolderName;

	public ChallengeMap[] map;

	[Header("Levels")]
	public string[] levels;

	[Header("Rewards")]
	public List<RewardDataChallange> rewards = null;
}
