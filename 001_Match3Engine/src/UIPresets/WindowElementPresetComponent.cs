/*
 * Base for presets whose content lists its children in a PresetChildInfo. UpdateContent passes
 * that list to the subclass's UpdateBinders, which uses the three helpers to hide children, attach
 * localization or wire events. Each helper returns without acting when its target child is
 * missing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UIPresets
{
	public abstract class WindowElementPresetComponent : WindowPresetComponent
	{
		public abstract void UpdateBinders(UIBaseWindow w, PresetChildInfo presetChildInfo);

		public override void UpdateContent(UIBaseWindow w, IPresetDataCollection data, GameObject goContent)
		{
			// Only the content's root object is searched; content without a PresetChildInfo gets
			// no bindings.
			PresetChildInfo pci = goContent.GetComponent<PresetChildInfo>();
			if (pci != null)
			{
				UpdateBinders(w, pci);
			}
		}

		protected void UpdateGoBinder(GameObjectBinder goBinder, GameObject go)
		{
			if (go == null)
				return;

			if(goBinder.hide)
            {
				go.SetActive(false);
				return;
            }

			if (goBinder.action == null)
				return;

			goBinder.action.Invoke(go.gameObject);
		}

		protected void UpdateTextBinder(TMPBinder textBinder, GameObject go)
		{
			if (go == null)
				return;

			var ttc = go.GetComponent<TMPro.TMP_Text>();
			if (ttc == null)
				return;

			if (!string.IsNullOrEmpty(textBinder.textKey))
			{
				// A new TMPLocalize is added on every call, so each text should be bound only once
				// per instantiated content.
				var tmpLocalize = go.AddComponent<TMPLocalize>();
				tmpLocalize.sheetTitle = textBinder.sheetTitle;
				tmpLocalize.textKey = textBinder.textKey;
			}

			if (textBinder.action != null)
				textBinder.action.Invoke(ttc);
		}

		protected void UpdateButtonBinder(ButtonBinder buttonBinder, GameObject go, UnityAction defaultAction = null)
		{
			if (go == null)
				return;

			if(buttonBinder.hide)
            {
				go.SetActive(false);
				return;
            }

			var b = go.GetComponent<Button>();
			if (b == null)
				return;

			// GetPersistentEventCount counts only listeners set in the inspector. When there are
			// any, the binder's event replaces onClick outright; otherwise the default is added to
			// the button's existing listeners.
			if (buttonBinder.action.GetPersistentEventCount() > 0)
				b.onClick = buttonBinder.action;
			else if (defaultAction != null)
				b.onClick.AddListener(defaultAction);
		}
	}
}
