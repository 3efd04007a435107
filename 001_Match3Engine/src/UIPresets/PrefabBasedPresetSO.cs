/*
 * A preset asset whose data holds only its content prefab, stored under the "content" key that the
 * preset components read. Each GetData call builds a new collection.
 */
using UnityEngine;

namespace UIPresets
{
  [CreateAssetMenu(fileName = "NewPreset", menuName = "Presets/Prefab Based")]
  public class PrefabBasedPresetSO : PresetSO
  {

    [SerializeField] private GameObject _contentPrefab;

    public override IPresetDataCollection GetData()
    {
      var collection = new PresetDataDynamicCollection();

      collection.Add("content", _contentPrefab);

      return collection;
    }

  }

}
