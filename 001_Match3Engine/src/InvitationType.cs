/// <summary>
/// Places an invitation can come from, used by analytics.
/// </summary>
public enum InvitationType
{
    MainScene,
    ReminderBetweenLevels,
    Reward,
    ReminderLivesPopup
}
