/*
 * Binds the ad element's "action" button, shows the "left" or "right" block according to text
 * alignment, and binds the matching "ltext" or "rtext" label.
 */
using UnityEngine;

namespace UIPresets
{
	public class WindowAdElementPresetComponent : WindowElementPresetComponent
	{
		[SerializeField] private ButtonBinder _action;
		[SerializeField] private TMPBinder _text;
		[SerializeField] private TextAlign _textAlign;

		public override void UpdateBinders(UIBaseWindow w, PresetChildInfo presetChildInfo)
		{
			UpdateButtonBinder(_action, presetChildInfo.GetChildByName("action"));
			// Both "left" and "right" must be listed in PresetChildInfo, because the lookup result
			// is used without a null check.
			presetChildInfo.GetChildByName("left").SetActive(_textAlign == TextAlign.Left);
			presetChildInfo.GetChildByName("right").SetActive(_textAlign == TextAlign.Right);
			// Any alignment other than Right uses "ltext".
			UpdateTextBinder(_text, presetChildInfo.GetChildByName(_textAlign == TextAlign.Right ? "rtext" : "ltext"));
		}
	}
}
