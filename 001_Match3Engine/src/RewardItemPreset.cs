/// <summary>
/// Display preset of a reward item: active or locked.
/// </summary>
public enum RewardItemPreset
{
    Active,
    Locked
}
