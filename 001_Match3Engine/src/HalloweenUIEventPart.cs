/*
 * Event UI part that opens its dialog only once the Halloween event has a chosen goal, meaning
 * goalId is above zero.
 */
using Assets.Scripts.Cutscene;
using UnityEngine;


[NodeGroup("Halloween")]
public class HalloweenUIEventPart : UIEventPart
{
    private HalloweenEventItem _eventItem = null;

    public override void OnInit()
    {
        _eventItem = EventItem as HalloweenEventItem;
        base.OnInit();
    }

    public override void OpenDialog()
    {
        if (_eventItem.goalId > 0) {
            base.OpenDialog();
        }
    }
}
