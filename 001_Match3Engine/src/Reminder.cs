/*
 * Base reminder asset with a key set in the inspector, leaving the display decision to subclasses.
 */
using UnityEngine;

public abstract class Reminder : ScriptableObject, IReminder
{
    [SerializeField]
    private string _key;
    
    public string GetKey()
    {
        return _key;
    }

    public abstract bool ShouldDisplay();
}
