/*
 * Player progress bit flags, one bit per milestone or pending state, that combine with bitwise OR;
 * for example, Match3LevelStarted | EverLoginToFacebook equals 1 + 64 = 65. Each new flag needs an
 * unused bit so earlier combinations keep their meaning.
 */
using UnityEngine;

public enum ProgressFlags
{
    None =                      0,
    Match3LevelStarted =        1 << 0,
    InfM3LevelCompleted =       1 << 1,
    WaitingForNextHeart =       1 << 2,
    UsedMessegesEver =          1 << 3,
    GetRewardForUpdate =        1 << 4,
    UpdRewardRecieved =         1 << 5,
    EverLoginToFacebook =       1 << 6,
    EverClickFollowUs =         1 << 7,
    EverClickRateUs =           1 << 8,
    FbRewardReceived =          1 << 9,
    InvitingFriendConnected =   1 << 10,
    WaitingForNextEnergy =      1 << 11,
    IslandComicsWasShow =       1 << 12
}
