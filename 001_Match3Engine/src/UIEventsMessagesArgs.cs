/*
 * Event arguments carrying a single integer message count alongside the inherited event type.
 */
using UnityEngine;

public class UIEventsMessagesArgs : UIEventsArgs
{
    public int count;
}
