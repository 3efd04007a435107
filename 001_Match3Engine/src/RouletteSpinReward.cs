
/// <summary>
/// Receiving calls AddFreeSpin once for RouletteId with the receive source type. Both analytics
/// names are "roulette_" plus the id, so id daily gives roulette_daily.
/// </summary>
public class RouletteSpinReward : BaseReward
{
    public string RouletteId { get; private set; }

    public RouletteSpinReward(string pRouletteId, int amount) : base(amount, RewardType.RouletteSpin)
    {
        RouletteId = pRouletteId;
    }
    
    public override string GetUIPrefabName()
    {
        return "RouletteSpin_" + RouletteId;
    }

    public override void ReceiveReward(RecieveRewardData recieveData = default)
    {
        MonoSingleton<GameController>.Instance.Roulette.AddFreeSpin(RouletteId, recieveData.type);
    }

    public override string GetAnalyticsName()
    {
        return $"roulette_{RouletteId}";
    }

    public override string GetFullAnalyticsName()
    {
        return GetAnalyticsName();
    }
}
