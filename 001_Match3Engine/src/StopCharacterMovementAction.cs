/*
 * Scene action that stops one named character's movement controller and finishes right away.
 */
using UnityEngine;
using CharacterSystem;

public class StopCharacterMovementAction : ScActionBase
{
    public string CharacterName = "Alice";

    public override void Start()
    {
        base.Start();
        BaseCharacter character = GameController.Instance.Characters.GetCharacterByName(CharacterName);
        if (character != null && character.MovementController != null)
        {
            character.MovementController.Stop();
        }
        else if(ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogErrorFormat("StopCharacterMovementAction: Character or MainCharacterAI or idleName  is null. {0}", CharacterName);
        }
        Finish();
    }

}
