/*
 * Describes one ad placement: its reward, a view cap and a time interval, built either from server
 * JSON or from local data. Availability compares the views recorded in the storage ads history for
 * this location and interval against the cap. When the cap is used up, the result carries the time
 * left from that history.
 */
using System.Collections.Generic;

using Assets.Scripts.Core;

using SimpleJSON;

using UnityEngine;

public class AdUnitLocation
{
   /// <summary>
   /// Maps booster ids from JSON to four groups, and each group yields one booster type. For
   /// example, "lightning" and "mixanddouble" both become MixAndDouble.
   /// </summary>
   private readonly Dictionary<string, int> boostsIds = new Dictionary<string, int>
   {
      {"lightning", 0},
      {"mixanddouble", 0},
      {"hammer", 1},
      {"broom", 1},
      {"twobombs", 2},
      {"doubleicecream", 2},
      {"dynamiteandlightning", 3},
      {"tripleanddouble", 3},
   };

   public AdUnitLocation(AdLocation location)
   {
      Location = location;
   }

   public AdLocation Location { get; private set; }

   public BaseReward Reward { get; private set; }

   public int Cap { get; private set; }

   public int Interval { get; private set; }

   /// <summary>
   /// Both are queried from the ads history each time they are read, keyed by location and
   /// Interval.
   /// </summary>
   public int Views => MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.AdsHistory.GetDayViews(Location, Interval);

   public int TimeLeft => MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.AdsHistory.GetTimeLeft(Location, Interval);

   /// <summary>
   /// Reads the keys "reward", "cap" and "time". A cap of 0 means no limit (see CheckCap).
   /// </summary>
   public static AdUnitLocation CreateAdUnitLocatyionByJSON(AdLocation location, JSONNode json)
   {
      var locationUnit = new AdUnitLocation(location);

      // The success flag is ignored, so an unrecognized reward type leaves Reward null.
      locationUnit.AddRewardByJSON(json["reward"]);
      locationUnit.Cap = json["cap"].AsInt;
      locationUnit.Interval = json["time"].AsInt;

      return locationUnit;
   }

   public static AdUnitLocation CreateAdUnitByLocal(AdLocation location, LocalAdUnitLocation local)
   {
      var locationUnit = new AdUnitLocation(location)
      {
         Reward = BaseReward.CreateRewardByRewardData(local.reward),
         Cap = local.cap,
         Interval = local.time
      };

      return locationUnit;
   }

   public void SetReward(BaseReward br)
   {
      Reward = br;
   }

   /// <summary>
   /// Only the Waiting result carries timeLeft.
   /// </summary>
   public AdAvailabilityResult GetAvailabilityResult()
   {
      if (!CheckCap())
      {
         return new AdAvailabilityResult { type = AdAvailabilityType.Waiting, timeLeft = TimeLeft };
      }

      return new AdAvailabilityResult { type = AdAvailabilityType.Available };
   }

   #region private

   private bool CheckCap()
   {
      // Example: with Cap 3, 2 views is still available and 3 views means waiting. Cap 0 is always
      // available.
      return Cap == 0 || Cap > Views;
   }

   private bool AddRewardByJSON(JSONNode json)
   {
      var reward = (string) json["type"];

      // "map" and "customization" both build a BuildingProgressReward. "map" passes null for the
      // customization.
      switch (reward)
      {
         case "dress":
            Reward = new ShopReward((string) json["dress"]);
            break;
         case "animal":
            Reward = new SimpleAnimalReward((string) json["animal"]);
            break;
         case "coins":
            Reward = new CoinsReward(json["coins"].AsInt);
            break;
         case "boosts":
            Reward = new BoostsPackReward(ParseBoosterRewards(json["boosts"]));
            break;
         case "map":
            Reward = new BuildingProgressReward((string) json["map"], null);
            break;
         case "customization":
            Reward = new BuildingProgressReward((string) json["object"], (string) json["customization"]);
            break;
      }

      return Reward != null;
   }

   private List<BoosterReward> ParseBoosterRewards(JSONNode json)
   {
      var list = new List<BoosterReward>();

      for (var i = 0; i < json.Count; ++i)
      {
         var amount = json[i]["amount"].AsInt;
         var id = (string) json[i]["id"];

         // Entries with a missing or unknown id are skipped without error.
         if (id != null && boostsIds.TryGetValue(id, out var index))
         {
            switch (index)
            {
               case 0:
                  list.Add(new BoosterReward(BoosterType.MixAndDouble, RewardType.BoosterMixAndDouble, amount));
                  break;
               case 1:
                  list.Add(new BoosterReward(BoosterType.Broom, RewardType.BoosterBroom, amount));
                  break;
               case 2:
                  list.Add(new BoosterReward(BoosterType.DoubleIcecream, RewardType.BoosterDoubleIcecream, amount));
                  break;
               case 3:
                  list.Add(new BoosterReward(BoosterType.TripleAndDouble, RewardType.BoosterTripleAndDouble, amount));
                  break;
            }
         }
      }

      return list;
   }

   #endregion
}
