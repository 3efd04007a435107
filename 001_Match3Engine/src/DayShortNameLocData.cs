/*
 * Maps a day of the week to its full and short localization keys.
 */
using System;

[Serializable]
public struct DayShortNameLocData
{
    public DayOfWeek DayOfWeek;
    public string FullNameKey;
    public string ShortNameKey;
}
