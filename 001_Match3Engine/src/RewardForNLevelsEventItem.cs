/*
 * Special event asset whose game-event handling only defers to the base class.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/RewardForNLevelsEventItem")]
public class RewardForNLevelsEventItem : SpecialEventItem
{
    public override void OnGameEvent(GameEventArgs args)
    {
        base.OnGameEvent(args);
    }
}
