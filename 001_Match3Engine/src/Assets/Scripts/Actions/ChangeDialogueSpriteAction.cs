/*
 * Quest action that swaps one sprite on the character dialogue window and completes straight away.
 * Start finds the dialog by name through the dialog manager and passes it the object name, sprite
 * type and sprite name. It then calls Finish in the same call, so no Update is ever needed.
 */
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class ChangeDialogueSpriteAction : ScActionBase 
    {
        [CharacterDialogueName]
        public string dialogueObjectName;

		[CharacterSpriteName]
		public string spriteName;

		public DialogueGameObjectSpriteType spriteType;

		private CharacterDialog _dialogueWindow;

        public override void Start()
        {
            base.Start();

            _dialogueWindow = ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>("CharacterDialog");
            _dialogueWindow.ChangeDialogueSprite(dialogueObjectName, spriteType, spriteName);
            Finish();
        }

        public override void Finish()
        {
            base.Finish();
        }
    }
}
