/// <summary>
/// Journal reward kinds: coin tiers use multiples of ten from 10 to 50, and booster tiers use 1 to
/// 5.
/// </summary>
public enum JournalRewardType
{
    None = 0,
    Coins1 = 10,
    Coins2 = 20,
    Coins3 = 30,
    Coins4 = 40,
    Coins5 = 50,
    Booster1 = 1,
    Booster2 = 2,
    Booster3 = 3,
    Booster4 = 4,
    Booster5 = 5
}
