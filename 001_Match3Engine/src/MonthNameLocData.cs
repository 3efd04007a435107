/*
 * Maps a Month value to its localization key.
 */
using UnityEngine;

[System.Serializable]
public struct MonthNameLocData
{
    public Month Month;
    public string Key;
}
