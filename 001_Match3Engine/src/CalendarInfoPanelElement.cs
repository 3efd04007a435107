/*
 * Shows one calendar event's icon at its native size, with its description looked up by
 * localization key and sheet.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CalendarInfoPanelElement : MonoBehaviour
{
    [SerializeField] private Image _icon;
    [SerializeField] private TextMeshProUGUI _text;

    public void Init(CalendarPart data)
    {
        _icon.sprite = data.Icon.GetSource();
        _icon.SetNativeSize();
        _text.text = Language.Get(data.DescriptionLocalizationKey, data.DescriptionLocalizationSheet);
    }
}
