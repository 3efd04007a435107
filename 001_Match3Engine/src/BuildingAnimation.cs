/*
 * The animation a building plays when the player taps it.
 */
using UnityEngine;

public abstract class BuildingAnimation : MonoBehaviour
{
	public abstract void AnimateClick();
}
