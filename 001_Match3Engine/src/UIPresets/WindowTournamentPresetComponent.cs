/*
 * Extends the default window binding with a "button_action" button, its "button_text" label, and a
 * "bottom" object that can be hidden or passed to an event.
 */
using UnityEngine;

namespace UIPresets
{
	public class WindowTournamentPresetComponent : WindowDefaultPresetComponent
	{
		[SerializeField] private ButtonBinder _buttonAction;
		[SerializeField] private TMPBinder _buttonText;
		[SerializeField] private GameObjectBinder _goBottom;

        public override void UpdateBinders(UIBaseWindow w, PresetChildInfo presetChildInfo)
        {
			// The close button and title are bound first.
			base.UpdateBinders(w, presetChildInfo);

			UpdateButtonBinder(_buttonAction, presetChildInfo.GetChildByName("button_action"));
			UpdateTextBinder(_buttonText, presetChildInfo.GetChildByName("button_text"));
			UpdateGoBinder(_goBottom, presetChildInfo.GetChildByName("bottom"));
		}
	}
}
