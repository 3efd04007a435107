/// <summary>
/// Streak popup that adds nothing to UIStreakPopup's behavior.
/// </summary>
public class UIStreakMatch3Popup : UIStreakPopup
{
}
