/*
 * Inspector-edited challenge reward entry whose chanceToWin acts as its weight for weighted
 * selection through IWeightObject.
 */
using UnityEngine;

[System.Serializable]
public struct ChallengeRewardData : IWeightObject
{
	[Tooltip("Тип награды")]
	public RewardType type;

	[Tooltip("Количество награды")]
	public int amount;

	[Tooltip("Идентификатор сундучков")]
	public string itemId;

	[Tooltip("Иконка награды")]
	public string iconName;

	/// <summary>
	/// The range attribute limits only the inspector value; code can still set any int.
	/// </summary>
	[Range(0f, 100f)]
	[Tooltip("Шанс получения данной награды")]
	public int chanceToWin;

	[Tooltip("Имя квеста для проигрывания кат сцены")]
	public string questToPlay;

	[Tooltip("Проверка на наличие объекта (животного, здания, платья и тд.)")]
	public string reqName;

	[Tooltip("Проверка на наличие объекта (животного, здания, платья и тд.)")]
	public string additionalName;

	/// <summary>
	/// Exposes chanceToWin as a float, so 25 becomes 25f.
	/// </summary>
	public float Weight => chanceToWin;

	// A reward that names no object to check has no requirement.
	public BaseReward GetRequirement()
	{
		if (string.IsNullOrEmpty(reqName))
		{
			return null;
		}
		// The requirement reuses this entry's reward type with amount 1, naming reqName and
		// additionalName as the object to check.
		return BaseReward.CreateRewardByType(type, 1, reqName, additionalName);
	}
}
