/// <summary>
/// Building icon variant that only reports the WaitingForButton type.
/// </summary>
public class UIBuildingIconWaitingForButtonState : UIBuildingIconBase
{
	public override BuildingIconType GetIconType()
	{
		return BuildingIconType.WaitingForButton;
	}
}
