/*
 * GameController's FUE part: the garden's first-time tutorials (FUE), made at the start.
 */
public partial class GameController
{
	public GameFUEController FUE { get; private set; }

	partial void CreateFUEParts()
	{
		FUE = new GameFUEController();
	}
}
