/*
 * Rich first-use object with three stages: stage 1 moves the second circle mask onto a locked
 * object's position, stage 2 triggers that object's icon-skin click, and the button jumps to stage
 * 2.
 */
using UnityEngine;
using DG.Tweening;

public class UIFUEDCWin : UIRichFUEObject
{
	public Transform circleMask1;
	public Transform circleMask2;

	private UILockedObject _uiLockedObject;
	/// <summary>
	/// The base switch runs first; indices other than 0 to 2 get only the base behavior.
	/// </summary>
	public override void SwitchStage (int stageIndex)
	{
		base.SwitchStage(stageIndex);
		switch (stageIndex) {
			case 0:
				OnSwitchStage0();
				break;
			case 1:
				OnSwitchStage1();
				break;
			case 2:
				OnSwitchStage2();
				break;
		}
	}

	public void OnSwitchStage0 ()
	{
	}

	public void OnSwitchStage1 ()
	{
		// Stages 1 and 2 do nothing while no locked object is held.
		if (_uiLockedObject != null) {
			circleMask2.position = _uiLockedObject.transform.position;
		}
	}

	public void OnSwitchStage2 ()
	{
		if (_uiLockedObject != null)
		{
			_uiLockedObject.OnIconSkinClick();
		}
	}

	public void OnButtonClick ()
	{
		SwitchStage(2);
	}
}
