/*
 * Formats seconds through a template given total hours, minutes and seconds as arguments 0, 1 and
 * 2.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = nameof(TimeTextFormatter), menuName = "UI/ITextFormatter/" + nameof(TimeTextFormatter))]
public class TimeTextFormatter : ScriptableObject, ITextFormatter
{
    [SerializeField]
    private string _timeFormat;

    public string Format(params object[] args)
    {
        TimeSpan ts = new TimeSpan(0, 0, (int) args[0]);
        
        // Hours are total, not capped at 24: 90061 seconds gives 25, 1, 1.
        int hours = (int) Math.Floor(ts.TotalHours);
        return string.Format(_timeFormat, hours, ts.Minutes, ts.Seconds);
    }
}
