/*
 * The name that the battle pass's analytics send for a window trigger.
 */
using System;

namespace SpecialEvents.Analytics
{
    [Serializable]
    public class BattlePassWindowTriggerData
    {
        public BattlePassWindowTrigger trigger;
        public string name;
    }
}
