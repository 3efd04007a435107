/*
 * Fetches a localized format string by key and sheet and fills its placeholders with the given
 * arguments; too few arguments makes string.Format throw.
 */
using UnityEngine;

[CreateAssetMenu(fileName = nameof(LocalizedTextFormatter), menuName = "UI/ITextFormatter/" + nameof(LocalizedTextFormatter))]
public class LocalizedTextFormatter : ScriptableObject, ITextFormatter
{
    [SerializeField]
    private string _sheetTitle;
    [SerializeField]
    private string _textKey;

    public string Format(params object[] args)
    {
        return string.Format(Language.Get(_textKey, _sheetTitle), args);
    }
}
