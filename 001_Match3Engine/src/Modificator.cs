/*
 * A special event's multiplier for a time (the Valentine's Day event's x2 points): activated for a
 * number of seconds with a value; while active (until its end time, by the game's clock) the event
 * multiplies what it counts by ModificatorValue, otherwise by the default value. Its state is kept
 * in the event's own save (IModificatorSaveData).
 */
public class Modificator
{
	private readonly int _defaultValue;

	public int ModificatorValue { get; private set; }

	public int StartTime { get; private set; }

	public int EndTime { get; private set; }

	public Modificator(int defaultValue)
	{
		_defaultValue = defaultValue;
		ModificatorValue = defaultValue;
	}

	public void ActivateModificator(int duration, int value)
	{
		int now = DateTimeUtils.GetCurrentTime();
		if (!IsModificatorActive())
		{
			StartTime = now;
			EndTime = now;
		}
		EndTime += duration;
		ModificatorValue = value;
	}

	public bool IsModificatorActive()
	{
		return GetSecondsLeft() > 0;
	}

	public int GetSecondsLeft()
	{
		return EndTime - DateTimeUtils.GetCurrentTime();
	}

	public void Reset()
	{
		StartTime = 0;
		EndTime = 0;
		ModificatorValue = _defaultValue;
	}

	public void Save(IModificatorSaveData data)
	{
		data.ModificatorValue = ModificatorValue;
		data.StartTime = StartTime;
		data.EndTime = EndTime;
	}

	public void Load(IModificatorSaveData data)
	{
		StartTime = data.StartTime;
		EndTime = data.EndTime;
		ModificatorValue = data.EndTime > 0 ? data.ModificatorValue : _defaultValue;
	}
}
