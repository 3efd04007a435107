/*
 * Adds a number label to the inbox row, filled with the plus-prefixed count when Origin is an
 * InfLivesInboxMessage.
 */
using UnityEngine;
using TMPro;

public class UIInfLivesInboxMessage : UIInboxMessage
{
    [SerializeField]
    TMP_Text _numberText;

    protected override void OnOriginSet()
	{
		base.OnOriginSet ();
        var infLivesInboxMessage = Origin as InfLivesInboxMessage;
        if (infLivesInboxMessage != null)
        {
            _numberText.text = infLivesInboxMessage.GetNumberText();
        }
	}
}
