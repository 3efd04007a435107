/*
 * Keeps every daily challenge by id, builds them from server JSON and picks the one currently
 * played. A server reply goes through OnGotDailyChallenges, AddChallengesByJson and
 * CreateSpecialOfferByJSON, then UpdateChallangeInfo stores each entry, and
 * OnChallengeCreatedOrUpdated rebuilds the timed list, the current challenge and the notification
 * icon. A won level while a challenge is in Progress raises its unlock count and arms a popup. On
 * return to GardenScene that popup or a reward is queued, and the current challenge is chosen
 * again. Onboarding steps live in StorageController.DCHistory, and ShowFUE both reads and advances
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using SimpleJSON;
using UnityEngine;

public class DailyChallengeSystem : IGameUnit
{
	/// <summary>
	/// Fixed culture for the exact "yyyy-MM-dd" start and end dates, so the device locale plays no
	/// part in parsing.
	/// </summary>
	private readonly CultureInfo _enUS = new CultureInfo("en-US");

	/// <summary>
	/// Every known challenge by id; UpdateChallangeInfo adds new entries or replaces existing ones.
	/// </summary>
	private readonly Dictionary<string, DailyChallenge> _challenges = new Dictionary<string, DailyChallenge>();

	/// <summary>
	/// Reused by LogChallenges, which resets Length to 0 before each message.
	/// </summary>
	private readonly StringBuilder _cachedStringBuilder = new StringBuilder();

	/// <summary>
	/// One shared event object that UpdateChallenges sends to the open windows.
	/// </summary>
	private readonly UIEventsArgs _cachedUIEventAtgs = new UIEventsArgs
	{
		eventType = UIEventType.ChallengeUpdated
	};

	/// <summary>
	/// Set to true when the dc_dog_feed FUE is shown and the steps reach Done.
	/// </summary>
	public bool isFUEWasShowed;

	private DailyChallenge _currentPlayingChallenge;

	/// <summary>
	/// Challenges for which IsTimedOffer is true, rebuilt after each load or refresh;
	/// UpdateTimedChallenges polls them.
	/// </summary>
	private DailyChallenge[] _timedChallengesArray;

	/// <summary>
	/// The challenge that was current on return to GardenScene; the popups queued there and in
	/// OnQuestCompleted read it.
	/// </summary>
	private DailyChallenge _previousPlayingChallenge;

	/// <summary>
	/// Set by OnLevelFinished; cleared by OnLevelFailed, or in OnLevelChanged once the popup or
	/// reward has been queued.
	/// </summary>
	private bool _canShowProgressPopUp;

	/// <summary>
	/// Set when the granted reward has a quest to play, so that OnQuestCompleted shows the progress
	/// popup once and then clears the flag.
	/// </summary>
	private bool _showProgressAfterQuest;

	/// <summary>
	/// Onboarding steps, stored as an int in DCHistory.FUEStep; ShowFUE moves ClosedChestPopUp to
	/// OnceDogDC, FedHisDog to Done and WonDc to ChestFue.
	/// </summary>
	public enum FUEsStep
	{
		None,
		OnceTheIcon,
		OpenedDCWindow,
		FirstDCMatch3,
		PreWin,
		WonDc,
		ChestFue,
		ClosedChestPopUp,
		OnceTheIcon2,
		OnceDogDC,
		FedHisDog,
		Done
	}

	/// <summary>
	/// Bit flags kept in DCHistory.FUEPlantStep and combined, e.g. DCDress (0x20) plus DcPet (0x40)
	/// gives 0x60; Completed is int.MaxValue, with every bit up to bit 30 set.
	/// </summary>
	public enum FUEsPlantStep
	{
		None = 0,
		DCGarden = 1,
		DCWinGarden = 2,
		DCPlant = 4,
		DCCraft = 8,
		DCPlantReward = 0x10,
		DCDress = 0x20,
		DcPet = 0x40,
		Completed = int.MaxValue
	}

	private void LoadDailyChallengesFromServer()
	{
		MonoSingleton<Assets.Scripts.Server.Server>.Instance.GetDailyChallenges(OnGotDailyChallenges);
	}

	/// <summary>
	/// Asks the server only when GameServer reports being online; a later ConnectionStatusChanged
	/// event calls this again.
	/// </summary>
	private void LoadFromServerByEvent()
	{
		if (GameServer.Instance.IsOnline())
		{
			LoadDailyChallengesFromServer();
		}
	}

	public Dictionary<string, DailyChallenge> GetDailyChallenges()
	{
		return _challenges;
	}

	/// <summary>
	/// Returns null for an id that is not loaded.
	/// </summary>
	public DailyChallenge GetDailyChallengeById(string id)
	{
		if (_challenges.ContainsKey(id))
		{
			return _challenges[id];
		}
		return null;
	}

	/// <summary>
	/// Builds a new dictionary on each call, holding the challenges for which IsAvailable is true
	/// that are neither Completed nor Failed.
	/// </summary>
	public Dictionary<string, DailyChallenge> GetAvailableDailyChallenges()
	{
		Dictionary<string, DailyChallenge> dictionary = new Dictionary<string, DailyChallenge>();
		{
			foreach (KeyValuePair<string, DailyChallenge> challenge in _challenges)
			{
				if (challenge.Value.IsAvailable() && challenge.Value.CurrentState != DailyChallengeState.Completed && challenge.Value.CurrentState != DailyChallengeState.Failed)
				{
					dictionary.Add(challenge.Key, challenge.Value);
				}
			}
			return dictionary;
		}
	}

	public void UpdateChallenges()
	{
		UIMainController.Instance.NotifyActiveWindows(_cachedUIEventAtgs);
	}

	public DailyChallengeSO GetDailyChallengeSO(string id)
	{
		// A null or empty id returns null without a bundle lookup.
		if (string.IsNullOrEmpty(id))
		{
			return null;
		}
		return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<DailyChallengeSO>("settings", id, true);
	}

	public DailyChallenge GetCurrentPlayingChallenge()
	{
		return _currentPlayingChallenge;
	}

	public void SetCurrentPlayingChallenge(DailyChallenge challenge)
	{
		_currentPlayingChallenge = challenge;
	}

	/// <summary>
	/// Asks each timed challenge to check expiry now; does nothing until the first list has been
	/// built.
	/// </summary>
	public void UpdateTimedChallenges()
	{
		if (_timedChallengesArray != null)
		{
			for (int i = 0; i < _timedChallengesArray.Length; i++)
			{
				_timedChallengesArray[i].CheckExpiredNow();
			}
		}
	}

	public void ChangeFUEStep(FUEsStep nextStep)
	{
		MonoSingleton<StorageController>.Instance.DCHistory.FUEStep = (int)nextStep;
	}

	public FUEsStep GetFUEStep()
	{
		return (FUEsStep)MonoSingleton<StorageController>.Instance.DCHistory.FUEStep;
	}

	private void CreateTimedChallengesList()
	{
		if (_challenges != null)
		{
			_timedChallengesArray = _challenges.Values.Where((DailyChallenge x) => x.IsTimedOffer()).ToArray();
		}
	}

	/// <summary>
	/// Server callback. On a failed request, or when parsing throws, the icon is set with null; in
	/// debug mode the raw reply is logged first.
	/// </summary>
	private void OnGotDailyChallenges(bool success, string resp)
	{
		if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			Debug.Log(resp);
		}
		if (success)
		{
			try
			{
				AddChallengesByJson(resp);
				return;
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				TryShowChallengeIcon(null);
				return;
			}
		}
		TryShowChallengeIcon(null);
	}

	/// <summary>
	/// Builds one challenge from a server entry. It returns null when the id is empty, when no
	/// DailyChallengeSO of that name is in the settings bundle, or when the type maps to Unknown.
	/// </summary>
	public DailyChallenge CreateSpecialOfferByJSON(JSONNode json)
	{
		string text = json["id"];
		DailyChallengeSO dailyChallengeSO = MonoSingleton<GameController>.Instance.DailyChallenges.GetDailyChallengeSO(text);
		if (string.IsNullOrEmpty(text) || dailyChallengeSO == null)
		{
			return null;
		}
		DailyChallenge dailyChallenge;
		DailyChallenge obj = new DailyChallenge
		{
			DCSO = dailyChallengeSO,
			Id = text,
			Type = DailyChallengeExtensions.GetCurrencyType(json["type"])
		};
		dailyChallenge = obj;
		if (dailyChallenge.Type == DailyChallengeType.Unknown)
		{
			Debug.LogError("Unknown challenge type");
			return null;
		}
		dailyChallenge.MinMatch3Level = json["minm3"].AsInt;
		dailyChallenge.MaxMatch3Level = json["maxm3"].AsInt;
		dailyChallenge.IsReplayable = json["replayable"].AsBool;
		// A missing or otherwise formatted date leaves StartTime or EndTime unchanged; a parsed
		// date is stored as Unix time.
		if (json["start"] != null && DateTime.TryParseExact(json["start"], "yyyy-MM-dd", _enUS, DateTimeStyles.None, out var result))
		{
			dailyChallenge.StartTime = DateTimeUtils.DateTimeToUnixTime(result);
		}
		if (json["end"] != null && DateTime.TryParseExact(json["end"], "yyyy-MM-dd", _enUS, DateTimeStyles.None, out var result2))
		{
			dailyChallenge.EndTime = DateTimeUtils.DateTimeToUnixTime(result2);
		}
		return dailyChallenge;
	}

	private void AddChallengesByJson(string jsonString)
	{
		// The first successful load moves onboarding from None to OnceTheIcon, which is the step
		// dc_appear waits for.
		if (GetFUEStep() == FUEsStep.None)
		{
			ChangeFUEStep(FUEsStep.OnceTheIcon);
		}
		// Expects a top-level "data" array; without one jSONArray is null, the loop throws, and
		// the catch in OnGotDailyChallenges handles it.
		JSONArray jSONArray = JSON.Parse(jsonString)["data"] as JSONArray;
		for (int i = 0; i < jSONArray.Count; i++)
		{
			// Entries that CreateSpecialOfferByJSON rejects come back as null, and
			// UpdateChallangeInfo skips them.
			UpdateChallangeInfo(CreateSpecialOfferByJSON(jSONArray[i]));
		}
		OnChallengeCreatedOrUpdated();
	}

	/// <summary>
	/// Re-applies every stored challenge; the keys are copied to a list first so _challenges can be
	/// written during the loop.
	/// </summary>
	public void UpdateChallangesInfo()
	{
		if (_challenges == null)
		{
			return;
		}
		List<string> list = new List<string>(_challenges.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			UpdateChallangeInfo(_challenges[list[i]]);
		}
		OnChallengeCreatedOrUpdated();
	}

	/// <summary>
	/// The timed list and the current challenge are rebuilt from the updated dictionary before the
	/// icon is set from them.
	/// </summary>
	private void OnChallengeCreatedOrUpdated()
	{
		LogChallenges();
		CreateTimedChallengesList();
		SetCurrentPlayingChallenge(GetAvailableChallenge());
		DailyChallenge currentPlayingChallenge = GetCurrentPlayingChallenge();
		TryShowChallengeIcon(currentPlayingChallenge);
	}

	/// <summary>
	/// Plays the start action only while LookedChallengeStartScene is false; OnQuestCompleted sets
	/// it once that quest finishes.
	/// </summary>
	public void TryPlayStartChallengeAction()
	{
		DailyChallenge currentPlayingChallenge = GetCurrentPlayingChallenge();
		if (currentPlayingChallenge != null && !currentPlayingChallenge.GetOrCreateChallengeProgress().LookedChallengeStartScene)
		{
			TryPlayChallengeAction(currentPlayingChallenge.DCSO.startActionName);
		}
	}

	/// <summary>
	/// Reads the quest's action list by id; only when that read succeeds are the quest-finish
	/// actions added and the ActionManager started.
	/// </summary>
	public void TryPlayChallengeAction(string questID)
	{
		if (string.IsNullOrEmpty(questID))
		{
			return;
		}
		Quest quest = new Quest
		{
			Id = questID
		};
		if (MonoSingleton<ActionManager>.Instance.ReadXMLListSc(questID, quest))
		{
			MonoSingleton<ActionManager>.Instance.AddQuestFinishFinalActions(quest);
			MonoSingleton<ActionManager>.Instance.Start();
		}
	}

	/// <summary>
	/// Adds the challenge or replaces it by Id, so a newer server entry wins, then recalculates its
	/// expiry; null is ignored.
	/// </summary>
	public void UpdateChallangeInfo(DailyChallenge challengeByJSON)
	{
		if (challengeByJSON != null)
		{
			UpdateHistory(challengeByJSON);
			if (_challenges.ContainsKey(challengeByJSON.Id))
			{
				_challenges[challengeByJSON.Id] = challengeByJSON;
			}
			else
			{
				_challenges.Add(challengeByJSON.Id, challengeByJSON);
			}
			_challenges[challengeByJSON.Id].RecalculateExpired();
		}
	}

	private void TryShowChallengeIcon(DailyChallenge ch)
	{
		UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		window.notificationsPanel.SetChallengeIcon(ch);
	}

	private void UpdateHistory(DailyChallenge challengeByJson)
	{
	}

	/// <summary>
	/// Clamps the index to 0..Match3LevelListLength(), e.g. -3 becomes 0, and 12 with a length of
	/// 10 becomes 10. Nothing is stored without a current challenge and its history item.
	/// </summary>
	public void SetCurrentChallengeLevel(int levelIndex)
	{
		DailyChallenge currentPlayingChallenge = GetCurrentPlayingChallenge();
		if (currentPlayingChallenge != null)
		{
			DailyChallengeHistoryItem itemById = MonoSingleton<StorageController>.Instance.DCHistory.GetItemById(currentPlayingChallenge.Id);
			if (itemById != null)
			{
				if (levelIndex < 0)
				{
					levelIndex = 0;
				}
				itemById.M3Index = Mathf.Min(levelIndex, currentPlayingChallenge.Match3LevelListLength());
			}
		}
	}

	/// <summary>
	/// Removes the saved history of every known challenge, requesting a save after each removal,
	/// then notifies the open windows.
	/// </summary>
	public void ClearChallengesSave()
	{
		foreach (DailyChallenge challenge in _challenges.Values)
		{
			DailyChallengeHistoryItem itemById = MonoSingleton<StorageController>.Instance.DCHistory.GetItemById(challenge.Id);
			if (itemById != null)
			{
				MonoSingleton<StorageController>.Instance.DCHistory.RemoveById(itemById.Id);
				MonoSingleton<StorageController>.Instance.SaveAll(immediately: false);
			}
		}
		UpdateChallenges();
	}

	/// <summary>
	/// Debug mode only. Writes each id with its availability as an int, e.g. "Challenges
	/// availability: a-1 b-0 ".
	/// </summary>
	private void LogChallenges()
	{
		if (_challenges == null || !ResourceManager.GetGeneralSettings().DebugMode)
		{
			return;
		}
		_cachedStringBuilder.Length = 0;
		_cachedStringBuilder.Append("Challenges availability: ");
		foreach (DailyChallenge value in _challenges.Values)
		{
			_cachedStringBuilder.Append(value.Id);
			_cachedStringBuilder.Append('-');
			_cachedStringBuilder.Append((int)value.GetAvailability());
			_cachedStringBuilder.Append(' ');
		}
		Debug.LogWarning(_cachedStringBuilder.ToString());
	}

	/// <summary>
	/// Shows onboarding popups by name, gated by the stored step. It is skipped while the
	/// ActionManager runs.
	/// </summary>
	public void ShowFUE(string fueName, FUEParams parameters = null)
	{
		if (MonoSingleton<ActionManager>.HasInstance && MonoSingleton<ActionManager>.Instance.IsRunning)
		{
			return;
		}
		GeneralSettings generalSettings = ResourceManager.GetGeneralSettings();
		// && binds before ||, so this returns for a null name, or outside Production when
		// DisableGardenSceneFUE is set.
		if (generalSettings.environment != GeneralSettings.Environment.Production && generalSettings.DisableGardenSceneFUE || fueName == null)
		{
			return;
		}
		switch (fueName)
		{
		case "dc_appear":
			// At OnceTheIcon the popup shows without advancing; at ClosedChestPopUp it shows and
			// moves to OnceDogDC.
			if (GetFUEStep() == FUEsStep.OnceTheIcon)
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: false);
			}
			else if (GetFUEStep() == FUEsStep.ClosedChestPopUp)
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: false);
				ChangeFUEStep(FUEsStep.OnceDogDC);
			}
			break;
		case "dc_dog_feed":
			if (GetFUEStep() == FUEsStep.FedHisDog)
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: false);
				ChangeFUEStep(FUEsStep.Done);
				isFUEWasShowed = true;
			}
			break;
		case "dc_chest":
			if (GetFUEStep() == FUEsStep.ChestFue)
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: false);
			}
			break;
		case "dc_enter_match3":
			if (GetFUEStep() == FUEsStep.FirstDCMatch3)
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: true);
			}
			break;
		case "dc_win":
		{
			// Needs DCFUEParams and step WonDc. A skin win, when CheckFUEFlags passes for DCDress
			// and Alice has that skin, shows the popup, moves to ChestFue and adds the DCDress
			// flag. Otherwise a Dog pet win shows dc_dog_win and adds DcPet.
			DCFUEParams dCFUEParams = parameters as DCFUEParams;
			if (dCFUEParams == null || GetFUEStep() != FUEsStep.WonDc)
			{
				break;
			}
			if (dCFUEParams.SkinName != null && FueUtils.CheckFUEFlags(MonoSingleton<StorageController>.Instance.DCHistory.FUEPlantStep, FUEsPlantStep.None, FUEsPlantStep.DCDress))
			{
				CharacterSystem.BaseCharacter characterByName = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName("Alice");
				if (characterByName != null && characterByName.CheckCharacterSkin(dCFUEParams.SkinName))
				{
					MonoSingleton<GameController>.Instance.FUE.ShowFUE(fueName, parameters, highlightButton: true);
					ChangeFUEStep(FUEsStep.ChestFue);
					MonoSingleton<StorageController>.Instance.DCHistory.AddFUEPlantFlag(FUEsPlantStep.DCDress);
				}
			}
			else if ("Dog".Equals(dCFUEParams.PetName) && FueUtils.CheckFUEFlags(MonoSingleton<StorageController>.Instance.DCHistory.FUEPlantStep, FUEsPlantStep.None, FUEsPlantStep.DcPet))
			{
				MonoSingleton<GameController>.Instance.FUE.ShowFUE("dc_dog_win", parameters, highlightButton: false);
				MonoSingleton<StorageController>.Instance.DCHistory.AddFUEPlantFlag(FUEsPlantStep.DcPet);
			}
			break;
		}
		}
	}

	/// <summary>
	/// First shows the progress popup that OnLevelChanged deferred for a reward quest. Then, if the
	/// quest is some challenge's start action, it marks that start scene as seen.
	/// </summary>
	public void OnQuestCompleted(Quest quest)
	{
		if (_previousPlayingChallenge != null && _showProgressAfterQuest)
		{
			_showProgressAfterQuest = false;
			MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIChallengesProgressPopup>("ChallengeProgressPopup", delegate(UIChallengesProgressPopup x)
			{
				x.SetData(_previousPlayingChallenge, fromM3: true);
				x.OpenWindow();
			}, GameEventsPriority.Normal, string.Empty));
		}
		if (quest != null)
		{
			// When no challenge matches, the default pair's Value is null.
			DailyChallenge dailyChallenge = _challenges.FirstOrDefault((KeyValuePair<string, DailyChallenge> x) => quest.Id.Equals(x.Value.DCSO.startActionName)).Value;
			if (dailyChallenge != null)
			{
				dailyChallenge.GetOrCreateChallengeProgress().LookedChallengeStartScene = true;
			}
		}
	}

	/// <summary>
	/// An available Holiday challenge comes first. Otherwise the playable pick's id is saved to
	/// Progress so the same one is chosen next time; a holiday pick leaves that saved id unchanged.
	/// </summary>
	public DailyChallenge GetAvailableChallenge()
	{
		DailyChallenge dailyChallenge = _challenges.Values.FirstOrDefault((DailyChallenge x) => x.Type == DailyChallengeType.Holiday && x.IsAvailable());
		if (dailyChallenge == null)
		{
			dailyChallenge = GetCurrentPlayableChallenge();
			if (dailyChallenge != null)
			{
				MonoSingleton<StorageController>.Instance.Progress.CurrentPlayableChallenge = dailyChallenge.Id;
			}
		}
		return dailyChallenge;
	}

	/// <summary>
	/// Prefers the saved id while it is still available, else the first available challenge in
	/// dictionary order, else null.
	/// </summary>
	private DailyChallenge GetCurrentPlayableChallenge()
	{
		string currentPlayableChallenge = MonoSingleton<StorageController>.Instance.Progress.CurrentPlayableChallenge;
		if (!string.IsNullOrEmpty(currentPlayableChallenge) && _challenges.ContainsKey(currentPlayableChallenge))
		{
			DailyChallenge dailyChallenge = _challenges[currentPlayableChallenge];
			if (dailyChallenge.IsAvailable())
			{
				return dailyChallenge;
			}
		}
		return _challenges.Values.FirstOrDefault((DailyChallenge x) => x.IsAvailable());
	}

	public void OnLevelFinished()
	{
		// Needs a current challenge; OnGameEvent checks for one before calling.
		GetCurrentPlayingChallenge().AddCurrentUnlockCount();
		_canShowProgressPopUp = true;
	}

	public void OnLevelFailed()
	{
		_canShowProgressPopUp = false;
	}

	public void OnGameStart()
	{
	}

	public void OnGameReset()
	{
	}

	public void OnLevelChanged(string levelName)
	{
		// Acts only on entering GardenScene with challenges loaded.
		if (!"GardenScene".Equals(levelName) || _challenges.Count <= 0)
		{
			return;
		}
		_previousPlayingChallenge = GetCurrentPlayingChallenge();
		if (_previousPlayingChallenge != null && _canShowProgressPopUp)
		{
			ChallengeRewardData curChallengeRD = _previousPlayingChallenge.GetRewardByLevelNumber(_previousPlayingChallenge.GetCurrentMatch3UnlockCount());
			// A default ChallengeRewardData for the new unlock count means this level has no
			// reward, so only the progress popup is queued.
			if (curChallengeRD.Equals(default(ChallengeRewardData)))
			{
				_canShowProgressPopUp = false;
				MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIChallengesProgressPopup>("ChallengeProgressPopup", delegate(UIChallengesProgressPopup x)
				{
					x.SetData(_previousPlayingChallenge, fromM3: true);
					x.OpenWindow();
				}, GameEventsPriority.Normal, string.Empty));
			}
			else
			{
				// The reward is given once; a reward's cutscene is followed by the progress popup (OnQuestCompleted).
				_showProgressAfterQuest = !string.IsNullOrEmpty(curChallengeRD.questToPlay);
				_canShowProgressPopUp = false;
				// The reward is granted here, before its popup is queued, so the popup receives
				// the reward object it shows.
				BaseReward bReward = BaseReward.CreateRewardByType(curChallengeRD.type, curChallengeRD.amount, curChallengeRD.reqName, curChallengeRD.additionalName);
				bReward.ReceiveReward(default(RecieveRewardData));
				MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIChallengeRewardPopUp>("ChallengeRewardPopup", delegate(UIChallengeRewardPopUp x)
				{
					x.SetData(_previousPlayingChallenge, curChallengeRD, bReward, false);
					x.OpenWindow();
				}, GameEventsPriority.Normal, string.Empty));
			}
		}
		// Chooses the current challenge again; when none is available, challenges are requested
		// from the server without an online check.
		SetCurrentPlayingChallenge(GetAvailableChallenge());
		DailyChallenge currentPlayingChallenge = GetCurrentPlayingChallenge();
		if (currentPlayingChallenge != null)
		{
			TryShowChallengeIcon(currentPlayingChallenge);
		}
		else
		{
			LoadDailyChallengesFromServer();
		}
	}

	// The challenges come from the game server once it is online; a level won while the current
	// challenge is played moves it on.
	public void OnGameEvent(GameEventArgs args)
	{
		if (args.eventType == GameEventType.ConnectionStatusChanged)
		{
			LoadFromServerByEvent();
		}
		else if (args.eventType == GameEventType.LevelCompleted && GetCurrentPlayingChallenge() != null && GetCurrentPlayingChallenge().CurrentState == DailyChallengeState.Progress)
		{
			OnLevelFinished();
			MonoSingleton<StorageController>.Instance.SaveAll(immediately: false);
		}
	}
}
