/*
 * The layers of the UI canvas, from the bottom up: a window is drawn over every window of a lower
 * layer. Windows whose class names no layer (UIWindowAttribute) are in MiddleWindow.
 */
public enum UILayer
{
	LowerWindow,
	MiddleWindow,
	UpperWindow,
	FUEAnimationType
}
