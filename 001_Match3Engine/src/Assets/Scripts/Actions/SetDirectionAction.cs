/*
 * Turns the character named characterName to the integer direction through its movement
 * controller, either in Start before finishing immediately, or in ForceFinish.
 */
using CharacterSystem;

namespace Assets.Scripts.Actions {
  public class SetDirectionAction : ScActionBase {
    public string characterName;
    public int direction;
    
    public SetDirectionAction() {
    }

    public override void Start() {
      base.Start();
      RotateCharacter();
      Finish();
    }

    public override void ForceFinish() {
      base.ForceFinish();
      RotateCharacter();
    }
    
    private void RotateCharacter() {
      var characters = MonoSingleton<GameController>.Instance.Characters;
      var character = characters.GetCharacterByName(characterName);
      // Skips the rotation when no character with that name is returned.
      if (character) {
        character.MovementController.SetDirection(direction);
      }
    }
  }
}
