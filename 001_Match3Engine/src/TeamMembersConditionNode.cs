/*
 * On Update, compares the current team's member count with a target and keeps the result for
 * GetState; a player without a team always fails.
 */
using System;
using Assets.Scripts.Cutscene;
using GameManager;

[Serializable]
[NodeGroup("Teams")]
public class TeamMembersConditionNode : ConditionNode
{
	public int memberCount;
	public int memberCountCheatMode;
	public CompareOperator Compare;

	public override void Update()
	{
		var teamNotNull = Managers.TeamsController.CurrentTeam != null;
		if (!teamNotNull)
		{
			_state = false;
			return;
		}

		var curMembersCount = Managers.TeamsController.CurrentTeam.MembersCount;
		// Cheat mode in the general settings swaps in memberCountCheatMode. With memberCount 10,
		// memberCountCheatMode 2, GreaterOrEqual and 3 members, the check passes in cheat mode and
		// fails otherwise.
		var targetMemberCount = ResourceManager.GetGeneralSettings().CheatMode
			? memberCountCheatMode
			: memberCount;

		switch (Compare)
		{
			case CompareOperator.Equal:
				_state = curMembersCount == targetMemberCount;
				break;
			case CompareOperator.GreaterOrEqual:
				_state = _state = curMembersCount >= targetMemberCount;
				break;
			case CompareOperator.Less:
				_state = _state = curMembersCount < targetMemberCount;
				break;
			case CompareOperator.Greater:
				_state = _state = curMembersCount > targetMemberCount;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}
}
