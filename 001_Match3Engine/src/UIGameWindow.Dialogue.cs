/*
 * The garden's main window's dialogue bubble, over the characters that speak, which the
 * character dialog hands on (CharacterDialog.DialogueBubble).
 */
public partial class UIGameWindow
{
	public UIDialogueBubble dialogueBubble;
}
