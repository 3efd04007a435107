/*
 * Action that tells the characters controller to stop all movement, then finishes.
 */
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;

public class StopAllCharactersMovementAction : ScActionBase
{
	public override void Start()
	{
		base.Start();
        GameController.Instance.Characters.StopAllCharactersMovement();
		Finish();
    }
}
