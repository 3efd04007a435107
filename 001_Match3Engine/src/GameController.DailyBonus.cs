/*
 * GameController's daily bonus (DailyBonusController): made at the start as one of its units.
 */
public partial class GameController
{
	public DailyBonusController DailyBonus { get; private set; }

	partial void CreateDailyBonus()
	{
		DailyBonus = new DailyBonusController();
		_units.Add(DailyBonus);
	}
}
