/*
 * Turns a minute count into localized text, picking a minutes-only, hours-only or
 * hours-and-minutes template.
 */
using UnityEngine;

[CreateAssetMenu(fileName = nameof(MinutesTextFormatter), menuName = "UI/ITextFormatter/" + nameof(MinutesTextFormatter))]
public class MinutesTextFormatter : ScriptableObject, ITextFormatter
{
    [SerializeField]
    private string _sheetTitle;
    [SerializeField]
    private string _minutesOnlyTextKey;
    [SerializeField]
    private string _hoursTextKey;
    [SerializeField]
    private string _hoursOnlyTextKey;
    
    public string Format(params object[] args)
    {
        // args[0] must be a boxed int of minutes, or the cast throws.
        System.TimeSpan ts = new System.TimeSpan(0, (int) args[0], 0);

        int hours = Mathf.FloorToInt((float)ts.TotalHours);
        
        if (hours == 0)
        {
            return string.Format(Language.Get(_minutesOnlyTextKey, _sheetTitle), ts.Minutes);
        }
        // Example: 120 gives hours 2 and Minutes 0, so the hours-only key; 90 gives 1 and 30 with
        // the hours key.
        return string.Format(Language.Get(ts.Minutes <= 0 ? _hoursOnlyTextKey : _hoursTextKey, _sheetTitle), hours, ts.Minutes);
    }
}
