/*
 * Fills a title and an overview text field with strings looked up through Language.Get by key and
 * sheet title. A null or empty key leaves that field's current text unchanged.
 */
using UnityEngine;
using TMPro;

public class UIOverviewElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _titleText;
    [SerializeField] private TextMeshProUGUI _overviewText;

    public void SetTitle(string titleKey, string sheetTitle)
    {
        if (string.IsNullOrEmpty(titleKey))
            return;

        _titleText.text = Language.Get(titleKey, sheetTitle);
    }

    public void SetOverview(string overviewKey, string sheetTitle)
    {
        if (string.IsNullOrEmpty(overviewKey))
            return;

        _overviewText.text = Language.Get(overviewKey, sheetTitle);
    }
}
