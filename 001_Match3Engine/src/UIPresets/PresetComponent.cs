/*
 * Base for components that apply a PresetSO to themselves; each carries a serialized preset id
 * string.
 */
using UnityEngine;

namespace UIPresets
{
	public abstract class PresetComponent : MonoBehaviour
	{
		[SerializeField] private string _presetGUID;

		public string PresetGUID{ get{ return _presetGUID;} }

		public abstract void LoadPreset(PresetSO preset);
  }
}
