/*
 * Rebinds the animator of the character found by CharacterName, skipping a missing character, then
 * finishes immediately within Start.
 */
using CharacterSystem;
using UnityEngine;

public class RebindAnimatorAction : ScActionBase
{
   public string CharacterName;
   
   public RebindAnimatorAction()
   {
   }

   public override void Start()
   {
      base.Start();

      var character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(CharacterName);
      if (character != null)
      {
         character.AnimController.Rebind();
      }

      Finish();
   }
}
