/*
 * Rich first-use object that, on entering stage 0, reads a pet name from its window's parameters
 * and looks that pet up, while a button click moves it to stage 1.
 */
using UnityEngine;
using DG.Tweening;

public class UIFUEDCDogFeed : UIRichFUEObject
{
	public override void SwitchStage (int stageIndex)
	{	
		base.SwitchStage(stageIndex);
		switch (stageIndex) {
			case 0:
				OnSwitchStage0();
				break;
		}
	}

	public void OnSwitchStage0 ()
	{
		string petName = (_fueWindow.FUEParams as DCFUEParams).PetName;
		AnimalCollectionElement element = GameController.Instance.MagicBox.GetPetAnimalByName(petName);
	}

	public void OnButtonClick ()
	{
		SwitchStage(1);
	}
}
