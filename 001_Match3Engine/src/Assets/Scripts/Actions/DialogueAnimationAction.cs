/*
 * Quest action that plays an animation on a named object in the character dialogue window and
 * keeps running until it ends. Start triggers the animation with the action type and value. Each
 * Update asks the window whether that object is still animating and calls Finish once it is not.
 */
namespace Assets.Scripts.Actions 
{
    public class DialogueAnimationAction : ScActionBase
    {
        [CharacterDialogueName]
        public string dialogueObjectName;

        public DialogueObjectActionType type;

        public string actionValue;

        private CharacterDialog _dialogueWindow;
        public override void Start()
        {
            base.Start();

            _dialogueWindow = ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>("CharacterDialog");
            _dialogueWindow.PlayDialogueAnimation(dialogueObjectName, type, actionValue);
        }
        

        public override void Finish()
        {
            base.Finish();
        }

        public override void Update()
        {
            if (!_dialogueWindow.IsAnimationPlaying(dialogueObjectName))
                Finish();
        }
    }
}
