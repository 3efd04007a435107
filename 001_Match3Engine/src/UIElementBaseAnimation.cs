/*
 * Base of the animations that show and hide a part of a window or of the HUD (a panel, a button, a
 * bubble). isElementShown tells whether it was last shown or hidden. The mode tells how: Default
 * animates from where it is, Force plays the whole animation over, Immediate sets it at once.
 */
using UnityEngine;

public abstract class UIElementBaseAnimation : MonoBehaviour
{
	public bool isElementShown;

	public virtual void ShowElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		isElementShown = true;
	}

	public virtual void HideElement(UIAnimationMode mode = UIAnimationMode.Default)
	{
		isElementShown = false;
	}

	public abstract bool IsAnimationPlaying();
}
