/*
 * Asset holding the list of reminders assigned in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RemindersLocalSettings", menuName = "Scriptable Objects/Reminders")]
public class RemindersLocalSettings : ScriptableObject, IRemindersSettings
{
    [SerializeField]
    private Reminder[] _reminders;
}
