/// <summary>
/// Times of day, where Day is zero and therefore the default.
/// </summary>
public enum TimeOfDay
{
    Day,
    Night,
    Morning,
    Evening
}
