/*
 * A condition that passes unconditionally, whatever the platform or any other state.
 */
using System;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    [NodeGroup("Subscription hack")]
    public class TargetPlatformConditionNode : ConditionNode
    {
	    public override bool GetState()
	    {
		    return true;
	    }
    }
}
