/// <summary>
/// After the base stage switch runs, stage 1 and stage 2 each call their own hook, and any other
/// index gets only the base behaviour.
/// </summary>
public class IndependenceDayFUE : UIRichFUEObject
{
	public override void SwitchStage(int stageIndex)
	{
		base.SwitchStage(stageIndex);
		switch (stageIndex)
		{
			case 1:
				OnSwitchStage1();
				break;
			case 2:
				OnSwitchStage2();
				break;
		}
	}

	public void OnSwitchStage1(int buildingIndex = 0)
	{
	}

	private void OnSwitchStage2()
	{
	}
}
