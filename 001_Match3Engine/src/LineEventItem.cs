/*
 * Special event that stays available only while its line part is not completed, on top of the base
 * availability checks.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/LineEventItem")]
public class LineEventItem : SpecialEventItem
{
    public override void OnGameEvent(GameEventArgs args)
    {
        base.OnGameEvent(args);
    }

    public override bool IsAvailable()
    {
        if (!base.IsAvailable())
            return false;

        var part = GetPart<LineEventPart>();
        return !part.IsCompleted();
    }
}
