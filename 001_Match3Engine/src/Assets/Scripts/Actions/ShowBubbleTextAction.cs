/*
 * A story action: a character says its lines in the dialogue bubble over it (the garden's main
 * window's bubble, UIDialogueBubble), one after the other, each its key's text of the dialogues'
 * sheet for its duration; after the last it finishes. With no such character it finishes at once.
 * While a cutscene's character dialog is open, the lines show in that dialog, under the character's name.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ShowBubbleTextAction : ScActionBase
	{
		public string characterName = "Alice";

		public BubbleStruct bubble;

		public int priority;

		public BubblePlacement placement;

		private int _index;

		private float _nextAt;

		public override void Start()
		{
			base.Start();
			_index = -1;
			ShowNext();
		}

		public override void Update()
		{
			if (CurrentState == State.Running && Time.time >= _nextAt)
			{
				ShowNext();
			}
		}

		private void ShowNext()
		{
			_index++;
			IDialogManager dialogs = ManagerLocator.Get<IDialogManager>();
			if (dialogs.IsDialogueOpened(UIConstants.DIALOG_CHARACTER_DIALOGUE) && bubble.bubbleTexts != null && _index < bubble.bubbleTexts.Count)
			{
				CharacterDialog dialog = dialogs.GetDialog<CharacterDialog>(UIConstants.DIALOG_CHARACTER_DIALOGUE);
				dialog.ShowDialoguePanel();
				dialog.ShowDialogText(characterName, bubble.bubbleTexts[_index].key);
				_nextAt = Time.time + bubble.bubbleTexts[_index].duration;
				return;
			}
			var character = GameController.Instance.Characters.GetCharacterByName(characterName);
			if (character == null || bubble.bubbleTexts == null || _index >= bubble.bubbleTexts.Count)
			{
				Finish();
				return;
			}
			BubbleStructContent line = bubble.bubbleTexts[_index];
			UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").dialogueBubble
				.Show(character, Language.Get(line.key, "Dialogues"), priority, placement, _index == 0);
			_nextAt = Time.time + line.duration;
		}
	}
}
