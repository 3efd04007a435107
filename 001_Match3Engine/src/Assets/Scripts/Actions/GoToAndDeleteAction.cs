/*
 * A walk that ends with the character leaving the garden: the character goes to its target as in a
 * GoToAction and, arrived, is taken out of the scene; a passer's leaving is told to the passers'
 * controller, which sends it out again after its delay.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class GoToAndDeleteAction : GoToAction
    {
        public override void Finish()
        {
            base.Finish();
            var character = GameController.Instance.Characters.GetCharacterByName(characterName);
            if (character == null)
            {
                return;
            }
            if (character.CharacterAI != null && character.CharacterAI.isOutsideCharacter)
            {
                MonoSingleton<PassersController>.Instance.OnRemoveOutsideCharacter(character);
            }
            Object.Destroy(character.gameObject);
        }
    }
}
