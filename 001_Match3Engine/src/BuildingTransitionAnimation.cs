/*
 * Base for scene components that each describe one building transition and decide through
 * ShouldPlay whether they match a given change.
 */
using System;
using UnityEngine;

public abstract class BuildingTransitionAnimation : MonoBehaviour
{
	public BuildingTransitionType targetType;
	public Building.State targetState;
	public string targetSkinName;
	public string targetPrevSkinName;

	/// <summary>
	/// Type and state must match exactly; each skin name filters only when it is set, so an empty
	/// one matches any skin.
	/// </summary>
	public bool ShouldPlay(BuildingTransitionType type, Building.State newState, string newSkinName, string prevSkinName)
	{
		if (targetType != type)
		{
			return false;
		}

		if (targetState != newState)
		{
			return false;
		}

		if (!string.IsNullOrEmpty(targetPrevSkinName) &&
		    !targetPrevSkinName.Equals(prevSkinName))
		{
			return false;
		}

		if (!string.IsNullOrEmpty(targetSkinName) && !targetSkinName.Equals(newSkinName))
		{
			return false;
		}

		return true;
	}

	public abstract void PlayAnimation();

	/// <summary>
	/// How long the animation plays; one that sets its objects at once takes no time.
	/// </summary>
	public virtual float Duration
	{
		get { return 0f; }
	}

}
