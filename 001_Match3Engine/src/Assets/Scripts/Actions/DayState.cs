/*
 * Day phases with implicit values, so evening is zero and the default.
 */
namespace Assets.Scripts.Actions
{
	public enum DayState
	{
		evening,
		night,
		morning,
		forceNight,
		nightToEvening
	}
}
