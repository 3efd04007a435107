/*
 * Saves boosters as numbers under "BoostsV3" and still writes the string array under "Boosters",
 * but reads back only BoostsV3.
 */
using System.Collections.Generic;
using SimpleJSON;

public class SaveSerializerV3 : SaveSerializerV2
{
    /// <summary>
    /// Zero counts are skipped here; the base call then appends the string array with its own type
    /// filter.
    /// </summary>
    public override void SaveBoosters(JSONObject savesJson, Dictionary<BoosterType, int> boosters)
    {
        JSONObject boostersJson = new JSONObject(JSONObject.Type.ARRAY);
        foreach (var booster in boosters)
        {
            var boosterJson = new JSONObject();
            if (booster.Value != 0)
            {
                boosterJson.AddField("Type", (int)booster.Key);
                boosterJson.AddField("Count", booster.Value);
                boostersJson.Add(boosterJson);
            }
        }
        savesJson.AddField("BoostsV3", boostersJson);
        base.SaveBoosters(savesJson, boosters);
    }

    /// <summary>
    /// There is no fallback to Boosters, so a save without BoostsV3 yields nothing; the int is cast
    /// to BoosterType without checking that it names a member.
    /// </summary>
    public override IEnumerable<KeyValuePair<BoosterType, int>> ReadBoosters(JSONClass cls)
    {
        if (cls["BoostsV3"] != null)
        {
            for (int i = 0; i < cls["BoostsV3"].Count; i++)
            {
                var boosterType = (BoosterType)cls["BoostsV3"][i]["Type"].AsInt;
                var boosterCount = cls["BoostsV3"][i]["Count"].AsInt;
                yield return new KeyValuePair<BoosterType, int>(boosterType, boosterCount);
            }
        }
    }
}
