/*
 * Lists roulette items and looks them up by position or by asset name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "RouletteItemsCollection", menuName = "Scriptable Objects/Roulette Items Collection")]
public class RouletteItemsCollection : ScriptableObject
{
    [SerializeField] private List<RouletteItem> _items;
    
    private Dictionary<string, RouletteItem> _dict;

    public RouletteItem GetItemByIndex(int index)
    {
        return _items[index];
    }
    
    public RouletteItem GetItemById(string id)
    {
        if (_dict == null)
        {
            // The lookup is built on the first call and never rebuilt. Two items with the same
            // name make ToDictionary throw, and an unknown id throws KeyNotFoundException.
            _dict = _items.ToDictionary(x => x.name, y => y);
        }

        return _dict[id];
    }
}
