/*
 * GameController's daily bonus (DailyBonusController): made at the start as one of its units and told
 * of each scene loaded. It hears the game server's time (each check) and, in the garden, the first start
 * of a day opens the bonus's popup (DailyBonusDialog) with the day's reward.
 */
public partial class GameController
{
	public DailyBonusController DailyBonus { get; private set; }

	partial void CreateDailyBonus()
	{
		DailyBonus = new DailyBonusController();
		_units.Add(DailyBonus);
		EventManager.Instance.AddHandler(DailyBonus);
	}

	partial void OnDailyBonusLevelChanged(string levelName)
	{
		DailyBonus.OnLevelChanged(levelName);
		if (GameConstants.GARDEN_SCENE.Equals(levelName))
		{
			AddActionOnGardenLoad(DailyBonus.TryShowDialog);
		}
	}
}
