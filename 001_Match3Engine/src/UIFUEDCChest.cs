/*
 * Tutorial step for the daily challenge chest, driven by stage index. Stage 0 runs an update
 * action that keeps a circle mask over the game window's magic box button. Stage 1, also reached
 * by clicking the icon, sets the daily challenge FUE step to ClosedChestPopUp and stops the update
 * action.
 */
using UnityEngine;
using static DailyChallengeSystem;

public class UIFUEDCChest : UIRichFUEObject
{
	public Transform circleMask;

	UIGameWindow gameUI;

	public override void OnOpen(UIGameFUEWindow fueWindow)
	{
		base.OnOpen(fueWindow);
		gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
	}

	public override void SwitchStage(int stageIndex)
	{
		base.SwitchStage(stageIndex);

		switch (stageIndex)
		{
			case 0:
				OnSwitchStage0();
				break;
			case 1:
				OnSwitchStage1();
				break;
		}
	}

	public void OnSwitchStage0()
	{
		// Fetched again here, so stage 0 holds a current window reference even if OnOpen ran
		// earlier or not at all.
		gameUI = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		SetUpdateAction(FUEUpdate, true);
	}

	public void OnSwitchStage1()
	{
		GameController.Instance.DailyChallenges.ChangeFUEStep(FUEsStep.ClosedChestPopUp);
		BreakUpdateAction();
	}

	public void FUEUpdate()
	{
		// The mask follows only while the window is opening or active; otherwise it keeps its last
		// position.
		if (gameUI.MagicBoxButton != null)
		{
			if (gameUI.CurrentState == UIBaseWindow.WindowState.OpenAnimation ||
				gameUI.CurrentState == UIBaseWindow.WindowState.Active)
			{
				circleMask.position = gameUI.MagicBoxButton.transform.position;
			}
		}
	}

	public void OnIconClick()
	{
		SwitchStage(1);
	}

	/// <summary>
	/// Closes the FUE window and sets the same step as stage 1.
	/// </summary>
	public void CloseFUE()
	{
		_fueWindow.CloseWindow();
		GameController.Instance.DailyChallenges.ChangeFUEStep(FUEsStep.ClosedChestPopUp);
	}
}
