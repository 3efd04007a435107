/*
 * Plays soundName through the PlaySoundFromQuestNode component of the character found by name,
 * defaulting to Alice, and finishes at once; ForceFinish also plays the sound.
 */
using CharacterSystem;
using UnityEngine;

namespace Assets.Scripts.Actions {
  public class PlaySoundAction : ScActionBase {

    public string soundName;
    public string characterName = "Alice";

    public PlaySoundAction() {
    }

    public override void Start() {
      base.Start();
      PlaySound();
      Finish();
    }

    public override void ForceFinish() {
      base.ForceFinish();
      PlaySound();
    }

    public void PlaySound() {
      BaseCharacter character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(characterName);
      // A missing character or component makes the call do nothing.
      if(character != null) {
        PlaySoundFromQuestNode soundComponent = character.GetComponent<PlaySoundFromQuestNode>();
        if(soundComponent != null) {
          soundComponent.PlaySound(soundName);
        }
      }
    }
  }
}
