/*
 * Binds the content's "text" child to the configured localization key and text event.
 */
using UnityEngine;

namespace UIPresets
{
	public class WindowTextPresetComponent : WindowElementPresetComponent
	{
		[SerializeField] private TMPBinder _text;

		public override void UpdateBinders(UIBaseWindow w, PresetChildInfo presetChildInfo)
		{
			UpdateTextBinder(_text, presetChildInfo.GetChildByName("text"));
		}
	}
}
