/*
 * Base for reminders. Subclasses decide whether to show, record a shown reminder and handle the
 * icon click, all sharing one level-and-attempt rule.
 */
using Assets.Scripts.Core;
using UnityEngine;

public abstract class ReminderEventItem : SpecialEventItem
{
	[SerializeField] protected int _minLevel;
	[SerializeField] private int _maxAttempts;
	[SerializeField] private int _levelsBetween;

	public abstract bool CheckForReminder();

	public abstract void UpdateReminder();
	
	public abstract void OnIconClick();

	protected bool CheckForReminder(ref int attempts, ref int lastLevel)
	{
		var level = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
		if (level == lastLevel)
			return false;

		// Fires at _minLevel, then every _levelsBetween levels after it. With _minLevel 10,
		// _levelsBetween 5 and lastLevel 10, level 14 fails and 15 passes; _maxAttempts 0 means no
		// limit.
		if (level == _minLevel || level > _minLevel && level >= lastLevel + _levelsBetween)
		{
			if (_maxAttempts != 0 && _maxAttempts <= attempts)
				return false;
			lastLevel = level;
			attempts++;
			return true;
		}

		return false;
	}
}
