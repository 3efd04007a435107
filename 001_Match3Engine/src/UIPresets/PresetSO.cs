/*
 * Base preset asset; each subclass supplies its data collection through GetData.
 */
using UnityEngine;

namespace UIPresets
{
  public abstract class PresetSO : ScriptableObject
  {
    public abstract IPresetDataCollection GetData();
  }
}
