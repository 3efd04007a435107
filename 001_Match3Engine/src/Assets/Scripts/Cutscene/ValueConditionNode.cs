/*
 * Copies the editor-set enable flag into _state on Update, giving a fixed result.
 */
using System;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Other")]
	public class ValueConditionNode : ConditionNode
	{
		public bool enable;

		public override void Update()
		{
			_state = enable;
		}
	}
}
