/// <summary>
/// Post-level reminder type that adds no members of its own.
/// </summary>
public class DailyChallengeReminder : PostLevelReminder
{
}
