/// <summary>
/// Display preset of a reward item: open (unlocked) or closed (locked).
/// </summary>
public enum RewardItemPreset
{
    Open,
    Close
}
