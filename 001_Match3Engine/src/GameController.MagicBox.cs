/*
 * GameController's magic box part: the shop catalogue (MagicBox), made at the start.
 */
public partial class GameController
{
	public MagicBoxController MagicBox { get; private set; }

	partial void CreateMagicBoxParts()
	{
		MagicBox = new MagicBoxController();
	}
}
