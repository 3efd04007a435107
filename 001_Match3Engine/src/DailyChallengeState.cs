/*
 * A daily challenge's state as its history keeps it (saved as its number): not begun, being played,
 * completed or failed.
 */
public enum DailyChallengeState
{
	None,
	Progress,
	Completed,
	Failed
}
