/*
 * Rebuilds a pooled container of neighbor items from a supplied sequence. Existing entries are
 * cleared first, and each neighbor is keyed by its Id as a string.
 */
using System.Collections.Generic;
using UnityEngine;

public class UINeighborsContainer : UIContainerWithPool<UINeighbor, Neighbor>
{

    public void UpdateContainer(IEnumerable<Neighbor> list)
    {
        // Clearing before adding replaces the previous neighbor set rather than appending to it.
        ClearAllItems();

        foreach (var t in list)
        {
            Add(t);
        }

        base.UpdateContainer();
    }

    public void ClearAllItems()
    {
        Clear();
    }

    protected override string GetKey(Neighbor origin)
    {
        return origin.Id.ToString();
    }
}
