/// <summary>
/// Pairs one reward with an integer weight in public fields.
/// </summary>
public class RewardWithWeight
{
    public BaseReward reward;
    public int weight;
}
