/*
 * On Update, passes when the player belongs to a team, or when the player has no team if Invert is
 * set.
 */
using System;
using Assets.Scripts.Cutscene;
using GameManager;

[Serializable]
[NodeGroup("Teams")]
public class UserHasTeamConditionNode : ConditionNode
{
	public bool Invert;
	public override void Update()
	{
		var rawValue = Managers.TeamsController.CurrentTeam != null;
		_state = Invert ? !rawValue : rawValue;
	}
}
