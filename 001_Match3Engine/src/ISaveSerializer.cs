/*
 * Writes booster counts into a JSON save and reads them back as type-count pairs.
 */
using SimpleJSON;
using System.Collections.Generic;

public interface ISaveSerializer
{
   void SaveBoosters(JSONObject save, Dictionary<BoosterType, int> boosters);
   IEnumerable<KeyValuePair<BoosterType, int>> ReadBoosters(JSONClass cls);
}
