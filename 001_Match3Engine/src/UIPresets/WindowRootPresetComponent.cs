/*
 * Binds a window's close button and title text, found through the preset data's per-GameObject
 * lookup under the keys "close_button" and "title_text" rather than through a PresetChildInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace UIPresets
{
  public class WindowRootPresetComponent : WindowPresetComponent
  {
    [SerializeField] private Button.ButtonClickedEvent _closeAction;
    [SerializeField] private bool _hideCloseButton;

    [Header("Text:"), SerializeField] private TMPBinder _textBinder;

    public override void UpdateContent(UIBaseWindow w, IPresetDataCollection data, GameObject goContent)
    {
      var closeButton = data.GetUnityObjectForGameObject<Button>("close_button", goContent);
			UpdateButton(w, closeButton);

			var titleText = data.GetUnityObjectForGameObject<TMP_Text>("title_text", goContent);
			UpdateTextComponent(titleText);
    }

    private void UpdateButton(UIBaseWindow w, Button button)
    {
			if (button != null)
			{
				// _hideCloseButton only hides the button; its click handling is still wired below.
				button.gameObject.SetActive(!_hideCloseButton);

				// Inspector-set listeners on _closeAction replace onClick. Otherwise a listener
				// that closes w is added, so a null w fails only when the button is clicked.
				if (_closeAction.GetPersistentEventCount() > 0)
				{
					button.onClick = _closeAction;
				}
				else
				{
					button.onClick.AddListener(() =>
					{
						w.CloseWindow();
					});
				}
			}
		}

		private void UpdateTextComponent(TMP_Text textComponent)
		{
			if (textComponent != null && !string.IsNullOrEmpty(_textBinder.textKey))
			{
				var tmpLocalize = textComponent.gameObject.AddComponent<TMPLocalize>();
				tmpLocalize.sheetTitle = _textBinder.sheetTitle;
				tmpLocalize.textKey = _textBinder.textKey;
			}

      // The action runs even when no text component was found, so its listeners can receive null.
      if(_textBinder.action != null)
        _textBinder.action.Invoke(textComponent);
		}
	}
}
