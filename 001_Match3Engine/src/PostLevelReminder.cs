/*
 * Reminder asset configured with a minimum level, a level interval and a maximum attempt count;
 * its ShouldDisplay returns true.
 */
using UnityEngine;

public class PostLevelReminder : Reminder
{
    [SerializeField]
    private int _minLevel;
    [SerializeField]
    private int _levelInterval;
    [SerializeField]
    private int _maxAttempts;
    
    public override bool ShouldDisplay()
    {
        return true;
    }
}
