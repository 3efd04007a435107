/*
 * The stages of the tutorial's custom steps (TutorialStepsAnalytics.OnCustomEvent), numbered in the
 * order that the game reaches them: a completed chapter's reward popup is set up for its chapter,
 * with its share button, then closed.
 */
public static class TutorialStepEvent
{
	public static class ChapterComplete
	{
		public const int Share = 0;

		public const int CompleteShow = 1;
	}
}
