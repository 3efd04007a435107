/*
 * The notifications panel of the garden's main window: it holds the container of the special offers'
 * sale notification and the daily challenge's icon, shown with the time left of the challenge being
 * played (a holiday's challenge with its special icon) and hidden when there is none.
 */
using UnityEngine;

public class UIGameNotificationsPanel : MonoBehaviour
{
	public UISaleNotificationContainer saleNotificationContainer;

	public UIChallengeNotificationElement challengeNotificationElement;

	public void SetChallengeIcon(DailyChallenge challenge)
	{
		UIChallengeNotificationElement element = challengeNotificationElement;
		element.timer.StopUpdater();
		element.gameObject.SetActive(challenge != null);
		if (challenge == null)
		{
			return;
		}
		bool holiday = challenge.Type == DailyChallengeType.Holiday;
		element.defaultIcon.gameObject.SetActive(!holiday);
		element.specialIcon.gameObject.SetActive(holiday);
		UpdateChallengeTime(challenge);
		element.timer.StartUpdater(() => UpdateChallengeTime(challenge), 1f);
	}

	private void UpdateChallengeTime(DailyChallenge challenge)
	{
		int secondsLeft = challenge.GetSecondsLeft();
		challengeNotificationElement.timerText.text = challenge.IsTimedOffer() && secondsLeft > 0 ? TextUtils.SecondsToText(secondsLeft) : TextUtils.GetEmptyTimeText();
	}
}
