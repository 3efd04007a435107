/*
 * Base for queued game events; each instance takes a rising sequence index from a shared static
 * counter and a priority, and subclasses define starting and completion.
 */
using UnityEngine;

public abstract class BaseGameEvent
{
    private static int _counter = 0;

    public GameEventsPriority Priority { get; private set; }
    public long Index { get; private set; }

    public BaseGameEvent(GameEventsPriority priority = GameEventsPriority.Normal)
    {
        Index = _counter;
        Priority = priority;
        _counter++;
    }

    public int GetPriorityValue()
    {
        return (int) Priority;
    }

    public abstract string GetName();
    public abstract void Start();
    public abstract bool IsCompleted();
}
