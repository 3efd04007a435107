/*
 * Tracks which reminder the icon stands for. After each completed level, it picks the first
 * reminder in array order that reports itself due. A click passes control to that reminder and
 * clears the choice.
 */
using UnityEngine;
using Zenject;


public class RemindersIconPart : IconPart
{
    [SerializeField] private ReminderEventItem[]        _reminders;
    private ReminderEventItem                           _currentReminder;

    // ----------------------------------------------
    // PUBLIC METHODS
    // ----------------------------------------------

    public ReminderEventItem GetCurrentReminder()
    {
        return _currentReminder;
    }

    public override void OnGameEvent(GameEventArgs args)
    {
        base.OnGameEvent(args);

        switch (args.eventType) {
            case GameEventType.LevelCompleted: CheckReminders(); break;
        }
    }

    public override void OnIconClick()
    {
        if (_currentReminder == null) {
            return;
        }
        _currentReminder.OnIconClick();
        // Cleared so that further clicks do nothing until a later check picks a reminder again.
        _currentReminder = null;
    }

    public void  CheckReminders()
    {
        // If no reminder is due, the earlier choice stays in place.
        for (var i = 0; i < _reminders.Length; i++) {
            if (!_reminders[i].CheckForReminder()) {
                continue;
            }
            _currentReminder = _reminders[i];
            _currentReminder.UpdateReminder();
            break;
        }
    }
}
