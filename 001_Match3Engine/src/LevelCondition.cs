/*
 * A serializable match-three type, key and level triple that FUESettings.GetFUE compares against
 * to choose a tutorial item.
 */
using System;

[Serializable]
public class LevelCondition
{
    public Match3Engine.Match3Type match3Type;
    public string match3TypeKey;
    public int match3Level;
}
