/*
 * Outcome of fetching a push notification reward: success, or one of three failure cases.
 */
using UnityEngine;

public enum PNGetRewardResult
{
    Success,
    RewardNotFound,
    ConnectionError,
    TokenIsEmpty
}
