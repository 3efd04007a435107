/*
 * The one reel show's part in a match-3 level: a level won while the event runs ends with a spin of
 * the event's slot machine (OneReelShowEventItem.PrepareReelMachine); the level's end waits until the
 * machine is done with (isFinished).
 */
using System.Collections;

public class OneReelShowTaskLogic : Match3TaskLogicEventPart
{
	public bool isFinished = true;

	public override void OnInit()
	{
	}

	public override IEnumerator FinishLevel()
	{
		if (!IsEnabled())
		{
			yield break;
		}
		isFinished = false;
		((OneReelShowEventItem)EventItem).PrepareReelMachine();
		while (!isFinished)
		{
			yield return null;
		}
	}
}
