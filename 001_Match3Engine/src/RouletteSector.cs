/*
 * One prize sector holding its rewards, weight and configured index.
 */
using System.Linq;

public class RouletteSector
{
    private RewardsList _rewardList;
    private int _weight;

    public RouletteSector(RouletteSectorData rsd, int index)
    {
        _rewardList = new RewardsList(rsd.rewardsData);
        _weight = rsd.weight;
        Index = rsd.index;
    }

    public int Index { get; private set; }
    
    public int GetActualWeight(string id, SavesData savesData) {
        var used = savesData.Roulette.SpinsUsed(id);
        // The weight is zero until this roulette has at least one used spin. It is also zero when
        // any reward cannot come from the roulette, which drops the sector from Spin.
        var result = used <= 0 ? 0 : _weight;
        if (result > 0) {
            if (_rewardList.Rewards.Any(x => !x.IsReceivableFromRoulette())) {
                return 0;
            }
        }
        return result;
    }
    
    public RewardsList GetRewardList()
    {
	    return _rewardList;
    }
}
