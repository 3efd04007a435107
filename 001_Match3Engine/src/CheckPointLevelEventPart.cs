/*
 * A serializable level event part that stores checkpoint values and leaves updating and loading to
 * its base.
 */
using System;
using UnityEngine;
[Serializable]
public class CheckPointLevelEventPart : LevelEventPart
{
    public int[] checkPoints;

    protected override void UpdateFromLevel(bool win)
    {
        base.UpdateFromLevel(win);
    }

    public override void Load(EventData.SEvent sEvent)
    {
        base.Load(sEvent);
    }
}
