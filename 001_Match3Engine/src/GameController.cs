/*
 * The game's hub, kept across scenes. It reads and changes the player's values, which live in the
 * saves (StorageController): coins, stars, hearts (one comes back every heartRecoveryTime seconds
 * up to maxHearts, none is lost while unlimited hearts last) and boosters. It hosts the game's parts
 * and hands them out; the parts that are game units hear of the game's start (OnGameReset, then
 * OnGameStart), of each scene loaded (OnLevelChanged) and of each game event (RaiseEvent), and the
 * updateable ones are updated each frame. In the garden it runs the garden's queue of popups and
 * actions and the actions kept for the next garden load, and opens the garden's main window (GameUI)
 * as the garden loads. Losing a match-3 level costs a heart and tells OnLoseLife; quitting one goes
 * back to the garden, where a Facebook player's progress is reconciled with the account's on the game
 * server (OnMapResolverBehaviour). It hands out the currencies' manager and finds the garden's camera; the town's
 * parts (the garden's buildings) stand in GameController.Town.cs. The other parts stand in files of their
 * own: the plantation in GameController.Parts.cs, the daily challenges,
 * the calendar and the tournaments in GameController.DailyChallenges.cs, GameController.Calendar.cs and
 * GameController.Tournaments.cs, the special events in GameController.SpecialEvents.cs; the daily bonus
 * is made in GameController.DailyBonus.cs. A push notification's reward tokens are read as it comes.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using WSocket;

public partial class GameController : MonoSingleton<GameController>
{
	public UnityEvent OnLoseLife = new UnityEvent();

	private readonly List<IGameUnit> _units = new List<IGameUnit>();

	private readonly List<Action> _actionsOnGardenLoad = new List<Action>();

	private readonly HashSet<BoosterType> _selectedBoosters = new HashSet<BoosterType>();

	[SerializeField]
	private CrossCurrencyManagerImpl _currencyGetter;

	public GameEventsQueue GardenSceneGameEventsQueue { get; private set; }

	public UINotificationsController UINotifications { get; private set; }

	/// <summary>
	/// Minutes between the last save of the previous run and this start.
	/// </summary>
	public int AbsenceTimeInMinutes { get; private set; }

	public ICrossCurrencyManager CurrencyGetter
	{
		get { return _currencyGetter; }
	}

	public bool IsMatch3State
	{
		get { return GameConstants.MATCH3_SCENE.Equals(SceneManager.GetActiveScene().name); }
	}

	public bool IsLocationState
	{
		get { return GameConstants.GARDEN_SCENE.Equals(SceneManager.GetActiveScene().name); }
	}

	partial void CreateSpecialEvents();

	partial void CreateDailyBonus();

	partial void CreateDailyChallengesParts();

	partial void CreateParts();

	partial void CreateTournamentsParts();

	partial void CreateCalendarParts();

	partial void CreateNotifications();

	partial void CreateTownParts();

	partial void CreateSocialParts();

	partial void CreateMailSystem();

	partial void CreateJournal();

	partial void CreateAdsParts();

	partial void CreateShopParts();

	partial void CreateMagicBoxParts();

	partial void CreateFUEParts();

	partial void CreateCharacters();

	partial void CreatePetsParts();

	partial void CreateSpecialOffersParts();

	partial void OnSpecialOffersGardenLoaded();

	partial void UpdateSpecialOffers();

	partial void OnDailyChallengesLevelChanged(string levelName);

	partial void OnPartsLevelChanged(string levelName);

	partial void OnDailyBonusLevelChanged(string levelName);

	partial void OnTournamentsLevelChanged(string levelName);

	partial void OnGardenLoaded();

	partial void OnTeamsGardenLoaded();

	private PNController _pn;

	partial void OnTownGardenLoaded();

	private static StorageController Storage
	{
		get { return MonoSingleton<StorageController>.Instance; }
	}

	private static ProgressData Progress
	{
		get { return Storage.Progress; }
	}

	// A push notification came: the reward tokens that it brought are read.
	public void OnPNReceived()
	{
		_pn.ReadRewardTokens();
	}

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
		UINotifications = new UINotificationsController();

		int saveTime = Progress.SaveTime;
		AbsenceTimeInMinutes = saveTime > 0 ? Math.Max(0, DateTimeUtils.GetCurrentTime() - saveTime) / 60 : 0;
		UpdateHearts();

		GardenSceneGameEventsQueue = new GameEventsQueue();
		CreateSpecialEvents();
		CreateDailyBonus();
		CreateTownParts();
		CreateNotifications();
		CreateSocialParts();
		CreateMailSystem();
		CreateJournal();
		CreateAdsParts();
		CreateShopParts();
		CreateMagicBoxParts();
		CreateFUEParts();
		CreateCharacters();
		CreatePetsParts();
		CreateSpecialOffersParts();
		CreateDailyChallengesParts();
		CreateParts();
		CreateCalendarParts();
		CreateTournamentsParts();
		_pn = new PNController();
		_units.Add(_pn);

		SceneManager.sceneLoaded += OnSceneLoaded;

		foreach (IGameUnit unit in _units)
		{
			unit.OnGameReset();
		}
		foreach (IGameUnit unit in _units)
		{
			unit.OnGameStart();
		}
		RaiseEvent(new GameEventArgs { eventType = GameEventType.ProgressLoaded });
		OnLevelChanged(SceneManager.GetActiveScene().name);
	}

	private void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void Update()
	{
		UpdateHearts();
		foreach (IGameUnit unit in _units)
		{
			IUpdateableUnit updateable = unit as IUpdateableUnit;
			if (updateable != null)
			{
				updateable.Update();
			}
		}
		UpdateSpecialOffers();
		if (IsLocationState)
		{
			GardenSceneGameEventsQueue.Update();
		}
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		OnLevelChanged(scene.name);
	}

	private void OnLevelChanged(string levelName)
	{
		UINotifications.OnLevelChanged(levelName);
		OnDailyBonusLevelChanged(levelName);
		OnDailyChallengesLevelChanged(levelName);
		OnPartsLevelChanged(levelName);
		OnTournamentsLevelChanged(levelName);

		if (!GameConstants.GARDEN_SCENE.Equals(levelName))
		{
			// The window system outlives the garden: its main window goes with it.
			if (UIMainController.HasInstance && UIMainController.Instance.HasWindow(UIWindowType.GameUI.ToString()))
			{
				UIMainController.Instance.MainUIDialog.CloseWindow(false);
			}
			return;
		}
		OnGardenLoaded();
		OnTownGardenLoaded();
		if (UIMainController.HasInstance)
		{
			UIMainController.Instance.MainUIDialog.OpenWindow();
		}
		OnSpecialOffersGardenLoaded();
		OnTeamsGardenLoaded();
		Action[] actions = _actionsOnGardenLoad.ToArray();
		_actionsOnGardenLoad.Clear();
		foreach (Action action in actions)
		{
			action();
		}
	}

	public void RaiseEvent(GameEventArgs args)
	{
		foreach (IGameUnit unit in _units.ToArray())
		{
			unit.OnGameEvent(args);
		}
	}

	public void AddActionOnGardenLoad(Action action)
	{
		_actionsOnGardenLoad.Add(action);
	}

	public void OnChapterSwitch()
	{
		Storage.SaveAll(true);
	}

	/// <summary>
	/// The garden's camera: the main camera's controller (which the garden's camera carries), null in a
	/// scene without a camera.
	/// </summary>
	public CameraController GetMainCamera()
	{
		Camera camera = Camera.main;
		return camera != null ? camera.GetComponent<CameraController>() ?? camera.gameObject.AddComponent<CameraController>() : null;
	}

	public ProgressData GetProgress()
	{
		return Progress;
	}

	public string GetUserInput(string key)
	{
		return Storage.SavesData.IB.GetUserInput(key);
	}

	public void SetUserInput(string key, string value)
	{
		Storage.SavesData.IB.SetUserInput(key, value);
		Storage.SaveAll();
	}

	#region Coins and stars

	public int GetCoins()
	{
		return Progress.Coins;
	}

	public void AddCoins(int amount, bool ignoreSave = false, bool refreshUI = true, bool forceSave = false)
	{
		Progress.Coins += amount;
		NotifyValueChanged(UIEventType.CoinsUpdated, Progress.Coins);
		Save(ignoreSave, forceSave);
	}

	/// <summary>
	/// Takes the coins only when there are enough of them.
	/// </summary>
	public bool TrySpendCoins(int amount, bool ignoreSave = false)
	{
		if (amount > Progress.Coins)
		{
			return false;
		}
		Progress.Coins -= amount;
		NotifyValueChanged(UIEventType.CoinsUpdated, Progress.Coins);
		Save(ignoreSave, false);
		return true;
	}

	/// <summary>
	/// The caller shows the reward itself; the top panel follows the new balance.
	/// </summary>
	public void AddFbRewardCoins(int amount)
	{
		AddCoins(amount, false, false);
	}

	public int GetStars()
	{
		return Progress.Stars;
	}

	public int GetFrendies()
	{
		return Storage.SavesData.GR.GetResourceAmount(CrossCurrency.Frendies);
	}

	#endregion

	#region Hearts

	public int GetHearts()
	{
		UpdateHearts();
		return Progress.Hearts;
	}

	public void AddHearts(int count)
	{
		Progress.Hearts += count;
		UpdateHearts();
		NotifyValueChanged(UIEventType.HeartsUpdated, Progress.Hearts);
		Storage.SaveAll();
	}

	public bool IsHeartsLimitReached()
	{
		return GetHearts() >= ResourceManager.GetGameSettings().maxHearts;
	}

	/// <summary>
	/// False while unlimited hearts last: a lost level then costs no heart.
	/// </summary>
	public bool CanSubstractHeart()
	{
		return GetTimeLeftNotLoseHearts() <= 0;
	}

	/// <summary>
	/// Tells whether a heart is on its way back and, if so, the time (unix seconds) it comes.
	/// </summary>
	public bool IsWaitingForNextHeart(out int nextHeartTime)
	{
		UpdateHearts();
		nextHeartTime = Progress.WaitingForNextHeart ? Progress.NextHeartRecoveryTime : 0;
		return Progress.WaitingForNextHeart;
	}

	/// <summary>
	/// Seconds left of unlimited hearts, 0 when there are none.
	/// </summary>
	public int GetTimeLeftNotLoseHearts()
	{
		return Math.Max(0, Progress.InfiniteHeartsEndTime - DateTimeUtils.GetCurrentTime());
	}

	/// <summary>
	/// Adds seconds of unlimited hearts, from now or from the end of those that still last.
	/// </summary>
	public void AddInfiniteHearts(int seconds)
	{
		int now = DateTimeUtils.GetCurrentTime();
		Progress.InfiniteHeartsEndTime = Math.Max(now, Progress.InfiniteHeartsEndTime) + seconds;
		NotifyValueChanged(UIEventType.HeartsUpdated, Progress.Hearts);
		Storage.SaveAll();
	}

	/// <summary>
	/// Seconds left of an unlimited booster: unlimited hearts are the NotSpendHearts booster; the
	/// saves keep the end time of the others (SavesData.InfiniteBoosters).
	/// </summary>
	public int GetTimeInfinityBooster(BoosterType type)
	{
		return type == BoosterType.NotSpendHearts ? GetTimeLeftNotLoseHearts()
			: Math.Max(0, Storage.SavesData.GetInfiniteBoosterEndTime(type) - DateTimeUtils.GetCurrentTime());
	}

	/// <summary>
	/// Brings back the hearts whose recovery time has passed and starts the wait for the next one
	/// while the hearts are below the limit.
	/// </summary>
	private void UpdateHearts()
	{
		ProgressData progress = Progress;
		GameSettings settings = ResourceManager.GetGameSettings();
		int now = DateTimeUtils.GetCurrentTime();
		int hearts = progress.Hearts;
		if (progress.Hearts >= settings.maxHearts)
		{
			progress.WaitingForNextHeart = false;
			return;
		}
		if (!progress.WaitingForNextHeart)
		{
			progress.WaitingForNextHeart = true;
			progress.NextHeartRecoveryTime = now + settings.heartRecoveryTime;
			return;
		}
		while (progress.Hearts < settings.maxHearts && progress.NextHeartRecoveryTime <= now)
		{
			progress.Hearts++;
			progress.NextHeartRecoveryTime += settings.heartRecoveryTime;
		}
		if (progress.Hearts >= settings.maxHearts)
		{
			progress.WaitingForNextHeart = false;
		}
		if (progress.Hearts != hearts)
		{
			NotifyValueChanged(UIEventType.HeartsUpdated, progress.Hearts);
		}
	}

	#endregion

	#region Boosters

	/// <summary>
	/// The player's resources as the tutorial hands them out (a free hammer).
	/// </summary>
	public readonly GameResources GameResources = new GameResources();

	public int GetBoosterCount(BoosterType type)
	{
		return Storage.SavesData.GetBoosterCount(type);
	}

	public void AddBooster(BoosterType type, int amount)
	{
		Storage.SavesData.AddBoosters(type, amount);
		NotifyValueChanged(UIEventType.BoostersUpdated, GetBoosterCount(type));
		Storage.SaveAll();
	}

	/// <summary>
	/// Spends one booster of the type; false when there is none.
	/// </summary>
	public bool UseBooster(BoosterType type)
	{
		int count = GetBoosterCount(type);
		if (count <= 0)
		{
			return false;
		}
		Storage.SavesData.SetBoosterCount(type, count - 1);
		NotifyValueChanged(UIEventType.BoostersUpdated, count - 1);
		Storage.SaveAll();
		return true;
	}

	public bool IsAnyBoosterExists()
	{
		return Storage.SavesData.GetBoosters().Count > 0;
	}

	public bool IsBoosterLocked(BoosterType type)
	{
		return GetMatch3Level() < ResourceManager.GetGameSettings().GetBoosterMinMatch3Level(type);
	}

	// The boosters chosen before a level (in its pre-level window) for its start.
	public void SelectBooster(BoosterType type)
	{
		_selectedBoosters.Add(type);
	}

	public bool IsBoosterSelected(BoosterType type)
	{
		return _selectedBoosters.Contains(type);
	}

	public List<BoosterType> GetSelectedBoosters()
	{
		return new List<BoosterType>(_selectedBoosters);
	}

	public void DeselectBooster(BoosterType type)
	{
		_selectedBoosters.Remove(type);
	}

	public void ClearSelectedBoosters()
	{
		_selectedBoosters.Clear();
	}

	#endregion

	#region Match-3

	/// <summary>
	/// The match-3 level the player is on (the next one to play).
	/// </summary>
	public int GetMatch3Level()
	{
		return Progress.Match3Level;
	}

	/// <summary>
	/// A lost level costs a heart, unless unlimited hearts last.
	/// </summary>
	public void LoseMatch3Level(string reason)
	{
		Debug.Log("Match-3 level lost: " + reason);
		if (CanSubstractHeart() && Progress.Hearts > 0)
		{
			Progress.Hearts--;
			UpdateHearts();
			NotifyValueChanged(UIEventType.HeartsUpdated, Progress.Hearts);
		}
		OnLoseLife.Invoke();
		Storage.SaveAll();
	}

	public void QuitMatch3Level()
	{
		Match3Engine.LevelLoadController.DisableEvent();
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			AddActionOnGardenLoad(() => GameServer.Instance.conflictResolver.Resolve(new OnMapResolverBehaviour()));
		}
		MonoSingleton<SceneLoader>.Instance.Load(GameConstants.GARDEN_SCENE, () => { }, progress => { });
	}

	#endregion

	private static void Save(bool ignoreSave, bool force)
	{
		if (!ignoreSave)
		{
			Storage.SaveAll(force);
		}
	}

	private static void NotifyValueChanged(UIEventType type, int value)
	{
		if (!UIMainController.HasInstance)
		{
			return;
		}
		UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
		{
			eventType = type,
			NewValue = value
		});
	}
}
