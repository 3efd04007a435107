/*
 * Reminder to follow the game. It is suppressed for good once the player has ever clicked follow;
 * otherwise the shared level-and-attempt rule decides. UpdateReminder bumps the attempt count,
 * stamps the current level and saves, and a click opens the FollowUs window.
 */
using Assets.Scripts.Core;
using Assets.Scripts.UI.Popups.FollowUsPopUp;

public class FollowUsReminder : ReminderEventItem
{
    public override bool CheckForReminder()
    {
        var storageController = MonoSingleton<StorageController>.Instance;
        if (storageController.Progress.EverClickFollowUs)
            return false;

        int attempts = storageController.Progress.FollowUsAttempts;
        int lastLevel = storageController.Progress.LastLevelWithFollowUs;
        return CheckForReminder(ref attempts, ref lastLevel);
    }

    public override void UpdateReminder()
    {
        var storageController = MonoSingleton<StorageController>.Instance;
        storageController.Progress.FollowUsAttempts++;
        storageController.Progress.LastLevelWithFollowUs = storageController.Progress.Match3Level;
        storageController.SaveAll(false);
    }

    public override void OnIconClick()
    {
        UIMainController.Instance.GetWindow<UIFollowUsPopUp>("FollowUs").OpenWindow();
    }
}
