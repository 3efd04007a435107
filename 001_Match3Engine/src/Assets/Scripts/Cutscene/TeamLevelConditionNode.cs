/*
 * On Update, compares the current team's Level with level using CompareType and keeps the result
 * for GetState.
 */
using System;
using GameManager;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Teams")]
	public class TeamLevelConditionNode : ConditionNode
	{
		public int level;
		public CompareOperator CompareType;

		public override void Update()
		{
			// Without a team the state is false for every operator, so even a Less check fails for
			// a player who has no team.
			if (Managers.TeamsController.CurrentTeam == null)
			{
				_state = false;
				return;
			}
			
			var curLevel = Managers.TeamsController.CurrentTeam.Level;
            
            switch (CompareType) {
			    case CompareOperator.Equal:
				    _state = curLevel == level;
				    break;
			    case CompareOperator.GreaterOrEqual:
				    _state = curLevel >= level;
				    break;
			    case CompareOperator.Less:
				    _state = curLevel < level;
				    break;
			    case CompareOperator.Greater:
				    _state = curLevel > level;
				    break;
			    default:
				    throw new ArgumentOutOfRangeException();
		    }
		}
	}
}
