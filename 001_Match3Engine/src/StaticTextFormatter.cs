/*
 * Fills a fixed inspector-set format string with the given arguments, ignoring any beyond its
 * placeholders.
 */
using UnityEngine;

[CreateAssetMenu(fileName = nameof(StaticTextFormatter), menuName = "UI/ITextFormatter/" + nameof(StaticTextFormatter))]
public class StaticTextFormatter : ScriptableObject, ITextFormatter
{
    [SerializeField]
    private string _text;

    public string Format(params object[] args)
    {
        return string.Format(_text, args);
    }
}
