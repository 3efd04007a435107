/// <summary>
/// Data record of a reward: id, category, source type ids and amount.
/// </summary>
public class RewardParams
{
	public string rewardId;
	public string category;
	public string sourceTypeId;
	public string levelSourceTypeId;
	public int amount;
}
