/*
 * Tracks match-3 tournaments from server data. Active tournaments go into one slot per type, and
 * finished ones are keyed by tournament id. Level scores add up in a local pending total, which is
 * saved and then posted. A successful post clears the total and sends the returned list back
 * through UpdateTournaments. Update polls the server at a random 60–70 s interval, but only while
 * some active slot is expired. Any refresh that changes something notifies the open windows and
 * queues result popups for finished tournaments; each of those is then reported finished to the
 * server.
 */
using Assets.Scripts.Core;
using M3Tournaments;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Контроллер раздела турниров
/// </summary>
public class Match3TournamentsController : IMatch3TournamentController, IUpdateableUnit, IGameUnit
{
	/// <summary>
	/// Bounds for the random polling interval that OnGameReset draws and Update waits between
	/// GetTournaments calls.
	/// </summary>
	const float MIN_REQUEST_DELAY = 60f;
	const float MAX_REQUEST_DELAY = 70f;

	/// <summary>
	/// While true, PostPendingScore sends nothing. It is set from UpdateExpired in
	/// UpdateTournaments and restored from the save.
	/// </summary>
	bool _frozenPost;
	/// <summary>
	/// Points earned since the last successful post. They are added on top of server scores in
	/// GetActualScoreByType.
	/// </summary>
	int _pendingScore;
	int _levels;
	/// <summary>
	/// Pipe-separated Day|Week|Month scores such as "120|300|0". They are read by
	/// GetPrevSavedScoreByType until the first server list arrives.
	/// </summary>
	string _prevScores;
	bool _tournamentsReceived;
	bool _pendingScoresUpdated;
	List<M3TournamentLeaderboard> _leaderboard;

	/// <summary>
	/// Indexed by the tournament type cast to int, so there is one slot per type.
	/// </summary>
	M3Tournament[] _activeTournaments = new M3Tournament[3];
	/// <summary>
	/// Finished tournaments keyed by server id. An entry is removed when the finish request returns
	/// Ok with data, or returns GameError.
	/// </summary>
	Dictionary<string, M3Tournament> _finishedTournaments = new Dictionary<string, M3Tournament>();
	/// <summary>
	/// One reused event instance for every TournamentUpdated notification.
	/// </summary>
	UIEventsArgs _caсhedUIEvent = new UIEventsArgs
	{
		eventType = UIEventType.TournamentUpdated,
	};

	/// <summary>
	/// Time.time value before which Update will not poll again; it starts at 0.
	/// </summary>
	float _lastGetRequestTime;
	float _getRequestDelay;


	/// <summary>
	/// Обновление информации о полученых турнирах
	/// </summary>
	public void UpdateTournaments(List<M3TournamentDTO> list)
	{
		// From here on, GetActualScoreByType uses live scores instead of the saved baseline
		// string.
		_tournamentsReceived = true;
		bool changed = false;
		for (var i = 0; i < list.Count; ++i)
		{
			var item = list[i];
			if (item.status == M3TournamentStatus.Active)
			{
				// Active entries are matched by type, so a new active tournament of an existing
				// type updates the object already in that slot.
				if (!ActiveTournamentsContainsKey(item.m3TourType))
				{
					ActiveTournamentsAdd(new M3Tournament(item.m3TourType));
					changed = true;
				}

				var m3t = ActiveTournamentsGet(item.m3TourType);
				changed |= m3t.UpdateState(item);
			}

			if (item.status == M3TournamentStatus.End)
			{
				// Keyed by id, so several finished tournaments of the same type can wait for
				// rewards at once.
				if (!_finishedTournaments.ContainsKey(item.m3TourId))
				{
					_finishedTournaments.Add(item.m3TourId, new M3Tournament(item.m3TourType));
					changed = true;
				}

				var m3t = _finishedTournaments[item.m3TourId];
				changed |= m3t.UpdateState(item);
			}
		}

		// Обновление _frozenPost и состояния уже сохраненных локально scores, при апдейте информации о турнирах
		bool updatedUi = UpdateExpired();
		// If any slot is expired and a score is pending, the current frozen value is kept;
		// otherwise it follows the expiry result. Example: expired with 50 pending leaves
		// _frozenPost unchanged; expired with 0 pending sets it true.
		if (!updatedUi || _pendingScore == 0)
		{
			_frozenPost = updatedUi;
		}
		// With nothing pending, the current live scores become the saved baseline, and the save is
		// rewritten without a pending amount.
		if (_pendingScore == 0)
		{
			_prevScores = GetPrevScoreString();
			ClearSavePendingScore();
		}

		if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			Debug.Log("Update tournaments " + changed);
		}

		if (changed)
		{
			UIMainController.Instance.NotifyActiveWindows(_caсhedUIEvent);
		}

		// Rewards are processed only on a change, and adding a new finished tournament counts as
		// one.
		if (changed)
		{
			TakeTournamentRewards();
		}
	}


	/// <summary>
	/// Получить турнир по типу
	/// </summary>
	public M3Tournament GetTournamentByType(M3TournamentType type)
	{
		// Null until a tournament of that type has been received.
		return _activeTournaments[(int)type];
	}


	/// <summary>
	/// LeaderBoard gathering. Как только получаем ответ с сервера (независимо от его успешности) - отправляем callback подписавшейся стороне.
	/// Предусмотрена также пост-обработка ответа
	/// </summary>
	public void GetLeaderboardData(Action<bool, List<M3TournamentLeaderboard>> callback)
	{
		// Whatever the response, OnGetLeaderboardData caches it when present and invokes the
		// callback.
		GameServer.Instance.M3Tournament.GetLeaderboardsData(new M3TournamentLeaderboardRD { isJoinByScore = true }, x => OnGetLeaderboardData(x, callback));
	}


	public void PostPendingScore(Action callback = null)
	{
		// While frozen, the amount stays in _pendingScore and in the save, to be sent by a later
		// call.
		if (_frozenPost)
		{
			return;
		}

		var reqData = new TournamentMultiScoreRD
		{
			scores = new List<M3Score> { new M3Score { value = _pendingScore } },
			isJoinByScore = true
		};
		// OnPostScore clears the pending total only when a list comes back. After a null response
		// the amount is sent again with the next post.
		GameServer.Instance.M3Tournament.AddScoreData(reqData, x => OnPostScore(x, callback));
	}


	/// <summary>
	///  Сохранение и отослание информации о результатах последнего пройденного уровня
	/// </summary>
	public void PostScore(int score, Action callback = null)
	{
		// Adds to the total rather than replacing it. Example: 40 unsent plus a new 25 posts 65.
		_pendingScore += score;
		_levels += 1;
		// Saved before the request, so the amount is still on disk if the post never completes.
		SavePendingScore();
		PostPendingScore(callback);
	}


	/// <summary>
	/// Забор наград для завершенных турниров
	/// </summary>
	public void TakeTournamentRewards()
	{
		if (_finishedTournaments.Count == 0)
		{
			return;
		}

		foreach (var m3t in _finishedTournaments.Values)
		{
			var tour = m3t;

			// Tournaments with no score, or for a user not ready for tournaments, are closed on
			// the server with receiveReward false.
			if (!IsUserShouldReceiveRewardForTournament(tour.Score))
			{
				FinishTournament(tour.Id, null, false);
				continue;
			}

			if (ResourceManager.GetGeneralSettings().DebugMode)
			{
				Debug.Log("Show Finish Popup");
			}

			// Only queues one result popup per finished tournament, tagged with its id; this
			// method claims no reward itself.
			GameController.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UITournamentResultPopup>("TournamentResult", window =>
			{
				if (window != null)
				{
					window.SetData(tour);
					window.OpenWindow();
				}
				
				// These three windows are closed even when the result window could not be
				// obtained.
				UIMainController.Instance.GetWindow("TournamentRating").CloseWindow();
				UIMainController.Instance.GetWindow("BankPopup").CloseWindow();
				UIMainController.Instance.GetWindow("ChallengeProgressPopup").CloseWindow();
			}, 
			GameEventsPriority.Normal, tour.Id));
		}
	}


	/// <summary>
	/// QueryTournaments
	/// </summary>
	public void GetTournaments()
	{
		GameServer.Instance.M3Tournament.GetTournamentsListV2(x =>
		{
			// A null list is ignored and leaves the current state untouched.
			if (x != null)
			{
				UpdateTournaments(x);
			}
		});
	}


	public void FinishTournament(string id, Action<GameServerResponseStatus, M3TournamentDTO> callback, bool receiveReward = true)
	{
		// A null responseData reaches OnTournamentFinish as a null DTO.
		GameServer.Instance.M3Tournament.Finish(new M3TournamentFinishRD { id = id, isJoinByScore = true }, x => OnTournamentFinish(x.status, x.responseData == null ? null : x.responseData.data, callback, receiveReward));
	}


	/// <summary>
	///  Обработка действий по кнопке турнира
	/// </summary>
	public void OnTournamentAction()
	{
		if (!GameController.Instance.IsTournamentEnabled())
		{
			return;
		}
		if (!GameController.Instance.IsUserReadyForTournaments())
		{
			UIMainController.Instance.GetWindow<UIPopupWindow>("TournamentNotAvailable").OpenPopup(x => { });
		}
		else if (FueUtils.CheckFUEFlags(StorageController.Instance.Progress.FUE, ProgressData.FUEFlags.None, ProgressData.FUEFlags.TournamentLevelCompleted))
		{
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(UIConstants.DIALOG_TOURNAMENT_START_1);
		}
		else if (FueUtils.CheckFUEFlags(StorageController.Instance.Progress.FUE, ProgressData.FUEFlags.None, ProgressData.FUEFlags.TournamentStarted))
		{
			// This branch adds the TournamentStarted flag it checks, then saves at once.
			UIMainController.Instance.GetWindow<UIPopupWindow>("TournamentStart2").OpenPopup(x => { });
			StorageController.Instance.Progress.AddFUEFlags(ProgressData.FUEFlags.TournamentStarted);
			StorageController.Instance.SaveAll();
		}
		else
		{  
			// The rating window goes through the garden events queue at highest priority, with an
			// empty id.
			GameController.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UITournamentRatingWindow>("TournamentRating", x =>
			{
				x.OpenWindow();
			}, GameEventsPriority.Highest, string.Empty));
		}
	}


	/// <summary>
	///  Возвращает score = значение из тура + локальное значение pendingScore
	/// </summary>
	public int GetActualScoreByType(M3TournamentType type)
	{
		// Before the first server list, the saved baseline is used. Example: _prevScores
		// "120|300|0", 15 pending, Week → 315.
		if (_tournamentsReceived)
		{
			var m3t = GetTournamentByType(type);
			int actualScore = m3t == null ? 0 : m3t.Score;
			return actualScore + _pendingScore;
		}

		return GetPrevSavedScoreByType(type) + _pendingScore;
	}


	/// <summary>
	/// Returns TournamentScoreData
	/// </summary>
	public TournamentScoreData GetTournamnetScoreData()
	{
		if (!GameController.Instance.IsUserReadyForTournaments())
		{
			return null;
		}

		var intermediateResultData = new TournamentScoreData();
		for (int i = 0; i < _activeTournaments.Length; i++)
		{
			intermediateResultData.DayIntermediateRD = GetIntermediateResultData(M3TournamentType.Day);
			intermediateResultData.WeekIntermediateRD = GetIntermediateResultData(M3TournamentType.Week);
			intermediateResultData.MonthIntermediateRD = GetIntermediateResultData(M3TournamentType.Month);
		}
		intermediateResultData.isDepositor = StorageController.Instance.IAPHistory.IsDepositor();

		// Null when no type has a non-expired active tournament.
		return (intermediateResultData.DayIntermediateRD == null && intermediateResultData.WeekIntermediateRD == null && intermediateResultData.MonthIntermediateRD == null) ? null : intermediateResultData;
	}


	public void OnConnected()
	{
		GetTournaments();
		TakeTournamentRewards();
	}


	public M3Tournament GetFirstEndingTournament(bool checkForIcon)
	{
		if (!GameController.HasInstance)
		{
			return null;
		}

		var m3t = GetFirstEndingTournament();
		if (m3t != null)
		{
			// EndTournamentTime minus server time is read as seconds. Example: 1800 s left is 30
			// minutes, which is shown when minutesToShowIcon is 30 or more.
			var timeRemain = new TimeSpan(0, 0, m3t.EndTournamentTime - GameServer.Instance.GetServerTime().value);
			if (!checkForIcon || timeRemain.TotalMinutes <= ResourceManager.GetTournamentSettings().minutesToShowIcon)
			{
				return m3t;
			}
		}

		return null;
	}


	/// <summary>
	/// Методы для наследника IMatch3TournamentController
	/// </summary>
	public void OnGameReset()
	{
		// The baseline is taken from tournaments already in memory, then replaced by the saved one
		// if a save is restored.
		_prevScores = GetPrevScoreString();
		// Если мы вошли в игру и у нас есть несколько таких ситуаций, надо их отправить
		if (TryUpdatePendingScoresFromSave())
		{
			PostPendingScore();
		}
		// A fresh interval between 60 and 70 s is drawn on each reset.
		_getRequestDelay = UnityEngine.Random.Range(MIN_REQUEST_DELAY, MAX_REQUEST_DELAY);
	}


	public void OnGameStart()
	{
	}


	/// <summary>
	/// Вызывается при смене сцены
	/// </summary>
	public void OnLevelChanged(string levelName)
	{
		// Entering the garden scene refreshes tournaments and queues popups again for any finished
		// ones still held.
		if ("GardenScene".Equals(levelName))
		{
			GetTournaments();
			TakeTournamentRewards();
		}
	}

	public void OnGameEvent(GameEventArgs args)
	{
	}


	public void Update()
	{
		// Стучимся на сервер за данными по турнирам только если есть истекшие
		bool expired = UpdateExpired();
		// Polls only while some slot is expired. Because _lastGetRequestTime starts at 0, the
		// first qualifying frame polls right away.
		if (expired && Time.time > _lastGetRequestTime)
		{
			_lastGetRequestTime = Time.time + _getRequestDelay;
			GetTournaments();
		}
	}

	TournamentIntermediateResultData GetIntermediateResultData(M3TournamentType type)
	{
		var m3t = ActiveTournamentsGet(type);
		if (m3t != null && !m3t.IsExpired)
		{
			return GetIntermediateResultData(m3t);
		}
		return null;
	}

	bool IsUserShouldReceiveRewardForTournament(int tournamentScore)
	{
		// A reward needs both tournament readiness and a score above zero.
		return GameController.Instance.IsUserReadyForTournaments() && tournamentScore > 0;
	} 

	/// <summary>
	/// Returns true only for slots that were already expired before this call. A slot that expires
	/// during the call notifies windows with TournamentExpired, but counts only from the next call.
	/// </summary>
	bool UpdateExpired()
	{
		bool expired = false;
		for (int i = 0; i < _activeTournaments.Length; ++i)
		{
			var m3t = _activeTournaments[i];
			if (m3t != null)
			{
				expired |= m3t.IsExpired;
				if (!m3t.IsExpired)
				{
					if (GameServer.Instance.GetServerTime().value > m3t.EndTournamentTime)
					{
						m3t.IsExpired = true;
						UIMainController.Instance.NotifyActiveWindows(new UIEventsTournamentArgs
						{
							eventType = UIEventType.TournamentExpired,
							TournamentType = _activeTournaments[i].Type,
						});
					}
				}
			}
		}
		return expired;
	}

	string GetPrevScoreString()
	{
		// Day|Week|Month order matches the indexes read in GetPrevSavedScoreByType; a missing or
		// expired type contributes 0.
		return string.Format("{0}|{1}|{2}", GetPrevScoreForNotExpiredTournamentByType(M3TournamentType.Day), GetPrevScoreForNotExpiredTournamentByType(M3TournamentType.Week), GetPrevScoreForNotExpiredTournamentByType(M3TournamentType.Month));
	}

	void OnGetLeaderboardData(List<M3TournamentLeaderboard> list, Action<bool, List<M3TournamentLeaderboard>> callback)
	{
		// On failure the previously cached leaderboard is still passed back, with succeeded false.
		var succeeded = list != null;
		if (list != null)
		{
			_leaderboard = list;
		}

		if (callback != null)
		{
			callback.Invoke(succeeded, _leaderboard);
		}
	}

	void OnPostScore(List<M3TournamentDTO> res, Action callback)
	{
		if (res != null)
		{
			// Reset only on a non-null response, so failed posts keep their amount.
			_pendingScore = 0;
			_levels = 0;
			UpdateTournaments(res);
			if (callback != null)
			{
				callback.Invoke();
			}
		}
	}

	void OnTournamentFinish(GameServerResponseStatus status, M3TournamentDTO m3t, Action<GameServerResponseStatus, M3TournamentDTO> callback, bool receiveReward)
	{
		if (status == GameServerResponseStatus.Ok)
		{
			if (m3t != null)
			{
				// Analytics is sent only for tournaments still in the finished map that earn a
				// reward.
				if (AnalyticsController.HasInstance && _finishedTournaments.ContainsKey(m3t.m3TourId) && IsUserShouldReceiveRewardForTournament(m3t.score))
				{
					var resultData = GetTournamentResultData(m3t);
					AnalyticsController.Instance.TrackTournamentResult(resultData);
				}

				// Rewards come from the locally stored finished entry; they are granted, the game
				// is saved, then the reward is tracked.
				if (receiveReward && _finishedTournaments.ContainsKey(m3t.m3TourId))
				{
					var m3tData = _finishedTournaments[m3t.m3TourId];
					if (m3tData.rewards != null)
					{
						var rewardList = m3tData.GetRewardList();
						if (rewardList != null)
						{
							rewardList.ReceiveAllRewards(RewardSourceType.Tournament);
							StorageController.Instance.SaveAll(false);
							
							if (AnalyticsController.HasInstance)
							{
								var location = string.Format("tournament_{0}", m3tData.Id);
								AnalyticsController.Instance.TrackReward(rewardList, location, "location");
							}
						}
					}
					_finishedTournaments.Remove(m3t.m3TourId);
				}
				// Removed on any Ok response with data, whether or not a reward was taken.
				_finishedTournaments.Remove(m3t.m3TourId);
			}
		}
		else if (status == GameServerResponseStatus.GameError && m3t != null)
		{
			// GameError also drops the entry; other failures keep it for a later attempt.
			_finishedTournaments.Remove(m3t.m3TourId);
		}

		// The callback runs for every outcome, with the DTO possibly null.
		if (callback != null)
		{
			callback.Invoke(status, m3t);
		}
	}

	TournamentResultData GetTournamentResultData(M3TournamentDTO m3t)
	{
		// Indexed without a check; the one caller checks ContainsKey first.
		var resultM3td = _finishedTournaments[m3t.m3TourId];
		var rewards = resultM3td.GetM3Reward();

		var data = new TournamentResultData();
		data.level = GameController.Instance.GetMatch3Level();
		data.type = m3t.m3TourType;
		data.groupId = m3t.m3TourId;
		data.score = m3t.score;
		data.rank = m3t.position;
		// A consolationAward reward does not count as a win.
		data.isWinner = rewards != null && !rewards.consolationAward;
		data.rewardsList = rewards == null ? null : new RewardsList(rewards.rewards);
		data.isDepositor = StorageController.Instance.IAPHistory.IsDepositor();
		return data;
	}

	TournamentIntermediateResultData GetIntermediateResultData(M3Tournament m3t)
	{
		var rewards = m3t.GetM3Reward();

		var data = new TournamentIntermediateResultData();
		data.type = m3t.Type;
		data.groupId = m3t.Id;
		// Includes the local pending amount.
		data.score = GetActualScoreByType(m3t.Type);
		data.rank = m3t.Position;
		data.isWinner = rewards != null && !rewards.consolationAward;
		data.rewardsList = rewards == null ? null : new RewardsList(rewards.rewards);
		return data;
	}

	void ClearSavePendingScore()
	{
		// Add and Levels are left out of the initializer, so the saved item carries no pending
		// score.
		var data = new M3TournamentSaveItem
		{
			PrevScores = GetPrevScoreString(),
			Frozen = _frozenPost,
		};
		StorageController.Instance.SavesData.TB.M3Tournament = data;
	}

	void SavePendingScore()
	{
		var data = new M3TournamentSaveItem
		{
			Add = _pendingScore,
			Levels = _levels,
			PrevScores = GetPrevScoreString(),
			Frozen = _frozenPost,
		};
		StorageController.Instance.SavesData.TB.M3Tournament = data;
	}

	bool TryUpdatePendingScoresFromSave()
	{
		// Restores only once per controller; later calls return false.
		if (!_pendingScoresUpdated)
		{
			_pendingScoresUpdated = true;
			var data = StorageController.Instance.SavesData.TB.M3Tournament;
			if (data != null)
			{
				// Restores the whole pending state, including the frozen flag and the baseline
				// string.
				_pendingScore = data.Add;
				_levels = data.Levels;
				_prevScores = data.PrevScores;
				_frozenPost = data.Frozen;
				return data.Add > 0; // Првоерка нечего попусту дергать сервер
			}
		}
		return false;
	}

	int GetPrevSavedScoreByType(M3TournamentType type)
	{
		if (string.IsNullOrEmpty(_prevScores))
		{
			return 0;
		}

		var scores = _prevScores.Split('|');
		// A short or malformed string yields 0 for that type.
		if ((int)type >= scores.Length)
		{
			return 0;
		}

		int result;
		return int.TryParse(scores[(int)type], out result) ? result : 0;
	}

	int GetPrevScoreForNotExpiredTournamentByType(M3TournamentType type)
	{
		var m3t = GetTournamentByType(type);
		return (m3t == null || m3t.IsExpired) ? 0 : m3t.Score;
	}

	bool ActiveTournamentsContainsKey(M3TournamentType type)
	{
		return _activeTournaments[(int)type] != null;
	}

	void ActiveTournamentsAdd(M3Tournament m3t)
	{
		_activeTournaments[(int)m3t.Type] = m3t;
	}

	M3Tournament ActiveTournamentsGet(M3TournamentType type)
	{
		return _activeTournaments[(int)type];
	}
	
	/// <summary>
	/// Picks the earliest EndTournamentTime, reading through GameController.Instance.M3Tournaments.
	/// On a tie the later entry in Day, Week, Month order wins. Example: ends 500, 300, 300 →
	/// Month.
	/// </summary>
	M3Tournament GetFirstEndingTournament()
	{
		var maxTime = 0;
		M3Tournament activeTournamentEnd = null;
		var tournaments = new M3Tournament[]
		{
			GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Day),
			GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Week),
			GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Month)
		};

		foreach (var tournament in tournaments)
		{
			if (tournament == null)
			{
				continue;
			}
				if (maxTime == 0)
				{
					maxTime = tournament.EndTournamentTime;
					activeTournamentEnd = tournament;
				}
				else if(maxTime >= tournament.EndTournamentTime)
				{
					maxTime = tournament.EndTournamentTime;
					activeTournamentEnd = tournament;
				}
		}
		return activeTournamentEnd;
	}
}
