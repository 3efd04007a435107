/*
 * Formats an int argument using a configured numeric format string and a custom group separator.
 */
using System.Globalization;
using UnityEngine;

[CreateAssetMenu(fileName = nameof(NumberTextFormatter), menuName = "UI/ITextFormatter/" + nameof(NumberTextFormatter))]
public class NumberTextFormatter : ScriptableObject, ITextFormatter
{
    [SerializeField]
    private string _numberGroupSeparator;
    [SerializeField]
    private string _coinsFormat;
    
    private NumberFormatInfo _provider;

    public string Format(params object[] args)
    {
        // Built once on first use and cached, so the separator field is read only then.
        _provider = _provider ?? new NumberFormatInfo()
        {
            NumberGroupSeparator = _numberGroupSeparator,
        };
        
         return ((int)args[0]).ToString(_coinsFormat, _provider);
    }
}
