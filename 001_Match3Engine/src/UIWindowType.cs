/*
 * Names of windows asked for through UIMainController.GetWindow by their type's name.
 */
public enum UIWindowType
{
	GameUI,
	ChallengeProgressPopup
}
