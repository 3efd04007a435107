/*
 * GameController's daily bonus (DailyBonusController): made at the start as one of its units and told
 * of each scene loaded.
 */
public partial class GameController
{
	public DailyBonusController DailyBonus { get; private set; }

	partial void CreateDailyBonus()
	{
		DailyBonus = new DailyBonusController();
		_units.Add(DailyBonus);
	}

	partial void OnDailyBonusLevelChanged(string levelName)
	{
		DailyBonus.OnLevelChanged(levelName);
	}
}
