/*
 * The quests' moments of the tutorial: a quest's start is the start step of its node in the steps
 * sequence.
 */

public partial class TutorialStepsAnalytics
{
	public void OnQuestStarted(string questId)
	{
		QuestTutorialStepsNode node = _sequence != null ? _sequence.GetNode<QuestTutorialStepsNode>(x => x.QuestId == questId) : null;
		if (node == null)
		{
			return;
		}
		int step = node.GetStepForStart();
		TrackStep(node, step, step - node.MinStep, questId);
	}
}
