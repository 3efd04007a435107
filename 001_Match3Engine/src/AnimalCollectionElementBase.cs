/*
 * Shop element base for animals. It resolves its character by element name and moves the main
 * camera toward a target. The target is the character when dressed, otherwise the start position
 * read through a cast to AnimalCollectionElement. An optional callback runs once the camera stops
 * moving.
 */
using System;
using CharacterSystem;
using UnityEngine;

public abstract class AnimalCollectionElementBase : ShopElement
{
	public BaseCharacter Character
	{
		get
		{
			// The lookup runs on every access, so each use of Character searches the character
			// list again.
			return MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(base.ElementName);
		}
	}

	protected AnimalCollectionElementBase(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}

	protected override void FocusOnTarget(Action targetReachedCallback = null)
	{
		Vector3 targetPosition = ShopElement.CalcTargetPosition(GetTargetPosition());
		CameraController mainCamera = MonoSingleton<GameController>.Instance.GetMainCamera();
		mainCamera.MoveCameraByTargetPosition(targetPosition, mainCamera.defaultLerpValue);
		if (targetReachedCallback != null)
		{
			// The callback waits on a yield instruction built from the camera, so it fires only
			// after the camera stops moving toward the target.
			InvokeHelper.Invoke(targetReachedCallback, new CameraIsMovingToTargetYieldInstruction(mainCamera));
		}
	}

	protected override Vector3 GetTargetPosition()
	{
		if (IsDress())
		{
			return ((Component)Character).transform.position;
		}
		return ((AnimalCollectionElement)this).StartPosition;
	}
}
