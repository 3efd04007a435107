/// <summary>
/// Holds a level id, currency and booster arrays, and a friends count.
/// </summary>
public class UserBalance
{
	public int levelId;
	public int[] currencies;
	public int[] boosters;
	public int friendsAmount;

	const int MAX_CURRENCY_INDEX = 4;

	public UserBalance(SavesData savesData)
	{
	}
}
