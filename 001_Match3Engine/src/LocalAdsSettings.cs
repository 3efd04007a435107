/*
 * Supplies ad units from serialized local data and calls the callback synchronously, always with
 * success.
 */
using System.Linq;

using UnityEngine;

[CreateAssetMenu(fileName = "LocalAdsSettings", menuName = "Scriptable Objects/Ads/Local Ads Settings")]
public class LocalAdsSettings : ScriptableObject, IAdsSettings
{
   [SerializeField] private LocalAdUnit[] _localUnits;

   public void LoadAdUnits(System.Action<LoadAdUnitsResult> callback)
   {
      // Select is lazy, so AdUnit objects are created each time the sequence is enumerated.
      var adUnits = _localUnits.Select(AdUnit.CreateAdUnitByLocal);

      callback(new LoadAdUnitsResult { success = true, units = adUnits });
   }
}
