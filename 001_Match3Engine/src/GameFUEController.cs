/*
 * The garden's first-time tutorials (FUE), shown in the game's FUE window (GameFUE). ShowFUE opens
 * the window on the tutorial of that name. A tutorial of the schedulable FUE settings
 * (Resources/SchedulableFueSettings) is shown once, by TryShowFUEConditionsByName, when its schedule
 * and load conditions hold; one that waits in the queue (UseQueue) is only scheduled there, unless the
 * caller skips the queue, and a window that shows it (IsBoosterFUEScheduled) clears it
 * (ClearScheduledFUE). The tutorials shown are kept in the progress's FUE list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

public class GameFUEController
{
	private const string SCHEDULABLE_FUE_SETTINGS = "SchedulableFueSettings";

	private const string FUE_WINDOW = "GameFUE";

	private readonly SchedulableFueSettings _settings;

	private readonly List<string> _scheduled = new List<string>();

	public GameFUEController()
	{
		_settings = Resources.Load<SchedulableFueSettings>(SCHEDULABLE_FUE_SETTINGS);
	}

	/// <summary>
	/// Opens the FUE window on that tutorial; with highlightButton its canvas goes over the others.
	/// </summary>
	public void ShowFUE(string fueName, FUEParams parameters = null, bool highlightButton = false)
	{
		UIGameFUEWindow window = UIMainController.Instance.GetWindow<UIGameFUEWindow>(FUE_WINDOW);
		window.OpenWindow();
		window.EnableCanvas(highlightButton);
		window.LoadFUE(fueName, parameters);
	}

	/// <summary>
	/// Shows the schedulable tutorial of that name when its conditions hold and it was never shown;
	/// a queued one is only scheduled, unless skipQueue. onShow is called when it shows. True when shown.
	/// </summary>
	public bool TryShowFUEConditionsByName(string name, bool skipQueue = false, Action onShow = null)
	{
		SchedulableFueSc fue = GetSchedulableFUE(name);
		if (fue == null || IsShown(name) || !fue.ShouldScheduleFUE())
		{
			return false;
		}
		if (fue.UseQueue && !skipQueue)
		{
			if (!_scheduled.Contains(name))
			{
				_scheduled.Add(name);
			}
			return false;
		}
		if (!fue.ShouldShowFUE())
		{
			return false;
		}
		SetShown(name);
		ShowFUE(name);
		EventHelper.SafeCall(onShow);
		return true;
	}

	/// <summary>
	/// The first tutorial waiting in the queue whose load conditions hold now.
	/// </summary>
	public bool IsBoosterFUEScheduled(out string id)
	{
		for (int i = 0; i < _scheduled.Count; i++)
		{
			SchedulableFueSc fue = GetSchedulableFUE(_scheduled[i]);
			if (fue != null && fue.ShouldShowFUE())
			{
				id = _scheduled[i];
				return true;
			}
		}
		id = null;
		return false;
	}

	/// <summary>
	/// Takes the tutorial out of the queue as shown.
	/// </summary>
	public void ClearScheduledFUE(string id)
	{
		_scheduled.Remove(id);
		SetShown(id);
	}

	private SchedulableFueSc GetSchedulableFUE(string name)
	{
		if (_settings == null || _settings.fues == null)
		{
			return null;
		}
		return Array.Find(_settings.fues, x => x != null && x.Name == name);
	}

	private bool IsShown(string name)
	{
		return StorageController.Instance.Progress.FUEMechanics.Contains(name);
	}

	private void SetShown(string name)
	{
		List<string> shown = StorageController.Instance.Progress.FUEMechanics;
		if (!shown.Contains(name))
		{
			shown.Add(name);
			StorageController.Instance.SaveAll(true);
		}
	}
}
