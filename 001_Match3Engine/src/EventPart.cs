/*
 * A part of a special event: a piece of the event's behaviour (its icon, rewards, windows, levels,
 * analytics, ...) kept in the event's list of parts (SpecialEventItem.parts). The event hands itself
 * on at its Init (EventItem, then OnInit), and passes on its start, continuation, update, end and
 * reset, the game's events and the reading and writing of its save.
 */
using UnityEngine;

public abstract class EventPart : ScriptableObject
{
	public SpecialEventItem EventItem { get; private set; }

	public void Init(SpecialEventItem eventItem)
	{
		EventItem = eventItem;
		OnInit();
	}

	public abstract void OnInit();

	public virtual bool IsFueCompleted()
	{
		return true;
	}

	public virtual void StartEvent()
	{
	}

	public virtual void ContinueEvent()
	{
	}

	public virtual void UpdateEvent()
	{
	}

	public virtual void EndEvent()
	{
	}

	public virtual void ResetEvent()
	{
	}

	public virtual void OnGameEvent(GameEventArgs args)
	{
	}

	public virtual void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
	}

	public virtual void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
	}
}
