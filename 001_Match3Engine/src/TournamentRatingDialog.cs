/*
 * Shows tournament leaderboards with one tab per tournament type, the player's own row and a
 * countdown to the tournament's end. Opening the dialog, or returning from the name-input dialog,
 * resets to tab 0, shows a spinner and requests every leaderboard from M3Tournaments. The callback
 * caches the leaderboards by type and draws the selected tab. Tab switches redraw from that cache
 * without fetching. Rows for other players are pooled and reused, and are destroyed only when the
 * dialog is created. A tab shows the empty state when there is no data, the tournament is missing
 * or expired, or too few players have joined.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Core;

using Match3Engine;

using TMPro;


using UnityEngine;


public class TournamentRatingDialog : BaseDialog
{
	public GameObject elements;
	public GameObject noGroup;
	public GameObject loadingCircle;
	public UIChangeElement[] uiChangeElements;
	public UITournamentElement myElement;
	public UIUpdater timer;
	public TextMeshProUGUI timerT;

	[SerializeField]
	private GameObject _goOutdated;

	[SerializeField]
	private UIBaseLeaderboardElement _elementMy;

	[SerializeField]
	private UIBaseLeaderboardElement _elementMy2;

	[SerializeField]
	private UIBaseLeaderboardElement _elementPrefab;

	[SerializeField]
	private Transform _elementsRoot;

	[SerializeField]
	private RectTransform _viewportRect;
	[SerializeField]
	private CanvasGroup canvasGroup;

	/// <summary>
	/// Pool of row views for other players; it grows as needed and is emptied only by
	/// ClearElements.
	/// </summary>
	private readonly List<UIBaseLeaderboardElement> _elementsList = new List<UIBaseLeaderboardElement>();

	/// <summary>
	/// Last received leaderboard per tournament type; each fetch overwrites the entries it returns,
	/// and failed fetches leave older ones in place.
	/// </summary>
	private readonly
		Dictionary<M3Tournaments.M3TournamentType, M3Tournaments.M3TournamentLeaderboard>
		_leaderboard =
			new Dictionary<M3Tournaments.M3TournamentType, M3Tournaments.M3TournamentLeaderboard>();

	/// <summary>
	/// Selected tab index, cast directly to M3TournamentType, so tab order must follow the enum's
	/// values.
	/// </summary>
	private int _currentRating;
	/// <summary>
	/// True when the last fetch failed; it drives the outdated banner.
	/// </summary>
	private bool _isOutDated;

	[SerializeField]
	private GameObject ShineEffectGO;

	public void OnEditNameClicked()
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(
		                  "UserInputDialog",
		                  x =>
		                  {
			                  Init();
		                  });
	}

	public override void OnCreateDialog()
	{
		ClearElements();
	}

	protected override void OnOpen(params object[] param)
	{
		canvasGroup.interactable = true;
		Init();
		if (MonoSingleton<AnalyticsController>.HasInstance)
			MonoSingleton<AnalyticsController>.Instance.TrackTournamentClickOn("tour_leaderb");
	}


	private void Init()
	{
		ChangeTab(0);
		// ChangeTab may have drawn cached rows, so the lists are hidden here and only the spinner
		// shows until the callback arrives.
		elements.SetActive(false);
		noGroup.SetActive(false);
		loadingCircle.SetActive(true);
		MonoSingleton<GameController>.Instance.M3Tournaments.GetLeaderboardData(RecieveCallbackAndUpdateLeaderboard);
	}

	public override void Close()
	{
		if (ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("DetailRewardDialog") != null)
		{
			ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("DetailRewardDialog").Close();
		}
		canvasGroup.interactable = false;
		base.Close();
	}

	private void ClearElements()
	{
		foreach (var uiBaseLeaderboardElement in _elementsList)
		{
			Destroy(uiBaseLeaderboardElement.gameObject);
		}

		_elementsList.Clear();
		_leaderboard.Clear();
	}

	public override void ReceiveUIEvents(UIEventsArgs args)
	{
		var e = args.eventType;
		// Only tournament expiry or update events redraw the current tab; every other event is
		// ignored.
		if (e != UIEventType.TournamentExpired && e != UIEventType.TournamentUpdated)
		{
		}
		else
		{
			ChangeTab(_currentRating);
		}
	}

	private void RecieveCallbackAndUpdateLeaderboard(
		bool res,
		List<M3Tournaments.M3TournamentLeaderboard> leaderboard)
	{
		// A failed fetch or a null list falls back to the empty view and clears the player's row,
		// leaving the cache as it was.
		_isOutDated = !res;
		elements.SetActive(true);
		if (leaderboard != null && !_isOutDated)
		{
			loadingCircle.SetActive(false);
			for (var i = 0; i < leaderboard.Count; i++)
			{
				_leaderboard[leaderboard[i].type] = leaderboard[i];
			}

			RefreshUIElements((M3Tournaments.M3TournamentType)_currentRating);
		}
		else
		{
			ShowEmptyLeaderboard();
			myElement.ClearUIItemData((M3Tournaments.M3TournamentType)_currentRating);
			loadingCircle.SetActive(false);
		}
	}

	private void RefreshUIElements(M3Tournaments.M3TournamentType type)
	{
        if (_leaderboard != null && _leaderboard.ContainsKey(type))
        {
            RefreshUIElements(_leaderboard[type]);
        }
        else
        {
            RefreshUIElements(null);
        }
    }

	private void RefreshUIElements(M3Tournaments.M3TournamentLeaderboard lb)
	{
		if (lb == null)
		{
			ShowEmptyLeaderboardAndInitMyScore(lb, false);
			return;
		}

		var t = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(lb.type);
		// Rows show only for a live tournament whose leaderboard totals at least minValueToShowLB;
		// otherwise only the player's own entry is shown.
		var hasLeaderboard = t != null && !t.IsExpired && 
						     lb.totalCount >= ResourceManager.GetTournamentSettings().minValueToShowLB;
		if (!hasLeaderboard)
		{
			ShowEmptyLeaderboardAndInitMyScore(lb, true);
			return;
		}
		ShineEffectGO.SetActive(true);
		// Hides every pooled row first, so leftovers from a longer earlier list stay hidden.
		_elementsList.ForEach(x => x.gameObject.SetActive(false));
		var skip = 0;
		var c = 0;
		for (var i = 0; i < lb.list.Count; i++)
		{
			var ld = lb.list[i];
			// The player's entry fills both own-row views with the stored avatar and takes no pool
			// slot; skip keeps its index for scrolling.
			if (ld.mine)
			{
				ld.aid = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.AvatarId;
				_elementMy2.gameObject.SetActive(true);
				_elementMy.SetUIItemData(ld, t);
				_elementMy2.SetUIItemData(ld, t);
				_elementMy.transform.SetAsLastSibling();
				skip = i;
			}
			else
			{
				// c counts only other players, so pool indices leave no gap where the player's
				// entry sits.
				if (_elementsList.Count <= c)
				{
					_elementsList.Add(Instantiate(_elementPrefab, _elementsRoot, false));
				}

				var cur = _elementsList[c];
				cur.gameObject.SetActive(true);
				cur.SetUIItemData(ld, t);
				cur.transform.SetAsLastSibling();
				c++;
			}
		}
		elements.SetActive(true);
		_goOutdated.SetActive(_isOutDated);
		noGroup.SetActive(false);
		var h = _elementMy.GetComponent<RectTransform>().rect.height;
		// Centers the player's row: with a row height of 100, skip 20 and a 500-high viewport, sy
		// = 20.5 * 100 - 250 = 1800. That value is then clamped to between 0 and the list count
		// times 100 minus 500.
		var sy = (skip + 0.5f) * h - _viewportRect.rect.height * 0.5f;

		var maxY = lb.list.Count * h - _viewportRect.rect.height;
		sy = Mathf.Clamp(sy, 0, maxY);

		var rectT = _elementsRoot.GetComponent<RectTransform>();
		rectT.anchoredPosition = new Vector2(rectT.anchoredPosition.x, sy);
	}

	private void ShowEmptyLeaderboardAndInitMyScore(M3Tournaments.M3TournamentLeaderboard lb, bool hasLeaderboard)
	{
		ShowEmptyLeaderboard();
		if (hasLeaderboard)
		{
			// Find returns null when the list holds no entry for the player.
			myElement.SetUIItemData(
			lb.list.Find(x => x.mine),
			(M3Tournaments.M3TournamentType)_currentRating);
		}
		else
		{
			myElement.ClearUIItemData((M3Tournaments.M3TournamentType)_currentRating);
		}
	}

	private void ShowEmptyLeaderboard()
	{
		ShineEffectGO.SetActive(false);
		elements.SetActive(false);
		_elementMy2.gameObject.SetActive(false);
		_goOutdated.SetActive(_isOutDated);
		noGroup.SetActive(true);
	}

	private void UpdateTime(int endTournamentTime)
	{
		// Seconds left by the server clock; the updater stops once less than one second remains.
		var  timeLeft = endTournamentTime - GameServer.Instance.GetServerTime().value;
		timerT.text = TextUtils.SecondsToText(timeLeft);
		if (timeLeft < 1)
		{
			timer.StopUpdater();
		}
	}

	public void ChangeTab(int id)
	{
		// Highlights the tab, restarts the countdown only for a tournament with time left, and
		// redraws from the cached leaderboard.
		_currentRating = id;
		var type = (M3Tournaments.M3TournamentType)id;

		for (var i = 0; i < uiChangeElements.Length; i++)
		{
			UpdateUIChangeElement(i, i == id);
		}

		timer.StopUpdater();

		var tour = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(type);
		if (tour != null)
		{
			var timeLeft = tour.EndTournamentTime - GameServer.Instance.GetServerTime().value;
			if (timeLeft > 0)
			{
				timer.StartUpdater(() => UpdateTime(tour.EndTournamentTime));
			}
			else
			{
				timerT.text = TextUtils.GetEmptyTimeText();
			}
		}
		else
		{
			timerT.text = TextUtils.GetEmptyTimeText();
		}

		RefreshUIElements(type);
	}

	public void OnInfoButtonClick()
	{
		print("TournamentFUEDialog");
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TournamentFUEDialog");
		if (MonoSingleton<AnalyticsController>.HasInstance)
			MonoSingleton<AnalyticsController>.Instance.TrackTournamentClickOn("hint");
	}

	private void UpdateUIChangeElement(int index, bool status)
	{
		var a = uiChangeElements[index];
		a.topButBg.enabled = status;
		// mainBG is optional, while topButBg and timerBg are set without a check.
		if (a.mainBG)
		a.mainBG.enabled = status;
		a.timerBg.enabled = status;
	}

	public void OnButtonPlayClick()
	{
		Close();
		LevelLoadController.DisableEvent();
		MonoSingleton<GameController>.Instance.CurrentMatch3Getter.ShowStartWindow();
	}
}
