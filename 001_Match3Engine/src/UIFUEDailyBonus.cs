/*
 * Rich first-use object for the daily bonus whose handlers for stages 1 to 3 are empty; every
 * stage switch, any index, is reported to analytics as a step.
 */
using UnityEngine;
using DG.Tweening;


public class UIFUEDailyBonus : UIRichFUEObject
{
	public override void SwitchStage (int stageIndex)
	{	
		base.SwitchStage(stageIndex);
		switch (stageIndex) {
			case 1:
				OnSwitchStage1();
				break;
			case 2:
				OnSwitchStage2();
				break;
			case 3:
				OnSwitchStage3();
				break;
		}

		// Reporting is skipped when no analytics controller instance exists.
		if (MonoSingleton<AnalyticsController>.HasInstance)
		{
			MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent("daily_bonus", stageIndex);
		}
	}

	void OnSwitchStage1 ()
	{

	}

	void OnSwitchStage2 ()
	{
		
	}

	void OnSwitchStage3 ()
	{
		
	}

}
