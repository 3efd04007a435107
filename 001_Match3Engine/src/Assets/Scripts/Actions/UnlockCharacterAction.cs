/*
 * Scene action that looks up a pet by name in the magic box, unlocks it and creates its character,
 * then finishes in the same call.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class UnlockCharacterAction : ScActionBase
    {
        public string unlockObjName;

        public override void Start()
        {
            base.Start();

            UnlockCharacter();
            Finish();
        }

        private void UnlockCharacter()
        {
            var petItem = GameController.Instance.MagicBox.GetPetAnimalByName(unlockObjName);

            // An unmatched name is skipped silently, and the action still finishes.
            if (petItem != null)
            {
                GameController.Instance.MyPets.UnlockPetAndCreateCharacter(petItem, false);
            }
        }
    }
}
