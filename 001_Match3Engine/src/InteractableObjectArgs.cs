/*
 * Event argument types for interactions: a base type holds the source GameObject, set once in the
 * constructor, and settable pointer data, and two subclasses add a click duration or a press
 * duration.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InteractArgs
{
    public GameObject Source { get; private set; }
    public PointerEventData PointerData { get; set; }

    public InteractArgs(GameObject source)
    {
        Source = source;
    }
}

public class InteractClickArgs : InteractArgs
{
    public float ClickDuration { get; set; }

    public InteractClickArgs(GameObject source)
        : base(source)
    {        
    }
}

public class InteractPressArgs : InteractArgs
{
    public float PressDuration { get; set; }

    public InteractPressArgs(GameObject source)
        : base (source)
    {        
    }
}
