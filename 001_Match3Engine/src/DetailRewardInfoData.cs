/*
 * The settings of a reward's tooltip (DetailRewardDialog) that an event hands it with the rewards
 * (Patrick's gifts); the tooltip reads none of them yet.
 */
using System;

[Serializable]
public class DetailRewardInfoData
{
}
