/*
 * Compares the player's level in the default match-3 mode with level using CompareType. Update
 * stores the result in _state for GetState. LeftToPassCondition reports how many levels are still
 * missing.
 */
using System;
using GameManager;
using Match3Engine;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Match3")]
	public class Match3LevelConditionNode : ConditionNode
	{
		public int level;
		public CompareOperator CompareType;

		public override void Update()
		{
            // Each case fetches the current level anew; an operator value outside the four listed
            // throws ArgumentOutOfRangeException.
            switch (CompareType)
            {
                case CompareOperator.Equal:
                    _state = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() == level;
                    break;
                case CompareOperator.GreaterOrEqual:
                    _state = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() >= level;
                    break;
                case CompareOperator.Less:
                    _state = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() < level;
                    break;
                case CompareOperator.Greater:
                    _state = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() > level;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
		}

		/// <summary>
		/// Returns level minus the current level, clamped at zero. With level 30 and a current
		/// level of 25 it gives 5; with a current level of 40 it gives 0.
		/// </summary>
		public int LeftToPassCondition()
		{
			var left = level - Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
			if (left < 0)
			{
				left = 0;
			}
			return left;
		}
	}
}
