/*
 * Reminder to rate the game. It is suppressed once the player has ever clicked rate; otherwise the
 * shared level-and-attempt rule decides. UpdateReminder advances the counters and saves, and a
 * click opens the RateUs window marked as coming from the popup.
 */
using Assets.Scripts.Core;

public class RateUsReminder : ReminderEventItem
{
	public override bool CheckForReminder()
	{
		var storageController = MonoSingleton<StorageController>.Instance;
		if (storageController.Progress.EverClickRateUs)
			return false;

		var attempts = storageController.Progress.RateUsAttempts;
		var lastLevel = storageController.Progress.LastLevelWithRateUs;
		return CheckForReminder(ref attempts, ref lastLevel);
	}

	public override void UpdateReminder()
	{
		var storageController = MonoSingleton<StorageController>.Instance;
		storageController.Progress.RateUsAttempts++;
		storageController.Progress.LastLevelWithRateUs = storageController.Progress.Match3Level;
		storageController.SaveAll(false);
	}

	public override void OnIconClick()
	{
		UIRateUsPopUp window = UIMainController.Instance.GetWindow<UIRateUsPopUp>("RateUs");
		window.OpenWindow();
		window.SetData(RateUsLocation.FromPopup);
	}
}
