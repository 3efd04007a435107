/*
 * A SpecialEventItem with its own asset menu entry and no added behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/StreakEventItem")]
public class StreakEventItem : SpecialEventItem
{

}
