/*
 * Shows the progress of a reward-for-N-levels event and hands the button press back to that event
 * part.
 */
using TMPro;
using Match3Engine;
using UnityEngine;

public class UINLevelsCompletedWindow : UISpecialEventWindow
{
	[SerializeField]
	private TMP_Text _descriptionTextElement;
	
	[SerializeField]
	private TMP_Text _statusTextElement;
	
	[SerializeField]
	private string _descriptionTextKey;

	public override void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        base.OpenWindow(specialEvent);

        var part = specialEvent.GetPart<RewardForNLevelsPart>();
        if (part != null)
        {
            // Pluralized description keyed on the level count, and a status of progress over
            // count; 3 of 10 levels reads "3/10".
            _descriptionTextElement.text = LocalizationUtils.GetPluralizedFormat(_descriptionTextKey, "Common", part.levelCount);
            _statusTextElement.text = string.Format("{0}/{1}", part.Progress, part.levelCount);
        }
    }

    public void OnButtonClick()
    {
        CloseWindow();
        // The window closes before the part acts; with no part, the press only closes the window.
        var part = _specialEvent.GetPart<RewardForNLevelsPart>();
        if(part != null)
        {
            part.OnPopupAction();
        }
    }
}
