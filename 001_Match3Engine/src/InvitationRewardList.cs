/*
 * Pairs a user count with a RewardsList, both set once in the constructor.
 */
using UnityEngine;

public class InvitationRewardList
{
    public InvitationRewardList(int users, RewardsList rewardsList)
    {
        Users = users;
        RewardsList = rewardsList;
    }

    public int Users { get; private set; }
    public RewardsList RewardsList { get; private set; }
}
