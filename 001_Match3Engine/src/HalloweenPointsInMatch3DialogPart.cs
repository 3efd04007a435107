/*
 * Sets the goal image to the Halloween event's goal sprite once the base points dialog part has
 * opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class HalloweenPointsInMatch3DialogPart : BasePointsInMatch3DialogPart
{
    [SerializeField]
    private Image _goalImage;


    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        var halloweenEvent = _specialEvent as HalloweenEventItem;
        _goalImage.sprite = halloweenEvent.GetGoalSprite();
    }
}
