/*
 * Icon shown while a building's quest runs, filling its bar with the quest's elapsed share.
 */
using Assets.Scripts.Quests;
using UnityEngine;
using UnityEngine.UI;

public class UIBuildingIconBuildingState : UIBuildingIconBase
{
	public Image progressBarImage;

	public float minValue = 0.05f;

	protected override void UpdateState()
	{
		base.UpdateState();
		Quest parent = _parent.Parent;
		if (parent == null || progressBarImage == null)
		{
			return;
		}
		// Example: 30 of 120 remaining gives 1 - 0.25 = 0.75; a fresh quest gives 0, which is
		// raised to minValue so the bar never looks empty.
		float f = 1f - (float)parent.GetRemainingTime() / (float)parent.DurationTotal;
		progressBarImage.fillAmount = Mathf.Clamp(f, minValue, 1f);
	}

	public override BuildingIconType GetIconType()
	{
		return BuildingIconType.BuildingState;
	}
}
