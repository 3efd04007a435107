/*
 * Binds the window's "close_action" button, whose default action closes the window, and its
 * "title_text" label.
 */
using UnityEngine;
using TMPro;

namespace UIPresets
{
	public class WindowDefaultPresetComponent : WindowElementPresetComponent
	{
		[SerializeField] private ButtonBinder _closeAction;
		[SerializeField] private TMPBinder _titleText;

		public override void UpdateBinders(UIBaseWindow w, PresetChildInfo presetChildInfo)
		{
			// w must not be null, because w.CloseWindow is turned into a delegate before the call.
			UpdateButtonBinder(_closeAction, presetChildInfo.GetChildByName("close_action"), w.CloseWindow);
			UpdateTextBinder(_titleText, presetChildInfo.GetChildByName("title_text"));
		}
	}
}
