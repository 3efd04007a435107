/*
 * Writes and reads booster counts as a JSON array under "Boosters", with each entry holding the
 * booster's enum name and its count as strings.
 */
using System.Collections.Generic;
using SimpleJSON;


public class SaveSerializerV1 : ISaveSerializer
{
    /// <summary>
    /// Only types accepted by IsBoosterExists are written; zero counts are still kept.
    /// </summary>
    public virtual void SaveBoosters(JSONObject savesJson, Dictionary<BoosterType, int> boosters)
    {
        JSONObject boostersJson = new JSONObject(JSONObject.Type.ARRAY);
        foreach (var booster in boosters)
        {
            if (IsBoosterExists(booster.Key))
            {
                var boosterJson = new JSONObject();
                boosterJson.AddField("Type", booster.Key.ToString());
                boosterJson.AddField("Count", booster.Value.ToString());

                boostersJson.Add(boosterJson);
            }
        }

        savesJson.AddField("Boosters", boostersJson);
    }

    /// <summary>
    /// Lazy iterator, so nothing is parsed until it is enumerated; Enum.Parse throws on an unknown
    /// type name, and a missing Boosters field yields no pairs.
    /// </summary>
    public virtual IEnumerable<KeyValuePair<BoosterType, int>> ReadBoosters(JSONClass cls)
    {
        if (cls["Boosters"] != null)
        {
            for (int i = 0; i < cls["Boosters"].Count; i++)
            {
                var boosterType = (BoosterType) System.Enum.Parse(typeof (BoosterType), cls["Boosters"][i]["Type"]);
                var boosterCount = cls["Boosters"][i]["Count"].AsInt;
                yield return new KeyValuePair<BoosterType, int>(boosterType, boosterCount);
            }
        }
    }

    /// <summary>
    /// Whitelist of the eight booster types this format stores; any other type is dropped on save.
    /// </summary>
    private bool IsBoosterExists(BoosterType boosterType)
    {
        switch (boosterType)
        {
            case BoosterType.MixAndDouble:
            case BoosterType.Broom:
            case BoosterType.Bomb:
            case BoosterType.Dynamite:
            case BoosterType.Warhead:
            case BoosterType.DoubleIcecream:
            case BoosterType.TripleAndDouble:
            case BoosterType.Swap:
                return true;

            default:
                return false;
        }
    }
}
