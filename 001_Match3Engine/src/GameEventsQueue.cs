/*
 * The garden's queue of game events (GameController.GardenSceneGameEventsQueue): popups and actions
 * that wait their turn to be shown in the garden. One event runs at a time; the next is the one of
 * the highest priority, the earliest enqueued among equals, and it starts once the running one is
 * completed. GameController updates the queue while the garden scene is on; IsActive false (a
 * window that must not be covered is open) holds the queue. TryDequeueCurrentWindow drops the
 * running event, for a window that closed itself to leave the garden.
 */
using System.Collections.Generic;

public class GameEventsQueue
{
	private readonly List<BaseGameEvent> _events = new List<BaseGameEvent>();

	private BaseGameEvent _current;

	public bool IsActive { get; set; }

	public GameEventsQueue()
	{
		IsActive = true;
	}

	public void Enqueue(BaseGameEvent gameEvent)
	{
		_events.Add(gameEvent);
	}

	public void TryDequeueCurrentWindow()
	{
		_current = null;
	}

	public void Update()
	{
		if (!IsActive)
		{
			return;
		}
		if (_current != null && !_current.IsCompleted())
		{
			return;
		}
		_current = null;
		if (_events.Count == 0)
		{
			return;
		}
		BaseGameEvent next = _events[0];
		foreach (BaseGameEvent gameEvent in _events)
		{
			if (gameEvent.GetPriorityValue() > next.GetPriorityValue()
				|| (gameEvent.GetPriorityValue() == next.GetPriorityValue() && gameEvent.Index < next.Index))
			{
				next = gameEvent;
			}
		}
		_events.Remove(next);
		_current = next;
		next.Start();
	}
}
