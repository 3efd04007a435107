/*
 * Continue switches to the "TasksForLevelAdvanced" window; Close tells the "GameUI" window to show
 * its default panel.
 */
using UnityEngine;


[UIWindow("NotEnoughKeysOnLevel", false, UILayer.MiddleWindow)]
public class UINotEnoughKeysWindow : UIBaseWindow 
{
	public void SetData(int levelNum)
	{
	}
		
	public void ButtonContinueAction()
	{
		SwitchWindow("TasksForLevelAdvanced");
	}

	public void ButtonCloseAction()
	{
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowDefaultPanel();
	}
}
