/*
 * The player's resources as the tutorial hands them out (GameController.GameResources): the
 * hammer step gives a hammer for free, so the player can try it.
 */
public class GameResources
{
	public void AddFreeHammer()
	{
		GameController.Instance.AddBooster(BoosterType.Hammer, 1);
	}
}
