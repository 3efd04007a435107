/*
 * The special events (GameController.SpecialEvents): the event items of the special event settings.
 * At the game's start each item is set up and reads its save (SavesData.SpecialEvents); the game
 * server's list of the running events gives each listed item its dates and settings
 * (EventItem.LoadServerSettings, OnGotSpecialEvents), and then the game and the open windows hear
 * SpecialEventsUpdated.
 * UpdateEvents, run then and every updateEventsDelay seconds, starts the events that have become
 * available, updates the started ones, ends those whose time is over and writes their state into the
 * save. The items hear the game's events. It finds the items by id or type and gathers their parts.
 * The asking of the game server stands in SpecialEventsController.Server.cs, the showing of the event
 * window that belongs in a window that opens in SpecialEventsController.Windows.cs.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

public partial class SpecialEventsController : IGameUnit, IUpdateableUnit
{
	private readonly List<EventItem> _items = new List<EventItem>();

	private SpecialEventSettings _settings;

	private float _timeToUpdate;

	public IEnumerable<EventItem> Items
	{
		get { return _items; }
	}

	partial void LoadServerSettings();

	private static SpecialEventsBlock Saves
	{
		get { return MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents; }
	}

	public void OnGameReset()
	{
		_items.Clear();
		_settings = ResourceManager.GetResource<SpecialEventSettings>(nameof(SpecialEventSettings));
		if (_settings != null && _settings.items != null)
		{
			_items.AddRange(_settings.items.Where(x => x != null));
		}
		foreach (EventItem item in _items)
		{
			item.ResetEvent();
		}
	}

	public void OnGameStart()
	{
		foreach (EventItem item in _items)
		{
			item.Init();
			item.ApplyData(Saves);
			if (item.Started)
			{
				item.ContinueEvent();
			}
		}
		LoadServerSettings();
	}

	public void OnGameEvent(GameEventArgs args)
	{
		foreach (EventItem item in _items.ToArray())
		{
			item.OnGameEvent(args);
		}
		if (args.eventType == GameEventType.ConnectionStatusChanged)
		{
			LoadServerSettings();
		}
	}

	public void Update()
	{
		_timeToUpdate -= Time.deltaTime;
		if (_timeToUpdate > 0f)
		{
			return;
		}
		UpdateEvents();
	}

	public void OnGotSpecialEvents(SpecialEventDTO[] events)
	{
		if (events == null)
		{
			return;
		}
		foreach (SpecialEventDTO dto in events)
		{
			EventItem item = _items.Find(x => x.id == dto.id);
			if (item != null)
			{
				item.LoadServerSettings(dto);
			}
		}
		UpdateEvents();
		MonoSingleton<GameController>.Instance.RaiseEvent(new GameEventArgs { eventType = GameEventType.SpecialEventsUpdated });
		UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.SpecialEventsUpdated });
	}

	public void UpdateEvents()
	{
		_timeToUpdate = _settings != null ? _settings.updateEventsDelay : 0f;
		foreach (EventItem item in _items.ToArray())
		{
			if (item.IsAvailable())
			{
				if (item.Started)
				{
					item.UpdateEvent();
				}
				else
				{
					item.StartEvent();
				}
			}
			else if (item.Started && item.IsEventEnd())
			{
				item.EndEvent();
			}
			item.UpdateData(Saves);
		}
		if (_items.Count > 0)
		{
			MonoSingleton<StorageController>.Instance.SaveAll();
		}
	}

	public SpecialEventItem GetSpecialItemById(string id)
	{
		return _items.Find(x => x.id == id) as SpecialEventItem;
	}

	public T GetFirstItem<T>() where T : EventItem
	{
		return _items.OfType<T>().FirstOrDefault();
	}

	public bool IsSomeoneAvialable<T>() where T : EventItem
	{
		return _items.OfType<T>().Any(x => x.IsAvailable());
	}

	public IEnumerable<T> GetParts<T>() where T : EventPart
	{
		return _items.OfType<SpecialEventItem>().SelectMany(x => x.GetParts<T>());
	}
}
