using System;

/// <summary>
/// How rewards fly: the time of a flight, the delay between two flying elements and the most
/// elements that fly for one reward.
/// </summary>
[Serializable]
public class RewardAnimSetting
{
	public string name;
	public float duration = 0.8f;
	public float elementsDelay = 0.05f;
	public int maxElements = 10;
}
