/*
 * Serialized roulette config. Each settings entry gives an id, assets, gift spins and the ordered
 * sector sets, and each sector entry gives rewards, weight and index.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class RouletteSettings {
	public string id;
	public string asset;
	public string info;
	public int giftSpins;
	public RouletteSectorsSet[] sectorsSets;
}

[System.Serializable]
public class RouletteSectorData
{
    public List<RewardData> rewardsData;
    public int weight;
	public int index;
}

public class RouletteSettingsAsset : ScriptableObject
{
    public int minMatch3Level;
    public List<RouletteSettings> list;
}
