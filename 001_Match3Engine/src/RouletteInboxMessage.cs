/*
 * Inbox entry carrying a roulette id and a count. Its name text is the count, its operation text
 * is pluralized by the count, and clicking it does nothing by itself.
 */
using UnityEngine;

public class RouletteInboxMessage : InboxMessage
{
    string _rouletteId;
    int _count;

    /// <summary>
    /// UIRouletteInboxMessage compares this id with the names of its image objects to pick which
    /// one to show.
    /// </summary>
    public string RouletteId
    {
        get
        {
            return _rouletteId;
        }
    }

    public RouletteInboxMessage(string rouletteId, int count)
    {
        _rouletteId = rouletteId;
        _count = count;
    }

    public override string GetButtonText()
    {
        return Language.Get("LivesInbox.ItemAcceptLabel", "Facebook");
    }

    public override string GetNameText()
    {
        return _count.ToString();
    }

    public override string GetOperationText()
    {
        return LocalizationUtils.GetPluralizedFormat("InboxMessage.Chest","Tournaments", _count);
    }

    public override void OnItemClick() { }
}
