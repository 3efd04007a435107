/*
 * Base UI row for an InboxMessage. It fills the operation and button texts when Origin is set, and
 * on click it uses the ItemClick callback if set, otherwise OnItemClick.
 */
using TMPro;
using UnityEngine;

public class UIInboxMessage : UIObject<InboxMessage>
{
	public TMP_Text OperationTextElement;
	public TMP_Text ButtonText;

	protected override void OnOriginSet()
	{
		OperationTextElement.text = Origin.GetOperationText();
		ButtonText.text = Origin.GetButtonText();
	}

	public void OnButtonClick()
	{
		if (Origin.ItemClick != null)
		{
			Origin.ItemClick(Origin);
		}
		else
		{
			Origin.OnItemClick();
		}

	}
}
