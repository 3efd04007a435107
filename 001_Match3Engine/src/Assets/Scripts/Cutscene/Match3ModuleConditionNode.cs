/*
 * On Update, passes when Match3Module.IsActive equals isActive, so setting isActive to false
 * selects an inactive module.
 */
using System;
using GameManager;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Match3")]
	public class Match3ModuleConditionNode : ConditionNode
	{
		public bool isActive;

		public Match3ModuleConditionNode()
		{
		}

		public override void Update()
		{
            _state = !isActive ? !Match3Module.IsActive : Match3Module.IsActive;
		}
	}
}
