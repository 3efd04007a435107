/*
 * Inbox entry holding a count. It shows the count as a plus-prefixed number, uses the localized
 * accept label for its button and a text pluralized by the count for its operation, and has no
 * name or click action.
 */
using UnityEngine;

public class InfLivesInboxMessage : InboxMessage
{
    int _count;

    public InfLivesInboxMessage(int count)
    {
        _count = count;
    }

    public int GetCount()
    {
        return _count;
    }

    public string GetNumberText()
    {
        // A count of 3 gives "+3", and a count of 0 gives "+0".
        return "+"+_count;
    }

    public override string GetButtonText()
    {
        return Language.Get ("LivesInbox.ItemAcceptLabel", "Facebook");
    }

    public override string GetNameText()
    {
        // Null name; the UI row for this entry shows the number label instead.
        return null;
    }
    public override string GetOperationText()
    {
        return LocalizationUtils.GetPluralizedFormat("InboxMessage.InfLives", "Tournaments",_count);
    }

    public override string GetPictureURL()
    {
        return base.GetPictureURL();
    }

    public override void OnItemClick()
    {
        
    }
}
