/*
 * Fills a pooled container with life request items from a given list. The container is cleared on
 * every update, and each created item is linked back to this container.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class UILivesInboxContainer : UIContainerWithPool<UIRequestItem, RequestInfo>
{
    protected override string GetKey(RequestInfo origin)
    {
        // The key is the request's hash code as text, so two requests with equal hash codes get
        // the same key.
        return origin.GetHashCode().ToString();
    }

    public void UpdateContainer(List<RequestInfo> list)
    {
        // Clearing first means items from an earlier call are not kept alongside the new list.
        Clear();

        foreach (var t in list)
        {
            Add(t);
        }

        base.UpdateContainer();
    }

    public void ClearContainer()
    {
        Clear();
    }

    protected override UIRequestItem Add(RequestInfo origin, bool spamToSpecialRoot = false)
    {
        var uIRequestItem =  base.Add(origin);
        // Gives each created item a back reference to this inbox container.
        uIRequestItem.InboxContainer = this;
        return uIRequestItem;
    }
}
