/// <summary>
/// UI reward kinds, where Lifes is zero and so the default.
/// </summary>
public enum UIRewardType
{
    Lifes,
    Facebook,
    Coins
}
