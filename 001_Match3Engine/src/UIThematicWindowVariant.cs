/*
 * A serializable pairing of a skin name with its window prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class UIThematicWindowVariant
{
    public string name;
    public UIBaseWindow window;

    public UIThematicWindowVariant()
    {
    }
}
