/*
 * Looks up a popup by name in the serialized list and returns its source cast to the requested
 * window type, along with the list index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/References/PopupDatabase")]
public class PopupDatabase : ScriptableObject
{
    [Expanded(true)]
    public List<ReferenceSO.ReferenceWindow> popups;

    public T GetWindow<T>(string name, out int index) where T : UIBaseWindow
    {
        // Null entries are skipped, and the first name match wins. If nothing matches, FindIndex
        // leaves index at -1.
        index = popups.FindIndex(x => x != null && x.name == name);

        if (index != -1)
            return popups[index].GetSource() as T;
        
        return null;
    }
}
