/// <summary>
/// Fixed currency ids; Unknown is 0, 5 is unused, and 7 is listed before 6.
/// </summary>
public enum CrossCurrency
{
    Unknown         = 0,
    Frendies        = 1,
    SilverKeys      = 2,
    Coins           = 3,
    Keys            = 4,

    Christmas        = 7,
    ThanksgivingDay = 6
}
