/*
 * Reminder to sign in to the social friends platform. It is skipped when the player is already
 * logged in or runs on WebGL; otherwise the shared level-and-attempt rule decides, using counters
 * from saved progress. UpdateReminder records the shown reminder and saves.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class FacebookSignInReminder : ReminderEventItem
{
    public override bool CheckForReminder()
    {
        if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
            return false;
        if (Application.platform == RuntimePlatform.WebGLPlayer)
            return false;
        var gameSettings = ResourceManager.GetGameSettings();
        var storageController = MonoSingleton<StorageController>.Instance;
        int attempts = storageController.Progress.FacebookReminderAttemtsCount;
        int lastLevel = storageController.Progress.LastLevelWithFacebookReminder;

        // The counters are passed as local copies, so UpdateReminder is what stores them.
        return CheckForReminder(ref attempts, ref lastLevel);
    }

    public override void UpdateReminder()
    {
        var storageController = MonoSingleton<StorageController>.Instance;
        storageController.Progress.LastLevelWithFacebookReminder = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
        storageController.Progress.FacebookReminderAttemtsCount++;
        storageController.SaveAll(false);
    }

    public override void OnIconClick()
    {
        // The callback is empty, so the dialog result is ignored.
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(
            "FacebookSignInDialog",
            res => { }
        );
    }
}
