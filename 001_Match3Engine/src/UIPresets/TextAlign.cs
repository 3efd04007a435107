/*
 * The side of an ad element's preset that its text stands on (WindowAdElementPresetComponent).
 */
namespace UIPresets
{
	public enum TextAlign
	{
		Left,
		Right
	}
}
