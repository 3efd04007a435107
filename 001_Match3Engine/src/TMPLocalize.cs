/*
 * Sets the sibling TMP_Text from Language.Get using textKey. It refreshes on enable, on a key
 * change and on a language switch. An empty sheetTitle falls back to "Common".
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class TMPLocalize : MonoBehaviour, ILocalize
{
    public string sheetTitle;
    public string textKey;
    
    public void SetTextKey(string text)
    {
        textKey = text;
        UpdateLocalizedText();
    }

    public void OnLanguageSwitch()
    {
        UpdateLocalizedText();
    }

    private void OnEnable()
    {
        UpdateLocalizedText();
    }

    private void UpdateLocalizedText()
    {
        var textMeshProComp = GetComponent<TMP_Text>();
        textMeshProComp.text = Language.Get(textKey, !string.IsNullOrEmpty(sheetTitle) ? sheetTitle : "Common");
    }
}
