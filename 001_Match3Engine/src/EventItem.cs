/*
 * Base asset for a special event: it holds the event's id, popup name and priority, takes its
 * timing and priority from server settings, loads its asset bundle when needed, and moves through
 * start, update and end with lazy initialization. Availability combines the start date, loaded
 * server settings, a loaded bundle and the end time. Saved state goes through a
 * SpecialEventsBlock: UpdateData writes it and ApplyData restores it, and subclasses extend both
 * through the SpecialEventSaveItem overloads. Most hooks and all part lookups are empty defaults
 * for subclasses to override.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/EventItem")]
public class EventItem : Assets.Scripts.Cutscene.Node
{
	public string id;
	public string popupName;
	public int priority;

	public event Action OnUpdateEvent;

	public event Action OnEndEvent;

	/// <summary>
	/// Lazy-init flag. It is not serialized, so it starts false on each run, and StartEvent,
	/// UpdateEvent and EndEvent call Init while it is false.
	/// </summary>
	[NonSerialized] private bool m_Inited;
	public bool Inited
	{
		get { return m_Inited; }
		protected set { m_Inited = value; }
	}

	/// <summary>
	/// Not serialized; ApplyData(SpecialEventsBlock) restores it from saves.
	/// </summary>
	[NonSerialized] private bool _started;
	public bool Started
	{
		get { return _started; }
		protected set { _started = value; }
	}

	public bool IsStarted()
	{
		return _started;
	}

	[NonSerialized] private bool m_ServerSettingsLoaded;
	public bool ServerSettingsLoaded
	{
		get { return m_ServerSettingsLoaded; }
		set { m_ServerSettingsLoaded = value; }
	}

	[SerializeField] private string m_bundleName;

	/// <summary>
	/// Замена пустого имени бандла на "events_ui" - можно будет заменить набор ассетов по всем сразу
	/// </summary>
	public string BundleName
	{
		get { return !string.IsNullOrEmpty(m_bundleName) ? m_bundleName : "events_ui"; }
	}

	/// <summary>
	/// Held in seconds and set only in LoadServerSettings. ApplyData does not restore it, so it
	/// stays 0 until server settings arrive, and 0 turns off the not-yet-started checks.
	/// </summary>
	[NonSerialized] private int m_StartDate;
	public int StartDate
	{
		get { return m_StartDate; }
		protected set { m_StartDate = value; }
	}

	[NonSerialized] private int m_EndDate;
	public int EndDate
	{
		get { return m_EndDate; }
		protected set { m_EndDate = value; }
	}

	public virtual void Init()
	{
		Inited = true;
	}

	public bool IsBundleLoaded()
	{
		return String.IsNullOrEmpty(BundleName) || AssetBundlesLoader.Instance.IsAssetBundleLoaded(BundleName);
	}

	public virtual void LoadServerSettings(SpecialEventDTO serverSettings)
	{
		// Server times are in milliseconds, and integer division turns them into seconds, e.g.
		// start 5000 gives 5.
		m_StartDate = (int)(serverSettings.start / 1000L);
		m_EndDate = (int)(serverSettings.end / 1000L);
		// Must be set before IsBundleRequired runs, because that check returns false while this
		// flag is false.
		ServerSettingsLoaded = true;
		priority = serverSettings.priority;

		if (ResourceManager.GetGeneralSettings().DebugMode)
			UnityEngine.Debug.LogFormat ("<color=red>EVENT_BUNDLES</color>: got server settings for {0}", serverSettings.id);

		if (IsBundleRequired())
		{
			if (ResourceManager.GetGeneralSettings().DebugMode)
				UnityEngine.Debug.LogFormat ("<color=red>EVENT_BUNDLES</color>: bundles required for {0}", serverSettings.id);
			// On success it broadcasts EventBundleLoaded through GameController. A failure is only
			// logged, and only in debug mode.
			AssetBundlesLoader.Instance.LoadAssetBundle(BundleName, true, (bundleName, successed) => 
			{
				if (successed)
				{
					if (ResourceManager.GetGeneralSettings().DebugMode)
						UnityEngine.Debug.LogFormat ("<color=red>EVENT_BUNDLES</color>: secceed to get bundle {0} for {1}", BundleName, serverSettings.id);
					GameController.Instance.RaiseEvent(new GameEventArgs {eventType = GameEventType.EventBundleLoaded});
				}
				else if (ResourceManager.GetGeneralSettings().DebugMode)
					UnityEngine.Debug.LogFormat ("<color=red>EVENT_BUNDLES</color>: failed to get bundle {0} for {1}", BundleName, serverSettings.id);
			}, BundleLoadType.Resources);
		}
	}

	protected void OnUpdateEventCall()
	{
		OnUpdateEvent.SafeCall();
	}

	public virtual bool IsFueCompleted()
	{
		return true;
	}

	/// <summary>
	/// Whether the player has started the event himself (Valentine's Day's start dialog); an event
	/// without such a start counts as started.
	/// </summary>
	public virtual bool IsUserStartEvent()
	{
		return true;
	}
	
	public virtual void ShowNotificationItem()
	{
	}
	
	public virtual void ShowPopup()
	{
	}
	
	public virtual void ShowPopupImmediately()
	{
	}
	
	public virtual void StartEvent()
	{
		if (!Inited)
		{
			Init();
		}
		// Only the change from not started to started writes isStarted into save data and runs
		// OnStartEvent, so repeated calls do nothing.
		if (!_started)
		{
			_started = !_started;
			var data = MonoSingleton<StorageController>.Instance.SavesData;
			var item = data.SpecialEvents.GetOrCreateById(id);
			item.isStarted = _started;
			OnStartEvent();
		}
	}

	public virtual void ContinueEvent()
	{
	}
	
	public virtual void UpdateEvent()
	{
		if (!Inited)
		{
			Init();
		}
		OnUpdateEventCall();
	}

	public virtual void EndEvent()
	{
		if (!Inited)
		{
			Init();
		}

		// OnEndEvent fires only if the event was started, so it fires at most once per start.
		if (_started)
		{
			_started = !_started;
			OnEndEvent?.Invoke();
		}
}

	/// <summary>
	/// Clears only the init flag, so the next start, update or end call runs Init again.
	/// </summary>
	public virtual void ResetEvent()
	{
		Inited = false;
	}

	public virtual void OnGameEvent(GameEventArgs args)
	{
	}
	
	/// <summary>
	/// Shares the start-date guard with IsBundleRequired. The two differ only in the bundle test:
	/// available needs the bundle loaded, required needs it not loaded.
	/// </summary>
	public virtual bool IsAvailable()
	{
		if (m_StartDate > 0 && DateTimeUtils.GetCurrentTime() < m_StartDate)
			return false;
		
		return ServerSettingsLoaded && IsBundleLoaded() && !IsEventEnd();
	}

	public bool IsBundleRequired()
	{
		if (m_StartDate > 0 && DateTimeUtils.GetCurrentTime() < m_StartDate)
			return false;
		
		return ServerSettingsLoaded && !IsBundleLoaded() && !IsEventEnd();
	}

	public virtual bool IsTimedEvent()
	{
		return EndDate > 0;
	}

	protected virtual void OnStartEvent()
	{
	}

	public virtual void CompleteFue()
	{
	}

	/// <summary>
	/// Becomes negative once EndDate has passed.
	/// </summary>
	public int GetSecondsLeft()
	{
		return EndDate - DateTimeUtils.GetCurrentTime();
	}

	/// <summary>
	/// An untimed event (EndDate 0) never ends. A timed one ends once the seconds left drop below
	/// zero, so at exactly EndDate it is still running.
	/// </summary>
	public bool IsEventEnd()
	{
		return IsTimedEvent() && GetSecondsLeft() < 0;
	}

	public virtual void NotificationTimerEnd()
	{
	}

	/// <summary>
	/// An ended event has its save entry removed rather than written.
	/// </summary>
	public void UpdateData(SpecialEventsBlock specialEventsBlock)
	{
		var isEnd = IsEventEnd();
		if (isEnd)
		{
			specialEventsBlock.RemoveById(id);
			return;
		}
		
		var item = specialEventsBlock.GetOrCreateById(id);
		UpdateData(item);
	}

	public void ApplyData(SpecialEventsBlock specialEventsBlock)
	{
		var item = specialEventsBlock.GetOrCreateById(id);
		// GetOrCreateById turns a missing entry into a fresh item, and its isStarted value is
		// taken as is.
		_started = item.isStarted;
		ApplyData(item);
	}

	/// <summary>
	/// Subclasses override this and call base to add their own saved fields.
	/// </summary>
	public virtual void UpdateData(SpecialEventSaveItem eventItem)
	{
		eventItem.SetPartFlags(PartsFlags.ServerSettingsHasBeenLoadedOnce, ServerSettingsLoaded);
		eventItem.EndTime = EndDate;
	}
	
	public virtual void ApplyData(SpecialEventSaveItem eventItem)
	{
		ServerSettingsLoaded = eventItem.CheckPartFlags(PartsFlags.ServerSettingsHasBeenLoadedOnce);
		EndDate = eventItem.EndTime;
	}

	/// <summary>
	/// By default there are no parts: HasPart is false and every lookup returns null.
	/// </summary>
	public virtual bool HasPart<T>() where T : EventPart
	{
		return false;
	}

	public virtual T GetPart<T>() where T : EventPart
	{
		return null;
	}

	public virtual T GetPart<T>(Predicate<T> predicate) where T : EventPart
	{
		return null;
	}
	
	public virtual List<T> GetParts<T>() where T : EventPart
	{
		return null;
	}

	public virtual List<T> GetParts<T>(Predicate<T> selector) where T : EventPart
	{
		return null;
	}
}
